/*
 * Drives an in-world power arrow from pointer positions. Repeated FristClick calls drag the
 * arrow's tip and turn the arrow to face it from the start point. EndClick returns the line's two
 * ends and resets the arrow to the start. Line point 1 follows target, and point 0 is set only by
 * the resets.
 */
using UnityEngine;

public class GagueArrow : MonoBehaviour
{
    public GameObject PowerArrow;
    public Transform target;
    public Transform startPoint;
    public Transform rotValue;
    public LineRenderer line;
    private Vector3 lastPos;
    public void FristClick(Vector3 pos)
    {
       
        if(PowerArrow.activeSelf.Equals(false))
        {
            // The first call only records the pointer and shows the arrow; dragging begins on the
            // next call.
            lastPos = pos;
            PowerArrow.SetActive(true);
        }
        else if(PowerArrow.activeSelf.Equals(true))
        {
            // The tip moves opposite to the pointer by ten times its movement. For example, a
            // pointer step of +0.02 in x moves the tip 0.2 to the left.
            Vector3 movePos = (lastPos - pos)* 10;
            // The rotation origin uses z=-3, the same z that the resets give target.
            Vector3 targetPoint = new Vector3(startPoint.position.x, startPoint.position.y, -3);        
            target.position += movePos;
            line.SetPosition(1, target.position);
            Vector3 rotV = new Vector3(0, 0, GetDegree(targetPoint, target.position));
            rotValue.eulerAngles = rotV;
            lastPos = pos;
        }
       
    }
    public Vector3[] EndClick()
    {
        Vector3[] returnValues = new Vector3[2];
        
        // Both ends are read before the reset below overwrites them: index 0 is the origin and
        // index 1 is the dragged tip.
        returnValues[0] = line.GetPosition(0);
        returnValues[1] = line.GetPosition(1);
        PowerArrow.SetActive(false);
        target.position = new Vector3(startPoint.position.x, startPoint.position.y, -3);
        rotValue.eulerAngles = new Vector3(0, 0, 0);
        line.SetPosition(0, target.position);
        line.SetPosition(1, target.position);
        return returnValues;
    }
    public void Initialize()
    {
        Vector3 targetPoint = new Vector3(startPoint.position.x, startPoint.position.y, -3);
        target.position = targetPoint;
        line.SetPosition(0, targetPoint);
        line.SetPosition(1, targetPoint);
    }
    public float GetDegree(Vector3 from , Vector3 to)
    {
        // Atan2 gives 0 along +x, and subtracting 90 makes 0 point straight up. For example, a tip
        // directly above the start gives 90-90=0, and a tip to the right gives -90.
        float degree = Mathf.Atan2(to.y - from.y, to.x - from.x) * 180 / Mathf.PI;
        // A target on the start point is returned as 0 without the -90 offset.
        if (degree.Equals(0) && to.x.Equals(from.x))
            return 0;
        else
        {
            return degree - 90;
        }
    }
}
