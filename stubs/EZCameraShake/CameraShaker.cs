// Stand-in for the EZCameraShake library's CameraShaker (outside code that no registry serves):
// a small working shake of the camera it sits on, around its rest position, fading in and out.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace EZCameraShake
{
    public class CameraShaker : MonoBehaviour
    {
        class Shake
        {
            public float magnitude, roughness, fadeIn, fadeOut, age;
        }

        public static CameraShaker Instance;

        readonly List<Shake> shakes = new List<Shake>();
        Vector3 restPosition;

        void Awake()
        {
            Instance = this;
            restPosition = transform.localPosition;
        }

        public void ShakeOnce(float magnitude, float roughness, float fadeInTime, float fadeOutTime)
        {
            shakes.Add(new Shake { magnitude = magnitude, roughness = roughness, fadeIn = fadeInTime, fadeOut = fadeOutTime });
        }

        void Update()
        {
            if (shakes.Count == 0)
                return;
            Vector3 offset = Vector3.zero;
            foreach (Shake s in shakes)
            {
                s.age += Time.deltaTime;
                float fade = s.age < s.fadeIn ? s.age / s.fadeIn : Math.Max(0, 1 - (s.age - s.fadeIn) / s.fadeOut);
                float phase = s.age * s.roughness * 10;
                // A tenth of the magnitude at most, as a world offset.
                offset += new Vector3((float)Math.Sin(phase * 1.3), (float)Math.Cos(phase * 1.7), 0) * (s.magnitude * fade * 0.1f);
            }
            shakes.RemoveAll(s => s.age >= s.fadeIn + s.fadeOut);
            transform.localPosition = restPosition + offset;
        }
    }
}
