/*
 * Runs one throw of a dagger in the fruit-hit game, in one of three modes, and Start sets the
 * scene's gravity for that mode. While the Rigidbody is kinematic, the dagger rests and reads a
 * touch swipe through the gauge UI. On release, ThrowingTorque turns the swipe and the torque
 * gauge into an impulse and a spin. During flight, Update tracks the total spin. Trigger callbacks
 * stick the dagger when it meets a target at an allowed angle and pay coins. An obstacle collision
 * ends the run and reloads the scene after two seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Bounds on transform.rotation.z, which is the quaternion's z component, not an angle in degrees.
/// A hit counts when B &lt;= z &lt; A on the positive side, or A &lt; z &lt;= B on the negative
/// side. For a pure z rotation that component is sin(θ/2), so 90° gives about 0.707. The _Up set is
/// used only for the wood targets in Up mode.
/// </summary>
[System.Serializable]
public class Z_AngleRange
{
    /* ***** 과일 히트 게임 *****
     1,2 사분면 = Positive
     3,4 사분면 = negative
     Inn 과 Side 는 인덱스가 같음 
     Upside 는 Up 전용으로 사용 
    */

    // 각도 초기값
    public float Positive_A;
    public float Positive_B;
    public float Negative_A;
    public float Negative_B;

    public float Positive_A_Up;
    public float Positive_B_Up;
    public float Negative_A_Up;
    public float Negative_B_Up;
}

public class Controller_Dagger : MonoBehaviour
{
    public Rigidbody rig;

    public GameObject[] hitCover;
    public GameObject torqueObj;

    public UIGagueArrow uiGague;
    public UIGagueTorque uiTorque;

    public GameMode mode;
    public ItemType itemType;

    /// <summary>
    /// Set once by an obstacle collision. From then on, further collisions and all triggers are
    /// ignored until the scene reloads.
    /// </summary>
    [SerializeField]
    private bool isCrashToColl = false;

    public Transform target;

    public Text CountText;
    public Text HaveCoin;

    public CallParticleCoin particle;

    public Transform particlePos;
    public Transform EnablePowerGaguePos;

    [SerializeField]
    Z_AngleRange z_Angle;

    /// <summary>
    /// Delay handed from ReStart to delCorutine.
    /// </summary>
    WaitForSeconds m_delTime;


    // 화살 결정. 
    public float maxPower = 10f;
    public float addforce = 1;
    public float addtoque = 10;

    /// <summary>
    /// Starts true, so a touch counts as a swipe only after a Began touch that hits no UI.
    /// </summary>
    private bool isTouchUI = true;
    public float objMassValue = 1;

    public int Score { get { return score; } }

    /// <summary>
    /// Time.time of the last throw. It is 0 before the first throw, so a flight time measured then
    /// equals the time since startup.
    /// </summary>
    private float StartedFiyingTime;

    /// <summary>
    /// Signed sum, in degrees, of the per-frame rotation since the last stick. Positive means
    /// counterclockwise about z.
    /// </summary>
    private float totalRotation = 0;
    private Vector3 lastPoint;
    /// <summary>
    /// Last finite local position, used to recover when physics produces NaN.
    /// </summary>
    private Vector3 memoeryPos;

    /// <summary>
    /// Limits fruit scoring to one fruit per flight. It is cleared when the dagger sticks in a
    /// stone in Inn mode.
    /// </summary>
    private bool isHitFruit = false;

    private int score = 0;
    /// <summary>
    /// Awake counts a play each time this scene loads, including the reload after a crash.
    /// </summary>
    void Awake()
    {
        HaveCoin.text = BM_GameManager.Instance.Coin.ToString();
        BM_GameManager.Instance.PlayCount();
    }

