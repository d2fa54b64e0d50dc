/*
 * Lays the weapon prefabs out in a row centred near x = 0, spaced Interval_Length apart, and moves
 * the camera's x onto the currently selected item. It then recycles the end containers whenever
 * the camera comes within 10 units of either end, so the row wraps without limit.
 */
using UnityEngine;

public class ShopWeaponGroup : MonoBehaviour
{
    public GameObject[] _weapons;
    public int Interval_Length;
    int Length;
    Transform[] _weaponContainer;
    Transform _cameraTransfrom;
    int leftIndex;
    int rightIndex;

    void Start()
    {
        _cameraTransfrom = Camera.main.transform;
            // For 5 weapons with Interval_Length 4, Length is 19 and middle is 9 after integer
            // division, which places the weapons at x = -9, -5, -1, 3, 7.
            Length = _weapons.Length * Interval_Length - 1;
            int middle = Length / 2;
            _weaponContainer = new Transform[_weapons.Length];
            for (int i = 0; i < _weapons.Length; i++)
            {
                GameObject weapon = Instantiate(_weapons[i], new Vector3((-middle) + (i * Interval_Length), 0, 0), Quaternion.identity, transform);
                ShopWeapon shopWeapon = weapon.GetComponentInChildren<ShopWeapon>();
                _weaponContainer[i] = weapon.transform;
                // Each item's stored unlock state sets its price and material.
                shopWeapon._SetUnlock(BM_GameManager.Instance.UnlockedType(shopWeapon._GetType()));
                if (BM_GameManager.Instance.SelectedItem.Equals(shopWeapon._GetType()))
                {
                    // Only x changes, so the camera keeps its height and depth.
                    Vector3 pos = _cameraTransfrom.position;
                    pos.x = _weaponContainer[i].position.x;
                    _cameraTransfrom.position = pos;
                }
            }
            // These indices track which containers currently sit at the left and right ends, and
            // they wrap around the array.
            leftIndex = 0;
            rightIndex = _weaponContainer.Length - 1;
    }

    void Update()
    {
        // Both ends are checked every frame, and each check moves at most one container per frame.
        if (_cameraTransfrom.position.x < _weaponContainer[leftIndex].position.x + 10)
        {
            scrollLeft();
        }
        if (_cameraTransfrom.position.x > _weaponContainer[rightIndex].position.x - 10)
        {
            scrollRight();
        }
    }

    void scrollLeft()
    {
        // The rightmost container moves one interval to the left of the leftmost and becomes the
        // new left end; Vector3.right * x also sets its y and z to 0.
        _weaponContainer[rightIndex].position = Vector3.right * (_weaponContainer[leftIndex].position.x - Interval_Length);
        leftIndex = rightIndex;
        rightIndex--;
        if (rightIndex < 0)
        {
            rightIndex = _weaponContainer.Length - 1;
        }
    }

    void scrollRight()
    {
        // Mirror of scrollLeft: the leftmost container moves one interval past the rightmost and
        // becomes the new right end.
        _weaponContainer[leftIndex].position = Vector3.right * (_weaponContainer[rightIndex].position.x + Interval_Length);
        rightIndex = leftIndex;
        leftIndex++;
        if (leftIndex == _weaponContainer.Length)
        {
            leftIndex = 0;
        }
    }
}
