using UnityEngine;

/// <summary>
/// UIGagueArrow in game
///
/// [SetPoint] We call instance script for set those arrows
///
/// [GaguePos]
/// 0 : This point where arrow base's point
/// 1 : This point where pointing start
///
/// [ArrowPoint]
/// 0 : This body of arrow we need it for rotate arrow's rotation
/// 1 : Point of arrow  most front location
/// </summary>
public class UIGagueArrow : MonoBehaviour
{

    public GameObject PowerArrow;
    public Transform[] GaguePos;
    public Transform ArrowPoint, ArrowRot;
    public LineRenderer PowerGague;
    public Camera _mainCamera;

    Vector3 lastPos;

    Vector3 swipe;

    public void SetPoint(Vector3 _pos, InputType state)
    {
        Vector3 viewportPos = _mainCamera.ScreenToViewportPoint(new Vector3(_pos.x, _pos.y, GaguePos[1].position.z));

        // Begin puts the tip at the start point with a zero-length gauge. Moved drags the tip. End
        // stores the swipe, then resets.
        switch (state)
        {
            case InputType.Begin:
                lastPos = viewportPos;
                ArrowPoint.position = GaguePos[1].position;
                PowerGague.SetPosition(0, ArrowPoint.position);
                PowerGague.SetPosition(1, ArrowPoint.position);

                break;
            case InputType.Moved:
                ArrowPoint.position = OutOfWorldScreen(viewportPos);
                
                PowerGague.SetPosition(1, ArrowPoint.position);
                ArrowRot.eulerAngles = new Vector3(0, 0, GetDegree(GaguePos[1].position, ArrowPoint.position));
                lastPos = viewportPos;
                break;
            case InputType.End:
                // The swipe must be read before the reset overwrites both gauge points.
                CalculateSwipe(PowerGague.GetPosition(1), PowerGague.GetPosition(0));
                ArrowPoint.position = GaguePos[0].position;
                ArrowRot.eulerAngles = new Vector3(0, 0, 0);
                PowerGague.SetPosition(0, ArrowPoint.position);
                PowerGague.SetPosition(1, ArrowPoint.position);
                break;
            default:
                break;
        }
    }

    Vector3 OutOfWorldScreen(Vector3 _pos)
    {
        // The tip moves against the finger, ten times the viewport change. A move of 0.02 to the
        // right shifts the tip 0.2 world units left. It is then kept within 0.1 to 0.9 of the view
        // on both axes.
        Vector3 distance = (lastPos - _pos) * 10;
        Vector3 tipViewportPos = _mainCamera.WorldToViewportPoint(ArrowPoint.position + distance);
        if (tipViewportPos.x < 0.1f)
        {
            tipViewportPos.x = 0.1f;
        }
        if (tipViewportPos.x > 0.9f)
        {
            tipViewportPos.x = 0.9f;
        }
        if (tipViewportPos.y < 0.1f)
        {
            tipViewportPos.y = 0.1f;
        }
        if (tipViewportPos.y > 0.9f)
        {
            tipViewportPos.y = 0.9f;
        }

        // Uses the depth returned by WorldToViewportPoint, so the tip stays at the same depth.
        return _mainCamera.ViewportToWorldPoint(tipViewportPos);
    }

    public float GetDegree(Vector3 from, Vector3 to)
    {
        // Angle in degrees, from -180 to 180. Subtracting 90 makes straight up 0, because the
        // arrow body points along +y. A tip on the start point gives 0.
        float degree = Mathf.Atan2(to.y - from.y, to.x - from.x) * 180 / Mathf.PI;

        if (degree.Equals(0) && to.x.Equals(from.x))
            return 0;
        return degree - 90;
    }

    void CalculateSwipe(Vector3 startPoint, Vector3 endPoint)
    {
        // Swipe runs from the start point to the tip, flattened to z = 0.
        swipe = startPoint - endPoint;
        swipe.Set(swipe.x, swipe.y, 0);
    }

    public Vector3 ReturnSwipe()
    {
        return swipe;
    }
}
