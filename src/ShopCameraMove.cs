/*
 * Scrolls the shop camera sideways, either by touch drag or by the left/right buttons, then snaps
 * it onto the nearer visible weapon and wires the buy button to that weapon. ShopWeapon objects
 * register and unregister their anchor transforms here as they become visible or invisible.
 * CheckDistance chooses between those anchors, updates the price label, rebinds the buy button and
 * starts the _lerp snap. The flags isCorutinePass (button slide running) and isCorutineCD (snap
 * running) gate input between these coroutines, and the _update coroutine keeps BlockButton in
 * step with the selected weapon's unlock state.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections.Generic;




public class ShopCameraMove : MonoBehaviour
{
    /// <summary>
    /// Starting depth of the camera; it replaces each snap target's z so snapping never changes the
    /// camera's depth.
    /// </summary>
    private float cameraZ;
    /// <summary>
    /// Anchors of the weapons currently visible, keyed by instance ID; CallVisble caps this at two
    /// entries.
    /// </summary>
    private Dictionary<int, Transform> objs = new Dictionary<int, Transform>();
    private Camera _camera;
    /// <summary>
    /// Weapon the buy button is bound to; CheckDistance removes its listener before binding a new
    /// one so listeners do not pile up.
    /// </summary>
    private ShopWeapon _selectedThis;
    /// <summary>
    /// True while the current touch began on a UI element; the drag and snap code ignores that
    /// touch until it ends.
    /// </summary>
    private bool isTouch;
    /// <summary>
    /// Viewport position of the previous touch sample; only the sign of the x change is used.
    /// </summary>
    private Vector2 lastPos;
    /// <summary>
    /// Set while a button-driven slide (_ButtonLerp) runs; it blocks touch input and further
    /// PassButton calls.
    /// </summary>
    private bool isCorutinePass = false;
    /// <summary>
    /// Set while a snap (_lerp) runs; a drag clears it when it cancels the snap, and PassButton is
    /// refused while it is set.
    /// </summary>
    private bool isCorutineCD = false;
    public Button buyButton;
    public GameObject BlockButton;
    public Text _text;
    public Text _haveCoin;

    /// <summary>
    /// Caches the camera and its depth, starts the per-frame unlock polling and shows the coin
    /// count.
    /// </summary>
    private void Awake()
    {
        _camera = Camera.main;
        cameraZ = _camera.transform.position.z;
        StartCoroutine("_update");
        _haveCoin.text = BM_GameManager.Instance.Coin.ToString();
    }

    /// <summary>
    /// Only the touch path runs each frame; the coin label is refreshed every frame as well.
    /// </summary>
    private void Update()
    {
        ControlMobil();
               _haveCoin.text = BM_GameManager.Instance.Coin.ToString();
    }

    /// <summary>
    /// Mouse version of the drag: while the button is held, the camera moves opposite to the
    /// mouse's x motion unless the pointer is over UI, and on release the camera snaps to the
    /// nearest weapon.
    /// </summary>
    private void ControlEditor()
    {
        if (Input.GetMouseButton(0))
        {
            PointerEventData eventData = new PointerEventData(EventSystem.current);
            eventData.position = Input.mousePosition;
            List<RaycastResult> results = new List<RaycastResult>();
            EventSystem.current.RaycastAll(eventData, results);
            if (results.Count > 0)
            {
                // Only the topmost hit's layer is checked; a non-UI hit neither sets isTouch nor
                // moves the camera.
                if (results[0].gameObject.layer.Equals(LayerMask.NameToLayer("UI")))
                {
                    isTouch = true;
                }
                results.Clear();
            }
            else
            {
                // Dragging cancels any snap in progress.
                StopCoroutine("_lerp");
                isCorutineCD = false;
                // Both branches move the camera opposite to the mouse: Mouse X 0.5 at a 0.02 s
                // frame gives a move of -0.1.
                if (Input.GetAxis("Mouse X") > 0)
                    transform.position += new Vector3(-1 * Input.GetAxisRaw("Mouse X") * Time.deltaTime * 10, 0);
                else if (Input.GetAxis("Mouse X") < 0)
                    transform.position += new Vector3(-1 * Input.GetAxisRaw("Mouse X") * Time.deltaTime * 10, 0);
                isTouch = false;
            }
        }
        else if (Input.GetMouseButtonUp(0) && isTouch.Equals(false))
        {
            CheckDistance();
        }
    }

    private void ControlMobil()
    {
        // Only the first touch is read.
        if (Input.touchCount > 0)
        {
            Touch touch = Input.GetTouch(0);
            // A touch that begins during a button slide is ignored for its whole life, because
            // every phase check also requires isCorutinePass to be false.
            if (touch.phase.Equals(TouchPhase.Began) && isCorutinePass.Equals(false))
            {
                PointerEventData eventData = new PointerEventData(EventSystem.current);
                eventData.position = touch.position;
                List<RaycastResult> results = new List<RaycastResult>();
                EventSystem.current.RaycastAll(eventData, results);
                if (results.Count > 0)
                {
                    if (results[0].gameObject.layer.Equals(LayerMask.NameToLayer("UI")))
                    {
                        isTouch = true;
                    }
                    else
                    {
                        // The drag origin is recorded only when the touch starts over a non-UI
                        // hit; with no raycast hit, lastPos keeps its old value, which is zero
                        // after a finished touch.
                        lastPos = _camera.ScreenToViewportPoint(touch.position);
                    }
                    results.Clear();
                }
            }
            if (touch.phase.Equals(TouchPhase.Moved) && isCorutinePass.Equals(false) && isTouch.Equals(false))
            {
                // A drag cancels any snap in progress.
                StopCoroutine("_lerp");
                isCorutineCD = false;
                Vector3 world = _camera.ScreenToViewportPoint(touch.position);
                // The camera moves at a fixed 20 units per second opposite to the finger, however
                // far the finger moved; a 0.016 s frame moves it 0.32 units.
                if (world.x - lastPos.x > 0)
                {
                    transform.position += new Vector3(-1 * Time.deltaTime * 20, 0);
                }
                else if (world.x - lastPos.x < 0)
                {
                    transform.position += new Vector3(1 * Time.deltaTime * 20, 0);
                }
                lastPos = world;
                // The "Shoot" sound plays on every frame in which the touch moves.
                BM_SoundManager.Instance.Play("Shoot", false);
            }
            // Releasing a drag snaps to the nearest weapon and resets the drag origin.
            if (touch.phase.Equals(TouchPhase.Ended) && isTouch.Equals(false) && isCorutinePass.Equals(false))
            {
                CheckDistance();
                lastPos = Vector2.zero;
            }
            else if (touch.phase.Equals(TouchPhase.Ended) && isTouch.Equals(true))
            {
                // Releasing a touch that began on UI only clears the flag, so the next touch is
                // handled normally.
                isTouch = false;
            }
        }
    }

    /// <summary>
    /// Add mesh that can visible this camera;
    /// </summary>
    /// <param name="obj"></param>
    public void CallVisble(Transform obj)
    {
        // At most two anchors are tracked; a third weapon that becomes visible is not recorded
        // until one of the others leaves.
        if (objs.Count < 2)
        {
            objs.Add(obj.GetInstanceID(), obj);
        }
    }
    /// <summary>
    /// Removal mesh that can invisible this camera;
    /// </summary>
    /// <param name="key"></param>
    public void CallInVisble(int key)
    {
        // Removing a key that is not present does nothing.
        if (objs.ContainsKey(key))
        {
            objs.Remove(key);
        }
    }

    /// <summary>
    /// In this function cameras compare against weapon's position;
    /// </summary>
    private void CheckDistance()
    {
        // With no visible weapon there is no snap and the selection stays unchanged.
        if (objs.Count > 0)
        {
            float[] distance = new float[objs.Count];
            Transform[] transforms = new Transform[objs.Count];
            Dictionary<int, Transform>.Enumerator enumerator = objs.GetEnumerator();
            if (_selectedThis != null)
            {
                // Unbinds the previous weapon before a new one is chosen.
                buyButton.onClick.RemoveListener(_selectedThis._BuyThis);
            }
            Vector3 pos;
            int counter = 0;
            // Fills the arrays in dictionary enumeration order.
            while (enumerator.MoveNext())
            {
                KeyValuePair<int, Transform> el = enumerator.Current;
                transforms[counter] = el.Value;
                distance[counter] = Vector3.Distance(transform.position, transforms[counter].position);
                counter += 1;
            }
            // Only the first and last entries are compared. With distances 3 and 1 the last is
            // chosen; with a single entry both indices are 0, so the else branch picks it.
            if (distance[0] < distance[distance.Length - 1])
            {
                pos = transforms[0].position;
                _selectedThis = transforms[0].GetComponentInChildren<ShopWeapon>();
                // A price of 0 marks an unlocked weapon (ShopWeapon._SetUnlock zeroes it), so the
                // price label is left blank.
                if (_selectedThis.Price > 0)
                {
                    _text.text = _selectedThis.Price.ToString();
                }
                else
                {
                    _text.text = string.Empty;
                }
            }
            else
            {
                pos = transforms[distance.Length - 1].position;
                _selectedThis = transforms[distance.Length - 1].GetComponentInChildren<ShopWeapon>();
                if (_selectedThis.Price > 0)
                {
                    _text.text = _selectedThis.Price.ToString();
                }
                else
                {
                    _text.text = string.Empty;
                }
            }
            buyButton.onClick.AddListener(_selectedThis._BuyThis);
            pos.z = cameraZ;
            // Set before the snap starts so PassButton stays refused until the snap ends or a drag
            // cancels it.
            isCorutineCD = true;
            StartCoroutine("_lerp", pos);
        }
    }

    /// <summary>
    /// Every frame, shows BlockButton when the selected weapon's unlock state is 1 and hides it
    /// otherwise; nothing changes until a weapon has been selected.
    /// </summary>
    IEnumerator _update()
    {
        while (true)
        {
            if (BlockButton != null && _selectedThis != null)
            {
                if (_selectedThis.GetStateUnlocked().Equals(1))
                {
                    BlockButton.SetActive(true);
                }
                else
                {
                    BlockButton.SetActive(false);
                }
            }
            yield return null;
        }
    }

    /// <summary>
    /// Each frame covers 10 × deltaTime of the remaining gap (about one sixth at 60 fps), so the
    /// motion eases out. Within 0.005 units it sets the exact target, clears isCorutineCD and stops
    /// itself by name.
    /// </summary>
    IEnumerator _lerp(Vector3 _pos)
    {
        while (true)
        {
            if (Vector3.Distance(transform.position, _pos) > 0.005f)
            {
                transform.position = Vector3.Lerp(transform.position, _pos, 10 * Time.deltaTime);
            }
            else
            {
                transform.position = _pos;
                isCorutineCD = false;
                this.StopCoroutine("_lerp");
            }
            yield return null;
        }
    }

    /// <summary>
    /// The target is fixed once, at the current x plus direction. On arrival it clears
    /// isCorutinePass and calls CheckDistance, so the slide ends with a snap onto a weapon.
    /// </summary>
    IEnumerator _ButtonLerp(float direction)
    {
        Vector3 _pos = new Vector3(transform.position.x + direction, transform.position.y, transform.position.z);
        while (true)
        {
            if (Vector3.Distance(transform.position, _pos) > 0.005f)
            {
                transform.position = Vector3.Lerp(transform.position, _pos, 10 * Time.deltaTime);
            }
            else
            {
                transform.position = _pos;
                isCorutinePass = false;
                CheckDistance();
                this.StopCoroutine("_ButtonLerp");
            }
            yield return null;
        }
    }
    
    ///<summary>
    ///Left button or Right button Parameter
    ///1 is right , -1 is left;
    ///</summary>
    public void PassButton(float direction)
    {
        // Refused while a slide or a snap is running, so each tap moves the camera at most once
        // per settle.
        if (!isCorutinePass && !isCorutineCD)
        {
            BM_SoundManager.Instance.Play("Button", false);
            isCorutinePass = true;
            StartCoroutine("_ButtonLerp", direction);
        }
    }

    /// <summary>
    /// There is function for use is Button.
    /// </summary>
    public void UseThisItem()
    {
        // The bool returned by UnlockState is discarded.
        if (_selectedThis != null)
            _selectedThis.UnlockState();
    }
}
