/*
 * Empty virtual hooks for pooled objects to override: setup, reuse with timing and optional scale,
 * switch-off and a callback.
 */
using UnityEngine;

public class ObjHullScript : MonoBehaviour
{
     public virtual void SetObject(CrashObjects _manager, ReUseState _state, float _intervalRange, Camera _camera)
    {
       
    }
     public virtual void OnObjectReuse(ReUseState _state,float _waitTime, float repeatTime,float ScaleValue=0) { }
     public virtual void OffObject() { }
     public virtual void InvokeFunction() { }
   

}