    // Use this for initialization
    void Start()
    {
        // Physics.gravity is global, so the value set here applies to every Rigidbody until
        // something changes it again.
        switch (mode)
        {
            case GameMode.Inn:
                Physics.gravity = new Vector3(0, -4.5f, 0);
                break;
            case GameMode.Up:
                Physics.gravity = new Vector3(0, -4f, 0);
                break;
            case GameMode.Side:
                Physics.gravity = new Vector3(0, -9.81f, 0);
                break;
        }

        // Caps the spin a torque impulse can produce. Update reapplies the cap whenever it
        // differs, so runtime changes to maxPower take effect.
        rig.maxAngularVelocity = maxPower;
        // Vector3.Right = X축
        lastPoint = transform.TransformDirection(Vector3.up);
        // 현재 기준에서 z축을 0으로 처리
        lastPoint.z = 0;
    }

    /// <summary>
    /// Lets other code supply the UI and particle references. ControlMobil and ThrowingTorque use
    /// them, so they must be set before the first touch.
    /// </summary>
    public void SetUis(GameObject _torqueObj, UIGagueArrow _uiGague, UIGagueTorque _uiTorque, CallParticleCoin _particle)
    {
        torqueObj = _torqueObj;
        uiGague = _uiGague;
        uiTorque = _uiTorque;
        particle = _particle;
    }

    void Update()
    {
        if (!rig.maxAngularVelocity.Equals(maxPower))
        {
            rig.maxAngularVelocity = maxPower;
        }

        // A kinematic body means the dagger is resting, either at start or stuck in a target, so
        // input is read only then. While it flies, the spin is tracked instead.
        if (rig.isKinematic)
        {
            ControlMobil();
        }
        else if (!rig.isKinematic)
        {

            // The valid position is stored before the NaN test, so a corrupted frame falls back to
            // the last good one.
            if (!float.IsNaN(transform.position.x))
            {
                memoeryPos = transform.localPosition;
            }

            if (float.IsNaN(transform.position.x))
            {
                rig.useGravity = false;
                transform.localPosition = memoeryPos;
                rig.useGravity = true;
            }

            // Vector3.Angle is always between 0 and 180, so the sign of the cross product's z
            // gives the direction. Example: from (0,1,0) to (-1,0,0) the angle is 90 and the cross
            // z is 1, so +90 is added.
            Vector3 directionHero = transform.TransformDirection(Vector3.up);
            directionHero.z = 0;

            // 0 , 180 , 0 , -180, 0
            float angle = Vector3.Angle(lastPoint, directionHero);

            if (Vector3.Cross(lastPoint, directionHero).z < 0)
            {
                angle = -angle;
            }

            totalRotation += angle;
            lastPoint = directionHero;

            // 총 - 360 도를 전부 돌았을 때
            if (CountText != null)
            {
                // Whole turns in either direction: a totalRotation of -725 gives 2.
                int Count = Mathf.Abs((int)totalRotation / 360);
            }
        }
    }

    /// <summary>
    /// Mouse version of ControlMobil, with the same UI test and gauge calls. Button down, held and
    /// up take the place of the touch phases.
    /// </summary>
    void ControlEditor()
    {
        // 스와이프 연산 작업 및 필드와 통신
        if (Input.GetMouseButtonDown(0))
        {
            PointerEventData pointerEventData = new PointerEventData(EventSystem.current);
            pointerEventData.position = Input.mousePosition;
            List<RaycastResult> raycastResults = new List<RaycastResult>();
            EventSystem.current.RaycastAll(pointerEventData, raycastResults);
            if (raycastResults.Count > 0)
            {
                // Any raycast hit blocks the swipe from starting. The flag is set only when the
                // top hit is on the "UI" layer; otherwise it keeps its previous value.
                if (raycastResults[0].gameObject.layer.Equals(LayerMask.NameToLayer("UI")))
                {
                    isTouchUI = true;
                }
                raycastResults.Clear(); // 버전 4 부터 Clear 를 따로 해줘야함!
            }
            else
            {
                isTouchUI = false;
                torqueObj.SetActive(true);
                // 자신이 UI를 못누름
                uiGague.SetPoint(Input.mousePosition, InputType.Begin);
            }

        }

        if (Input.GetMouseButton(0))
        {
            if (!isTouchUI)
                uiGague.SetPoint(Input.mousePosition, InputType.Moved);
        }

        if (Input.GetMouseButtonUp(0))
        {
            if (!isTouchUI)
            {
                uiGague.SetPoint(Input.mousePosition, InputType.End);
                ThrowingTorque(uiGague.ReturnSwipe());
                torqueObj.SetActive(false);
            }

        }
    }

