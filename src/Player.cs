/*
 * Handles one throw cycle for a physics object. While the rigidbody is kinematic, Swipe turns a
 * touch's start and end, in viewport coordinates, into an impulse and a spin. Trigger contacts
 * with stone or wood tags at suitable angles make it kinematic again, stuck and ready for another
 * swipe. A solid hit on certain tags 0.05 seconds or more after a throw frees its rotation, marks
 * it crashed and reloads the scene 1.5 seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class Player : MonoBehaviour
{
    [SerializeField] private Rigidbody rig;
    /// <summary>
    /// Set once a crash happens and blocks the sticking triggers; only the scene reload resets it.
    /// </summary>
    [SerializeField] private bool isCrashToColl;
    public GameObject[] hitCover;
    public GagueArrow Gague;
    public UIGagueArrow uiGague;
    public float maxPower = 10;
    private Camera _mainCamra;
    private float StartedFiyingTime;
    private Vector2 startSwipe;
    private Vector2 endSwipe;
    private Vector2 swipe;
    private WaitForSeconds m_delTime;
    private void Start()
    {
        _mainCamra = Camera.main;
        rig.maxAngularVelocity = maxPower;

    }
    private void Update()
    {

        // maxPower is reapplied whenever the rigidbody's limit differs from it, so changes to
        // maxPower take effect at runtime.
        if (rig.maxAngularVelocity.Equals(maxPower).Equals(false))
        {
            rig.maxAngularVelocity = maxPower;
        }
        // Input is read only while kinematic, before a throw or after sticking; touches during
        // flight are ignored.
        if (rig.isKinematic)
        {
            ControlMobil();
        }

    }
    /// <summary>
    /// Mouse version of the input path. The gauge arrow is dragged while the button is held, and on
    /// release its tip becomes the swipe start and its origin the swipe end.
    /// </summary>
    void ControlEditor()
    {
        if (Input.GetMouseButtonDown(0) || Input.GetMouseButton(0))
        {
            Vector3 pos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, -3);
            Gague.FristClick(_mainCamra.ScreenToViewportPoint(pos));
        }
        if (Input.GetMouseButtonUp(0))
        {
            Vector3[] vecs = Gague.EndClick();
            startSwipe = vecs[1];
            endSwipe = vecs[0];
            Swipe();
        }
    }
    /// <summary>
    /// Records the touch start and end, and throws (Swipe) when the touch ends.
    /// </summary>
    void ControlMobil()
    {
        if (Input.touchCount > 0)
        {
            Touch touch = Input.GetTouch(0);

            if (touch.phase.Equals(TouchPhase.Began))
            {
                startSwipe = _mainCamra.ScreenToViewportPoint(touch.position);
            }

            if (touch.phase.Equals(TouchPhase.Moved))
            {

            }

            if (touch.phase.Equals(TouchPhase.Ended))
            {
                endSwipe = _mainCamra.ScreenToViewportPoint(touch.position);
                Swipe();
            }
        }
    }
    void OnCollisionEnter(Collision collision)
    {
        // Contacts within 0.05 seconds of the launch are not counted as a crash.
        float timeGap = Time.time - StartedFiyingTime;
        if (collision.collider.CompareTag("WoodPine") || collision.collider.CompareTag("Bottom") || collision.collider.CompareTag("stone"))
        {
            if (rig.isKinematic.Equals(false) && timeGap >= 0.05f)
            {
                rig.constraints = RigidbodyConstraints.None;
                isCrashToColl = true;
                ReStart(1.5f);
            }
        }
    }
    void OnCollisionEnter2D(Collision2D collision)
    {
    }
    private void OnTriggerEnter(Collider other)
    {
        if (isCrashToColl.Equals(false))
        {
            if (other.CompareTag("stone"))
            {
                // rotation.z is the quaternion component, not an angle. For a rotation about z
                // alone, |z| < 0.25 means within about 29 degrees of zero rotation.
                if ((transform.rotation.z < 0.25f && transform.rotation.z >= 0) ||
                (transform.rotation.z > -0.25f && transform.rotation.z <= 0) )
                {
                    rig.isKinematic = true;
                }
            }
            else if (other.CompareTag("leftWood"))
            {
                // The Euler z angle must lie strictly between 210 and 310 degrees. Sticking also
                // shows both hitCover objects, which Swipe hides again.
                if (transform.rotation.eulerAngles.z < 310 && transform.rotation.eulerAngles.z > 210)
                {
                    hitCover[0].SetActive(true);
                    hitCover[1].SetActive(true);
                    rig.isKinematic = true;
                }
            }
            else if (other.CompareTag("rightWood"))
            {
                // The right-wood range runs from 40 degrees inclusive to 130 degrees exclusive.
                if (transform.rotation.eulerAngles.z < 130 && transform.rotation.eulerAngles.z >= 40)
                {
                    hitCover[0].SetActive(true);
                    hitCover[1].SetActive(true);
                    rig.isKinematic = true;
                }
            }
        }
    }
    void ReStart(float _delTime)
    {
        // delCorutine waits this long, then reloads the active scene by build index, which resets
        // the whole throw.
        m_delTime = new WaitForSeconds(_delTime);
        StartCoroutine("delCorutine");
    }
    IEnumerator delCorutine()
    {
        yield return m_delTime;
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }

    void Swipe()
    {
        hitCover[0].SetActive(false);
        hitCover[1].SetActive(false);
        rig.isKinematic = false;
        StartedFiyingTime = Time.time;
        // The swipe is start minus end, so the force points opposite the finger's drag. For
        // example, start (0.5,0.3) and end (0.5,0.1) give (0,0.2), a push upward.
        swipe = startSwipe - endSwipe;
        float sqrMagnitude = swipe.sqrMagnitude;
        var dir = swipe.normalized;
        float torqueDir = 0;
        // Spin depends only on the sign of x: a positive x gives a torque of -3 about z, a
        // negative x gives +3, and a purely vertical swipe gives none.
        if (dir.x > 0)
        {
            torqueDir = -1;
        }
        else if (dir.x < 0)
        {
            torqueDir = 1;
        }

        Debug.Log(swipe);

        // Viewport differences stay within about -1 to 1 per axis, so the impulse is about 0.25
        // per axis at most.
        rig.AddForce(swipe * 0.25f, ForceMode.Impulse);
        Debug.Log(sqrMagnitude);

        rig.AddTorque(0, 0, torqueDir * 3);
    }

}
