/*
 * Moves this object along one axis to track the target each frame: vertically in Up mode and
 * horizontally in Side mode. In Up mode the height also picks a background colour band that the
 * main camera's colour eases toward. In the third band the moon is shifted by the camera's
 * per-frame rise times parlaxSpeed.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class FollowCamera : MonoBehaviour
{
    private int index = 0;
    public GameObject target;
    public Transform moon;
    public float parlaxSpeed;
    private float lastCameraY = 0;
    public float offset;
    public Color[] backColor;
    public GameMode mode;
    private Camera _main;
    private void Awake()
    {
        _main = Camera.main;
    }
    
    private void Update()
    {
        if(mode.Equals(GameMode.Up))
        {
            float Yvalue = target.transform.position.y + offset;
            // Heights below zero and NaN are clamped to 0, so the followed position never goes
            // under 0.
            if (Yvalue < 0 || float.IsNaN(Yvalue))
                Yvalue = 0;
            transform.localPosition = new Vector3(0, Yvalue, 0);


            // The bands overlap at 30, 50 and 70, and the lower band wins. Below 1 or above 90 no
            // branch matches and the previous index is kept, so at y=95 the last band set stays.
            if (transform.localPosition.y >= 1f && transform.localPosition.y <= 30f)
                index = 0;
            else if (transform.localPosition.y >= 30 && transform.localPosition.y <= 50)
                index = 1;
            else if (transform.localPosition.y >= 50 && transform.localPosition.y <= 70)
                index = 2;
            else if (transform.localPosition.y >= 70 && transform.localPosition.y <= 90)
                index = 3;
            if (_main.backgroundColor.Equals(backColor[index]) == false)
                _main.backgroundColor = Color.Lerp(_main.backgroundColor, backColor[index], Time.deltaTime);
            if (index.Equals(2))
            {
                float gap = _main.transform.position.y - lastCameraY;
                moon.position += Vector3.up * (gap * parlaxSpeed);
                Debug.Log(index);
            }
            // lastCameraY is updated on every Up frame, so the gap above is only this frame's
            // rise.
            lastCameraY = _main.transform.position.y;
        }
        else if(mode.Equals(GameMode.Side))
        {
            float xValue = target.transform.position.x + offset;
            transform.localPosition = new Vector3(xValue, 0, 0);
        }
     
     
    }
}