    /// <summary>
    /// Reads only the first touch. Began starts a swipe unless the event-system raycast hits
    /// something. Moved feeds the gauge. Ended closes the swipe and throws.
    /// </summary>
    void ControlMobil()
    {
        if (Input.touchCount > 0)
        {
            Touch touch = Input.GetTouch(0);

            if (touch.phase == TouchPhase.Began)
            {
                PointerEventData pointerEventData = new PointerEventData(EventSystem.current);
                pointerEventData.position = touch.position;
                List<RaycastResult> raycastResults = new List<RaycastResult>();
                EventSystem.current.RaycastAll(pointerEventData, raycastResults);
                if (raycastResults.Count > 0)
                {
                    if (raycastResults[0].gameObject.layer.Equals(LayerMask.NameToLayer("UI")))
                    {
                        isTouchUI = true;
                    }
                    raycastResults.Clear(); // 버전 4 부터 Clear 를 따로 해줘야함!
                }
                else
                {
                    isTouchUI = false;
                    torqueObj.SetActive(true);
                    // 자신이 UI를 못누름
                    uiGague.SetPoint(touch.position, InputType.Begin);
                }
            }
            
            if (touch.phase == TouchPhase.Moved)
            {
                if (!isTouchUI)
                    uiGague.SetPoint(touch.position, InputType.Moved);
            }

            if (touch.phase == TouchPhase.Ended)
            {
                if (!isTouchUI)
                {
                    uiGague.SetPoint(touch.position, InputType.End);
                    // ReturnSwipe is read after the End point is set, so the throw uses the
                    // finished swipe.
                    ThrowingTorque(uiGague.ReturnSwipe());
                    torqueObj.SetActive(false);
                }

            }
        }
    }

    /// <summary>
    /// Example: a torque gauge of 0.5 with addtoque 10 gives a torque of 5, and with objMassValue 1
    /// the angular drag becomes |5 - 1| = 4. The body must become non-kinematic before the
    /// impulses, because forces and torques have no effect on a kinematic body.
    /// </summary>
    void ThrowingTorque(Vector3 force)
    {
        StartedFiyingTime = Time.time;
        float torque = uiTorque.ReturnTorqueValue() * addtoque;
        rig.angularDrag = Mathf.Abs(Mathf.Abs(torque) - objMassValue);
        rig.isKinematic = false;

        rig.AddForce(force * addforce, ForceMode.Impulse);
        rig.AddTorque(0, 0, torque, ForceMode.Impulse);

        // The covers are hidden during flight and shown again when a wood target is hit in Up
        // mode.
        if ((hitCover.Length > 0) && (hitCover[0] != null) && (hitCover[1] != null))
        {
            hitCover[0].SetActive(false);
            hitCover[1].SetActive(false);
        }

        BM_SoundManager.Instance.Play("Shoot");
    }

    /// <summary>
    /// Reloading the active scene resets this component and all other scene state. BM_GameManager
    /// and BM_SoundManager persist across the reload.
    /// </summary>
    void ReStart(float _delTime)
    {
        m_delTime = new WaitForSeconds(_delTime);
        StartCoroutine("delCorutine");
    }

