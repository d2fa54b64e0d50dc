/*
 * Tells the linked fruit when this object leaves every camera's view.
 */
using UnityEngine;

public class CheckInvisble : MonoBehaviour
{
    public TestFruit testFruit;

    private void OnBecameInvisible()
    {
        testFruit.lifeCount();
    }
}
