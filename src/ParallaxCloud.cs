/*
 * Moves this object right at a random speed each frame. Once its local x passes endPoint, it wraps
 * back to startPoint and keeps its original y and z.
 */
using UnityEngine;

public class ParallaxCloud : MonoBehaviour
{
   public float maxSpeed;
   public float startPoint;
   public float endPoint;
    Transform PosCamera;
    private float posY;
    private float posZ;
    private float speed;
	// Use this for initialization
	void Start () {
        posY = transform.localPosition.y;
        posZ = transform.localPosition.z;
        speed = Random.Range(1f,maxSpeed);
        PosCamera = Camera.main.transform;
            }
	
	// Update is called once per frame
	void Update () {
		if(transform.localPosition.x > endPoint)
        {
            transform.localPosition = new Vector3(startPoint,posY,posZ);
            // Each wrap draws a fresh speed between 1 and maxSpeed.
            speed = Random.Range(1f, maxSpeed);
        }
        transform.Translate(Vector3.right * (speed * Time.deltaTime));
	}
}
