/*
 * Activates the one item that matches the game manager's selected item type and wires it up. It
 * hands that item's Controller_Dagger the shared UI and particle references, points the camera and
 * the gauge position at it, and gives it to the fruit shooter when one is assigned.
 */
using UnityEngine;
public class CreateItem : MonoBehaviour
{
    public GameObject[] items;
    public GameObject torqueObj;
    public UIGagueArrow uiGague;
    public UIGagueTorque uiTorque;
    public FollowCamera _camera;
    public CallParticleCoin _particle;
    public ShootApple shootFruit;
    private void Awake()
    {
        bool found = false;
        // The found flag stops the loop at the first match, so only one item is activated.
        for(int i=0;i<items.Length && found.Equals(false);i++)
        {
            Controller_Dagger control = items[i].GetComponent<Controller_Dagger>();
            if(control.itemType.Equals(BM_GameManager.Instance.SelectedItem))
            {
                found = true;
                control.SetUis(torqueObj, uiGague,uiTorque, _particle);
                uiGague.GaguePos[1] = control.EnablePowerGaguePos;
                _camera.target = items[i];
                items[i].SetActive(true);
                if(shootFruit!=null)
                {
                    shootFruit.SetController(control);
                }
            }
        }
    }
}
