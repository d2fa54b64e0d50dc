/*
 * Shop display item: it reports its anchor's visibility to the main camera's ShopCameraMove, shows
 * an unlocked or black material, and buys or unlocks its item type through BM_GameManager.
 */
using UnityEngine;


public class ShopWeapon : MonoBehaviour
{
    private ShopCameraMove _camera;
    [SerializeField]
    private int price = 100;
    [SerializeField]
    private ItemType itemType;
    public int Price
    {
        get { return price; }
    }
    public MeshRenderer mesh;
    [SerializeField]
    private Material material, black;
    public Transform Position;

    private void Start()
    {
        // Requires the main camera to carry ShopCameraMove; both visibility callbacks go through
        // this reference.
        _camera = Camera.main.GetComponent<ShopCameraMove>();
    }

    private void OnBecameVisible()
    {
        // Registers Position rather than this object, so ShopCameraMove snaps to Position and
        // finds this component on Position or one of its children.
        _camera.CallVisble(Position);
    }

    private void OnBecameInvisible()
    {
        _camera.CallInVisble(Position.GetInstanceID());
    }

    public ItemType _GetType()
    {
        return itemType;
    }

    /// <summary>
    /// A value of 1 means unlocked: the price becomes 0, which hides the price label, and the
    /// normal material is shown; any other value shows the black material.
    /// </summary>
    public void _SetUnlock(int i)
    {
        if (i.Equals(1))
        {
            price = 0;
            mesh.material = material;
        }
        else
        {
            mesh.material = black;
        }
    }

    public void _BuyThis()
    {
        // The item is unlocked and recoloured only when BuyItem reports a successful purchase.
        if(BM_GameManager.Instance.BuyItem(price))
        {
            BM_SoundManager.Instance.Play("Button", false);
            BM_GameManager.Instance.UnlockType(itemType);
            mesh.material = material;
        }
    }

    public int GetStateUnlocked()
    {
        return BM_GameManager.Instance.UnlockedType(itemType); 
    }

    public bool UnlockState()
    {
        return BM_GameManager.Instance.CheckItemUnlock(itemType);
    }
}
