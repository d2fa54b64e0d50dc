/*
 * Plays a coin burst that switches itself off. Enabling the object plays the coin sound and starts
 * a coroutine that waits until the particle system stops, then deactivates the object so it can be
 * enabled again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ParticleCoin : MonoBehaviour
{
    public ParticleSystem _system;
    private void OnEnable()
    {
        BM_SoundManager.Instance.Play("CoinParicle", false);
        StartCoroutine("_update");
    }
    private void OnDisable()
    {
        StopCoroutine("_update");
    }
    public void SetVelocity(float _velocity)
    {
        var vel = _system.velocityOverLifetime;
        // Only the y curve's constantMax is set; the module struct writes through to the particle
        // system.
        vel.y = new ParticleSystem.MinMaxCurve { constantMax = _velocity };
    }
    private IEnumerator _update()
    {
        while(_system.isStopped.Equals(false))
        {
            yield return null;
        }
        gameObject.SetActive(false);
    }
}
