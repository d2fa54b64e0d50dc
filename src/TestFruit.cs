/*
 * Fires the "Slice" trigger on the first two animators when a collider tagged "knife" enters;
 * lifeCount hides the object and moves it back to its parent's position.
 */
using UnityEngine;


public class TestFruit : MonoBehaviour
{
    public Animator[] animators;

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("knife"))
        {
            // Needs at least two animators assigned.
            animators[0].SetTrigger("Slice");
            animators[1].SetTrigger("Slice");
        }
    }

    public void lifeCount()
    {
        gameObject.SetActive(false);
        transform.position = transform.parent.position;
    }
}
