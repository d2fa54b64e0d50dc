/*
 * Logs the z component of the rotation quaternion, not an Euler angle, every frame, including in
 * edit mode.
 */
using UnityEngine;

[ExecuteInEditMode()]
public class testAngle : MonoBehaviour
{
    void Update()
    {
        Debug.Log(transform.rotation.z);
    }
}
