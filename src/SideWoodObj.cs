/*
 * Pooled obstacle that polls on a timer. It becomes Detected once it appears inside the camera's
 * viewport, then, when its horizontal distance from the camera exceeds intervalRange, it sends its
 * instance ID to the CrashObjects manager and stops polling. SetObject wires its dependencies,
 * OnObjectReuse restarts polling with an optional height scale, and OffObject stops polling.
 */
using UnityEngine;

public class SideWoodObj : ObjHullScript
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

    public override void OnObjectReuse(ReUseState _state, float _waitTime, float repeatTime, float ScaleValue = 0)
    {
        state = _state;
        // The default of 0 keeps the current scale; only a positive value replaces the y scale.
        if (ScaleValue > 0)
        {
            Vector3 cachScale = transform.localScale;
            transform.localScale = new Vector3(cachScale.x, ScaleValue, cachScale.z);
        }
        // Polling continues until OffObject runs or the object reports itself to the manager.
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
            // In the None state nothing happens, so polling idles until a reuse sets UnDetected or
            // Detected.
            if (state.Equals(ReUseState.UnDetected))
            {
                Vector3 screenSpace = mainCamera.WorldToViewportPoint(transform.position);
                // "Inside the viewport" means both coordinates lie within 0–1, edges included.
                if (screenSpace.x >= 0 && screenSpace.x <= 1 && screenSpace.y >= 0 && screenSpace.y <= 1)
                {
                    state = ReUseState.Detected;
                }
            }
            else if (state.Equals(ReUseState.Detected))
            {
                float cachDistance = Mathf.Abs(mainCamera.transform.position.x - transform.position.x);
                // The distance must strictly exceed the range: with range 20, a distance of 20.5
                // reports and 20 does not. Without a manager, polling keeps going.
                if (intervalRange < cachDistance && manager != null)
                {
                    manager.MessageQueue(gameObject.GetInstanceID());
                    CancelInvoke("InvokeFunction");
                }
            }
        }
    }
}
