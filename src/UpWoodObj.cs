/*
 * Pooled obstacle that polls on a timer. It becomes Detected once it enters the camera's viewport,
 * then reports its instance ID to the CrashObjects manager and stops polling once its vertical
 * distance from the camera exceeds intervalRange.
 */
using UnityEngine;

public class UpWoodObj : ObjHullScript
{
    Camera mainCamera;
    float intervalRange;
    CrashObjects manager;
    ReUseState state = ReUseState.None;

    public override void SetObject(CrashObjects _manager, ReUseState _state, float _intervalRange, Camera _camera)
    {
        manager = _manager;
        state = _state;
        intervalRange = _intervalRange;
        mainCamera = _camera;
    }

    /// <summary>
    /// ScaleValue is ignored here; only the state and the polling timer are reset.
    /// </summary>
    public override void OnObjectReuse(ReUseState _state, float _waitTime, float repeatTime, float ScaleValue = 0)
    {
        state = _state;
        InvokeRepeating("InvokeFunction", _waitTime, repeatTime);
    }

    public override void OffObject()
    {
        CancelInvoke("InvokeFunction");
    }

    public override void InvokeFunction()
    {
        if (mainCamera != null)
        {
            // In the None state nothing happens until a reuse sets another state.
            if (state.Equals(ReUseState.UnDetected))
            {
                Vector3 screenSpace = mainCamera.WorldToViewportPoint(transform.position);
                if (screenSpace.x >= 0 && screenSpace.x <= 1 && screenSpace.y >= 0 && screenSpace.y <= 1)
                {
                    state = ReUseState.Detected;
                }
            }
            else if (state.Equals(ReUseState.Detected))
            {
                // Measured along y only; the distance must strictly exceed intervalRange, and
                // without a manager polling continues.
                float cachDistance = Mathf.Abs(mainCamera.transform.position.y - transform.position.y);
                if (intervalRange < cachDistance && manager != null)
                {
                    manager.MessageQueue(gameObject.GetInstanceID());
                    CancelInvoke("InvokeFunction");
                }
            }
        }
    }
}
