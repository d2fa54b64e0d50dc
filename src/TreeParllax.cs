/*
 * Endlessly repeating background: whenever the camera comes within 10 units of the leftmost or
 * rightmost tree layer, the layer at the far end is moved one IntervalSize past it.
 */
using UnityEngine;

public class TreeParllax : MonoBehaviour
{
    public float IntervalSize;
    private Transform _cameraTrans;
    [SerializeField]
    private Transform[] treeLayers;
    private int leftIndex;
    private int rightIndex;
    void Start()
    {
        _cameraTrans = Camera.main.transform;
        leftIndex = 0;
        // Index 0 is taken as the leftmost layer and the last index as the rightmost.
        rightIndex = treeLayers.Length - 1;
    }

    void Update()
    {
        if (_cameraTrans.position.x < treeLayers[leftIndex].position.x + 10)
        {
            ScrollLeft();
        }
        if (_cameraTrans.position.x > treeLayers[rightIndex].position.x - 10)
        {
            ScrollRight();
        }
    }

    private void ScrollLeft()
    {
        // The right-end layer moves to the left of the left end; y and z become 0, and both
        // indices move left with wraparound.
        treeLayers[rightIndex].position = Vector3.right * (treeLayers[leftIndex].position.x - IntervalSize);
        leftIndex = rightIndex;
        rightIndex--;
        if (rightIndex < 0)
        {
            rightIndex = treeLayers.Length - 1;
        }
    }

    private void ScrollRight()
    {
        // Mirror of ScrollLeft, moving the left-end layer past the right end.
        treeLayers[leftIndex].position = Vector3.right * (treeLayers[rightIndex].position.x + IntervalSize);
        rightIndex = leftIndex;
        leftIndex++;
        if (leftIndex == treeLayers.Length)
        {
            leftIndex = 0;
        }
    }
}
