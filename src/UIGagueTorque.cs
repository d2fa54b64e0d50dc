/*
 * Swings a gauge needle back and forth: _speed ping-pongs between 0 and 100 at Speed units per
 * second and is mapped to an angle from 90 to -90 on TorqueRot. The swing runs only while the
 * component is enabled, and _speed and direction carry over across disable and enable.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// UIGagueTorque in Game
/// 
/// [TorqueRot] 
/// We set Gague's rotation
/// </summary>
public class UIGagueTorque : MonoBehaviour
{
    public RectTransform TorqueRot;
    float ang;
    /// <summary>
    /// With the default of 10, one full sweep from 0 to 100 takes 10 seconds.
    /// </summary>
    public float Speed = 10.0f;
    /// <summary>
    /// Starts at 50, which puts the needle at 0 degrees.
    /// </summary>
    private float _speed = 50;
    private float direction = 1.0f;
    static float minAngle = 90;
    static float maxAngle = -90;

    private void OnEnable()
    {
        StartCoroutine("_update");
    }

    private void OnDisable()
    {
        StopCoroutine("_update");
    }

    IEnumerator _update()
    {
        while (true)
        {
            _speed += Speed * direction * Time.deltaTime;
            // Clamps to the bounds and reverses direction at each end.
            if (_speed > 100)
            {
                _speed = 100;
                direction = direction * -1;
            }
            else if (_speed < 0)
            {
                _speed = 0;
                direction = direction * -1;
            }

            ActiveTorque(_speed, 0, 100);
            yield return null;
        }
    }

    void ActiveTorque(float speed, float min, float max)
    {
        // Example: _speed 25 gives InverseLerp 0.25 and an angle of 45, which ReturnTorqueValue
        // reports as 0.45.
        ang = Mathf.Lerp(minAngle, maxAngle, Mathf.InverseLerp(min, max, speed));
        TorqueRot.eulerAngles = new Vector3(0, 0, ang);
    }

    public float ReturnTorqueValue()
    {
        // Returns a value between 0.9 and -0.9.
        return ang * 0.01f;
    }
}
