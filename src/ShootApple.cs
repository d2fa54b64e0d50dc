/*
 * Launches pooled fruit every two seconds. Awake builds ten apples and ten kiwis as children, and
 * the coroutine from Start picks one, reactivates it and gives it a fixed impulse. Apples and
 * kiwis are each reused round-robin, so the eleventh apple launch reuses the first apple from
 * wherever it is. SetController must run before the first two-second wait ends, because the loop
 * reads the controller's Score.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ShootApple : MonoBehaviour
{
    public GameObject apple;
    public GameObject kiwi;
    private Queue<GameObject> apples = new Queue<GameObject>();
    private Queue<GameObject> kiwis = new Queue<GameObject>();
    private Controller_Dagger Playercontroller;
	private GameObject obj = null;
    private void Awake()
    {
        for(int i =0; i<10;i++)
        {
            GameObject _apple =Instantiate(apple,transform.position,Quaternion.identity,transform);
            GameObject _kiwi =Instantiate(kiwi, transform.position, Quaternion.identity,transform);
            apples.Enqueue(_apple);
            kiwis.Enqueue(_kiwi);
        }
    }
    private void Start()
    {   
        StartCoroutine("_Update");
    }
   
   public void SetController(Controller_Dagger controller)
    {
        Playercontroller = controller;
    }
   private IEnumerator _Update()
    {
        while(true)
        {
            yield return new WaitForSeconds(2);
            if (Playercontroller.Score > 0)
            {
                int rand = Random.Range(0, 10);
                // Draws 0..9: 0–7 gives an apple, 8–9 gives a kiwi. Before any score, an apple is
                // always used.
                if (rand <= 7)
                {
                    // Dequeue followed by Enqueue rotates the queue, so the same ten objects are
                    // cycled and none is destroyed.
                    obj = apples.Dequeue();
                    apples.Enqueue(obj);
                }
                else if (rand.Equals(8) || rand.Equals(9))
                {
                    obj = kiwis.Dequeue();
                    kiwis.Enqueue(obj);
                }
            }
            else
            {
                obj = apples.Dequeue();
                apples.Enqueue(obj);
            }
            Rigidbody rig = obj.GetComponent<Rigidbody>();
            obj.SetActive(true);
            // Velocity is zeroed first, so every launch gets the same motion whatever the object
            // was doing before.
            rig.velocity = Vector3.zero;
            rig.AddForce(new Vector3(-4, 4, -1.26f), ForceMode.Impulse);
        }
    }
}