    IEnumerator delCorutine()
    {
        yield return m_delTime;

        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }
    /// <summary>
    /// Ends the run when a flying dagger hits an obstacle-tagged collider at least 0.05 s after its
    /// throw. isCrashToColl makes this happen only once.
    /// </summary>
    private void OnCollisionEnter(Collision collision)
    {
        float Totaltime = Time.time - StartedFiyingTime;

        // 실패 음성 출력
        // 2초 후 다시 씬 시작 
        if ((collision.collider.CompareTag("leftPine") || collision.collider.CompareTag("rightPine") 
            || collision.collider.CompareTag("Bottom") || collision.collider.CompareTag("stone") 
            || collision.collider.CompareTag("leftWood") || collision.collider.CompareTag("rightWood")) )
        {
            if (isCrashToColl.Equals(false) && rig.isKinematic.Equals(false) && Totaltime >= 0.05f)
            {
                isCrashToColl = true;
                // Clearing the constraints lets the dagger tumble freely after the crash. In Side
                // mode, a small random x/y torque adds wobble.
                rig.constraints = RigidbodyConstraints.None;
                // 2, 좌우로 돌리기
                if (mode.Equals(GameMode.Side))
                    rig.AddTorque(new Vector3(Random.Range(-0.2f, 0.2f), Random.Range(-0.2f, 0.2f), 0), ForceMode.Impulse);

                // A Bottom hit gets no coin burst. Other obstacles spawn one at the first contact
                // point.
                if (!collision.collider.CompareTag("Bottom"))
                {
                    particle.ActiveCoin(collision.contacts[0].point, 6);
                }

                // The crash still adds 100 to the score and to the saved coins.
                score += 100;

                BM_GameManager.Instance.IncreaseCoin(100);

                CountText.text = score.ToString();

                HaveCoin.text = BM_GameManager.Instance.Coin.ToString();

                BM_SoundManager.Instance.Play("NoHit");

                AdsManager.instance.ShowInterstitialAd();


                ReStart(2);
                

             
            }

        }

    }

    /// <summary>
    /// Triggers count only before a crash. The score and coin texts are refreshed after every
    /// trigger, whether it scored or not.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {

