/*
 * Keeps a small ring of coin particle objects under this transform and reuses them in turn.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

public class CallParticleCoin : MonoBehaviour {
    public GameObject ParticlePrefab;
    public int UseParticleObjCount = 3;

    private Queue<GameObject> _particleObj = new Queue<GameObject>();
	// Use this for initialization
	void Awake ()
    {
        StartCoroutine("Init");
	}

    /// <summary>
    /// Builds the pool one frame after Awake. Until then the queue is empty, and Dequeue in
    /// ActiveCoin would throw.
    /// </summary>
    IEnumerator Init()
    {
        yield return null;

        for(int i = 0; i < UseParticleObjCount; i++)
        {
            GameObject _temp = Instantiate(ParticlePrefab, transform.position, Quaternion.identity, gameObject.transform);
            _particleObj.Enqueue(_temp);
        }
    }

    /// <summary>
    /// Takes the oldest object and puts it back at the end. With the default count of 3, the fourth
    /// call reuses the first object even if it is still active.
    /// </summary>
    public void ActiveCoin(Vector3 _pos, float _velocity)
    {
        GameObject _temp;

        _temp = _particleObj.Dequeue();
        _temp.transform.position = _pos;
        _temp.GetComponent<ParticleCoin>().SetVelocity(_velocity);
        _temp.SetActive(true);
        _particleObj.Enqueue(_temp);
    }
}
