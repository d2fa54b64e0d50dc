// Stand-in for the Unity engine's UI (UnityEngine.UI, .EventSystems, .Events): graphics on the
// overlay canvas, buttons with their click events, and the event system's raycast of a pointer.
using System.Collections.Generic;
using UnityEngine.UI;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) { listeners.Add(call); }
        public void RemoveListener(UnityAction call) { listeners.Remove(call); }
        public void Invoke()
        {
            foreach (UnityAction call in listeners.ToArray())
                call();
        }
    }
}

namespace UnityEngine.UI
{
    /// <summary>Drawn on the overlay canvas over the rectangle of its RectTransform.</summary>
    public class Graphic : Component
    {
        public Color color = new Color(1, 1, 1, 1);
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        public float fillAmount = 1;
    }

    public class Slider : Component
    {
        public float value;
    }

    public class Button : Component
    {
        public Events.UnityEvent onClick = new Events.UnityEvent();
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public PointerEventData(EventSystem eventSystem) { }

        public Vector2 position;
    }

    public struct RaycastResult
    {
        public GameObject gameObject;
    }

    public class EventSystem : MonoBehaviour
    {
        public static EventSystem current;

        void OnEnable() { current = this; }

        /// <summary>The active graphics whose screen rectangle holds the pointer, topmost first.</summary>
        public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
        {
            List<GameObject> objects = Host.Objects();
            objects.Reverse();
            foreach (GameObject go in objects)
            {
                if (!go.activeInHierarchy || go.GetComponent<Graphic>() == null || !(go.transform is RectTransform rect))
                    continue;
                Vector3 d = eventData.position - (Vector2)rect.position;
                if (System.Math.Abs(d.x) <= rect.sizeDelta.x / 2 && System.Math.Abs(d.y) <= rect.sizeDelta.y / 2)
                    raycastResults.Add(new RaycastResult { gameObject = go });
            }
        }
    }
}
