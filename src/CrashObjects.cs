/*
 * Builds and recycles a row of obstacle objects. In Up mode, Awake stacks copies upward,
 * alternating between prefabs tagged leftPine and rightPine. In Side mode, it lays out copies of
 * the first prefab to the right with random scales. Each copy is wrapped in a ReUseObject and
 * pooled by instance ID. Ids passed to MessageQueue are handled every 0.2 s, moving that object
 * just past the farthest one so the row keeps extending.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds one pooled object and its optional ObjHullScript. Set must run before ReUse; ReUse only
/// moves the object and forwards the timing and scale values to the hull script.
/// </summary>
public class ReUseObject
{
    private ObjHullScript hullScript;
    private GameObject obj;
    
    public GameObject Obj { get { return obj; } }

    public void Set(GameObject _obj, Transform _parent, Vector3 _pos, float _intervalRange, CrashObjects instance, ReUseState _state = ReUseState.UnDetected)
    {
        obj = _obj;
        obj.transform.parent = _parent;
        obj.transform.position = _pos;
        hullScript = obj.GetComponent<ObjHullScript>();

        if (hullScript != null)
        {
            hullScript.SetObject(instance, _state, _intervalRange, Camera.main);
        }
    }
    
    public void ReUse(Vector3 _pos, float _waitTime, float repeatTime, float _scaleValue = 0, ReUseState _state = ReUseState.UnDetected)
    {
        obj.transform.position = _pos;
        if (hullScript != null)
        {
            hullScript.OnObjectReuse(_state, _waitTime, repeatTime, _scaleValue);
        }
    }
}

public class CrashObjects : MonoBehaviour
{
    public GameObject[] objs;
    public GameMode mode;
    /// <summary>
    /// Front edge of the row: the y of the highest object in Up mode, or the x of the rightmost in
    /// Side mode. Example: starting from 0, the first Up object lands between 2.2 and 3.1.
    /// </summary>
    public float lastPos;
    public int objLength = 3;
    
    private string[] tags = new string[2];
    private int tagIndex;

    Dictionary<int, ReUseObject> _objPool = new Dictionary<int, ReUseObject>();
    Queue<int> _messages = new Queue<int>();

    private void Awake()
    {
        if (mode.Equals(GameMode.Up))
        {
            tags[0] = "leftPine";
            tags[1] = "rightPine";

            tagIndex = Random.Range(0, 2);
            
            int index = 0;
            // Random prefabs are drawn until objLength matching ones are placed. Draws with the
            // wrong tag are skipped and not counted.
            while (index < objLength)
            {
                int rand = Random.Range(0, objs.Length);
                if (objs[rand].CompareTag(tags[tagIndex]))
                {
                    ReUseObject t_obj = new ReUseObject();
                    Vector3 _pos = objs[rand].transform.position;
                    _pos = new Vector3(_pos.x, lastPos + Random.Range(2.2f, 3.1f), _pos.z);

                    t_obj.Set(Instantiate(objs[rand]), transform, _pos, 10, this);
                    _objPool.Add(t_obj.Obj.GetInstanceID(), t_obj);
                    t_obj.ReUse(_pos, 0.1f, 0.1f);

                    lastPos = _pos.y;

                    // Flips the wanted tag so left and right pines alternate.
                    if (tagIndex > 0)
                        tagIndex = 0;
                    else
                        tagIndex = 1;

                    index++;
                }
            }
        }
        else if (mode.Equals(GameMode.Side))
        {
            for (int i = 0; i < objLength; i++)
            {
                ReUseObject t_obj = new ReUseObject();
                Vector3 _pos = objs[0].transform.position;
                float _scaleValue = 11.09116f;
                // The first Side object stays at the prefab's position with the base scale. Later
                // ones are spaced 2.5 to 3.5 apart and scaled between that base and 25.
                if (i > 0)
                {
                    _pos = new Vector3(lastPos + Random.Range(2.5f, 3.5f), _pos.y, _pos.z);
                    _scaleValue = Random.Range(11.09116f, 25);
                }
                t_obj.Set(Instantiate(objs[0]), transform, _pos, 20, this);
                _objPool.Add(t_obj.Obj.GetInstanceID(), t_obj);
                t_obj.ReUse(_pos, 0.1f, 0.1f, _scaleValue);

                lastPos = _pos.x;
            }
        }

        // 첫 시작때 기다릴 시간, 반복되는 시간
        InvokeRepeating("CheckMessageQueue", 1f, 0.2f);
    }

    /// <summary>
    /// Only queues the id. CheckMessageQueue moves the object on its next run, not at once.
    /// </summary>
    public void MessageQueue(int id)
    {
        _messages.Enqueue(id);
    }

    // 반복동작 필요. 
    private void CheckMessageQueue()
    {
        if (_messages.Count > 0)
        {
            // One pass handles every queued id.
            while (_messages.Count > 0)
            {               
                int id = _messages.Dequeue();

                // Ids not in the pool are dropped.
                if (_objPool.ContainsKey(id))
                {
                    Vector3 _pos = _objPool[id].Obj.transform.position;

                    // Recycled objects get the default scale argument, not a new random scale.
                    if (mode.Equals(GameMode.Side))
                    {
                        _objPool[id].ReUse(new Vector3(lastPos + Random.Range(2.5f, 3.5f), _pos.y, _pos.z), 0.1f, 0.1f);
                        lastPos = _objPool[id].Obj.transform.position.x;
                    }
                    else if (mode.Equals(GameMode.Up))
                    {
                        _objPool[id].ReUse(new Vector3(_pos.x, lastPos + Random.Range(2.2f, 3.1f), _pos.z), 0.1f, 0.1f);
                        lastPos = _objPool[id].Obj.transform.position.y;
                    }
                }
            }
        }
    }
}