        if (!isCrashToColl)
        {
            float Totaltime = Time.time - StartedFiyingTime;

            TriggerByMode(other, Totaltime);

            CountText.text = score.ToString();

            HaveCoin.text = BM_GameManager.Instance.Coin.ToString();
        }
    }

    void TriggerByMode( Collider other, float timeAir)
    {
        // mode.Equals("Inn") || mode.Equals("Side") 에 따른 트리거 작업. 2 사분면 기준, 4사분면 (True, false)
        switch(mode)
        {
            case GameMode.Inn:
                TriggerByInn(other, timeAir);
                break;
            case GameMode.Up:
                TriggerByUp(other, timeAir);
                break;
            case GameMode.Side:
                TriggerBySide(other, timeAir);
                break;
        }
    }

    /// <summary>
    /// A stone counts when the dagger is still flying, its rotation is inside the angle window and
    /// at least 0.05 s have passed. The dagger then freezes in place, pays 100, and resets the
    /// fruit flag and the spin total for the next throw.
    /// </summary>
    void TriggerByInn(Collider other, float timeAir)
    {
        if (!rig.isKinematic && other.CompareTag("stone"))
        { //1사분면
            
            if ((transform.rotation.z < z_Angle.Positive_A && transform.rotation.z >= z_Angle.Positive_B) || 
                (transform.rotation.z > z_Angle.Negative_A && transform.rotation.z <= z_Angle.Negative_B))
            {
                if (timeAir >= 0.05f)
                {
                    EZCameraShake.CameraShaker.Instance.ShakeOnce(4f, 4f, .1f, .8f);
                    rig.isKinematic = true; // 가라
                    isHitFruit = false;

                    totalRotation = 0;

                    score += 100;

                    BM_GameManager.Instance.IncreaseCoin(100);

                    particle.ActiveCoin(particlePos.position, 6);

                    BM_SoundManager.Instance.Play("Hit");
                }
            }
        }

        // Fruit is checked whatever the kinematic state. An apple pays 100 and a kiwi 200, at most
        // once per flight.
        if (other.CompareTag("apple") || other.CompareTag("kiwi"))
        {
            if (isHitFruit.Equals(false))
            {
                isHitFruit = true;
                particle.ActiveCoin(particlePos.position, 1);

                if (other.CompareTag("apple"))
                {
                    score += 100;

                    BM_GameManager.Instance.IncreaseCoin(100);
                }
                else if (other.CompareTag("kiwi"))
                {
                    score += 200;

                    BM_GameManager.Instance.IncreaseCoin(200);
                }
            }
        }
    }

    /// <summary>
    /// In Up mode a stone only stops the dagger, with no score or effects. The wood targets use the
    /// _Up window, show the hit covers again and pay 100.
    /// </summary>
    void TriggerByUp(Collider other, float timeAir)
    {
        // Dagger_Shot 사분면
        // 1, 2 = PlayCube
        // 3 = 나무 좌측상단
        // 4 = 나무 우측상단
        if (!rig.isKinematic && other.CompareTag("stone"))
        {
            if ((transform.rotation.z < z_Angle.Positive_A && transform.rotation.z >= z_Angle.Positive_B) || 
                (transform.rotation.z > z_Angle.Negative_A && transform.rotation.z <= z_Angle.Negative_B))
            {
                if (timeAir >= 0.05f)
                {
                    rig.isKinematic = true;
                }
            }

        }


        if (!rig.isKinematic && other.CompareTag("leftWood"))

        {
            if ((transform.rotation.z < z_Angle.Positive_A_Up && transform.rotation.z >= z_Angle.Positive_B_Up) ||
                (transform.rotation.z > z_Angle.Negative_A_Up && transform.rotation.z <= z_Angle.Negative_B_Up))
            {

                if (timeAir >= 0.05f)
                {
                    if ((hitCover.Length > 0) && (hitCover[0] != null) && (hitCover[1] != null))
                    {
                        hitCover[0].SetActive(true);
                        hitCover[1].SetActive(true);
                    }

                    EZCameraShake.CameraShaker.Instance.ShakeOnce(4f, 4f, .1f, .8f);
                    rig.isKinematic = true; // 가라

                    score += 100;

                    BM_GameManager.Instance.IncreaseCoin(100);

                    particle.ActiveCoin(particlePos.position, 6);

                    BM_SoundManager.Instance.Play("Hit");

                }
            }
        }

        // Same effect as the leftWood block, for the right-hand wood target.
        if (!rig.isKinematic && other.CompareTag("rightWood"))

        {
            if ((transform.rotation.z < z_Angle.Positive_A_Up && transform.rotation.z >= z_Angle.Positive_B_Up) ||
                (transform.rotation.z > z_Angle.Negative_A_Up && transform.rotation.z <= z_Angle.Negative_B_Up))
            {

                if (timeAir >= 0.05f)
                {
                    if ((hitCover.Length > 0) && (hitCover[0] != null) && (hitCover[1] != null))
                    {
                        hitCover[0].SetActive(true);
                        hitCover[1].SetActive(true);
                    }

                    EZCameraShake.CameraShaker.Instance.ShakeOnce(4f, 4f, .1f, .8f);
                    rig.isKinematic = true; // 가라

                    score += 100;

                    BM_GameManager.Instance.IncreaseCoin(100);

                    particle.ActiveCoin(particlePos.position, 6);

                    BM_SoundManager.Instance.Play("Hit");
                }
            }
        }
    }

    /// <summary>
    /// Before freezing, the dagger is moved to z = -1.3 and its x and y rotation is cleared, so it
    /// rests upright in the XY plane.
    /// </summary>
    void TriggerBySide(Collider other, float timeAir)
    {
        if (!rig.isKinematic && other.CompareTag("stone"))
        {
            // 1사분면
            if ((transform.rotation.z < z_Angle.Positive_A && transform.rotation.z >= z_Angle.Positive_B) || 
                (transform.rotation.z > z_Angle.Negative_A && transform.rotation.z <= z_Angle.Negative_B))
            {
                if (timeAir >= 0.05f)
                {
                    transform.position = new Vector3(transform.position.x, transform.position.y, -1.3f);
                    transform.rotation = Quaternion.Euler(0, 0, transform.eulerAngles.z);
                    

                    EZCameraShake.CameraShaker.Instance.ShakeOnce(4f, 4f, .1f, .8f);
                    rig.isKinematic = true; // 가라
                    totalRotation = 0;

                    score += 100;

                    BM_GameManager.Instance.IncreaseCoin(100);

                    particle.ActiveCoin(particlePos.position, 6);

                    BM_SoundManager.Instance.Play("Hit");
                }
            }
        }
    }
}
