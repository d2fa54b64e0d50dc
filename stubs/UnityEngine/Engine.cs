// Stand-in for the Unity engine's services and built-in components that the game's scripts call:
// time, input fed by the host, screen and camera, bodies moved by their velocity, contacts,
// PlayerPrefs saved to a file, audio, particles, lines, animators and renderers. Art and sound
// (Material, AudioClip) are blank placeholders.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float timeScale = 1;
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public enum KeyCode { Escape = 27 }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 position;
    }

    public static class Input
    {
        public static int touchCount { get { return Host.touch.HasValue ? 1 : 0; } }
        /// <summary>
        /// The index is ignored, so every index gives the one touch the host feeds. Unity keeps one
        /// touch per finger.
        /// </summary>
        public static Touch GetTouch(int index) { return Host.touch.Value; }
        public static bool GetKeyUp(KeyCode key) { return Host.keyUp == key; }

        // The mouse follows the first finger, as the engine simulates it from touches; no mouse
        // axes are fed, so they rest at 0.
        public static Vector3 mousePosition { get { return Host.touch.HasValue ? Host.touch.Value.position : Vector2.zero; } }
        public static bool GetMouseButtonDown(int button) { return Phase(button) == TouchPhase.Began; }
        public static bool GetMouseButton(int button) { return Phase(button) != null && Phase(button) != TouchPhase.Ended; }
        public static bool GetMouseButtonUp(int button) { return Phase(button) == TouchPhase.Ended; }
        public static float GetAxis(string axisName) { return 0; }
        public static float GetAxisRaw(string axisName) { return 0; }
        static TouchPhase? Phase(int button) { return button == 0 ? Host.touch?.phase : null; }
    }

    public static class Screen
    {
        /// <summary>
        /// These are fixed, writable fields set to a portrait 720 by 1280. In Unity they are
        /// read-only properties that report the real screen or window.
        /// </summary>
        public static int width = 720;
        public static int height = 1280;
    }

    public struct LayerMask
    {
        public static int NameToLayer(string layerName)
        {
            return layerName == "Default" ? 0 : layerName == "UI" ? 5 : -1;
        }
    }

    public static class Application
    {
        public static int targetFrameRate;
        public static void Quit() { Host.QuitRequested = true; }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        internal static void LogError(object message) { Console.Error.WriteLine(message); }
    }

    /// <summary>An orthographic camera looking along +z; the main camera is tagged MainCamera.</summary>
    public class Camera : Component
    {
        public Color backgroundColor;
        public float orthographicSize = 5;

        public static Camera main
        {
            get
            {
                GameObject found = Host.Objects().Find(go => go.CompareTag("MainCamera") && go.activeInHierarchy && go.GetComponent<Camera>() != null);
                return found?.GetComponent<Camera>();
            }
        }

        /// <summary>
        /// The camera is always orthographic and never rotated. The view is 2 * orthographicSize
        /// high and is scaled by the aspect ratio, so 5 on a 720 by 1280 screen gives 5.625 by 10
        /// world units. Unity also handles perspective cameras and camera rotation.
        /// </summary>
        Vector3 View { get { return new Vector3(2 * orthographicSize * Screen.width / Screen.height, 2 * orthographicSize, 1); } }

        public Vector3 ScreenToViewportPoint(Vector3 position)
        {
            return new Vector3(position.x / Screen.width, position.y / Screen.height, position.z);
        }

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 d = position - transform.position;
            return new Vector3(d.x / View.x + 0.5f, d.y / View.y + 0.5f, d.z);
        }

        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            return transform.position + new Vector3((position.x - 0.5f) * View.x, (position.y - 0.5f) * View.y, position.z);
        }
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);
    }

    public enum ForceMode { Force, Impulse }

    public enum RigidbodyConstraints { None }

    /// <summary>Moves by its velocity (with gravity) and turns by its angular velocity while it is
    /// not kinematic; no collisions are computed.</summary>
    public class Rigidbody : Component
    {
        const float FixedStep = 0.02f;
        bool kinematic;

        public bool useGravity = true;
        public Vector3 velocity;
        public Vector3 angularVelocity;
        public float mass = 1;
        public float maxAngularVelocity = 7;
        public float angularDrag = 0.05f;
        public RigidbodyConstraints constraints;

        /// <summary>A body made kinematic stops.</summary>
        public bool isKinematic
        {
            get { return kinematic; }
            set
            {
                kinematic = value;
                if (value)
                    velocity = angularVelocity = Vector3.zero;
            }
        }

        public void AddForce(Vector3 force, ForceMode mode)
        {
            if (!kinematic)
                velocity += force * (mode == ForceMode.Impulse ? 1 : FixedStep) / mass;
        }

        public void AddTorque(Vector3 torque, ForceMode mode)
        {
            if (!kinematic)
                angularVelocity += torque * (mode == ForceMode.Impulse ? 1 : FixedStep) / mass;
        }

        public void AddTorque(float x, float y, float z, ForceMode mode = ForceMode.Force)
        {
            AddTorque(new Vector3(x, y, z), mode);
        }

        /// <summary>
        /// This is called once per rendered frame with the frame's scaled delta time, where Unity
        /// steps bodies in fixed time steps. AddForce above still scales by the fixed 0.02 step,
        /// whatever the frame length.
        /// </summary>
        internal void Simulate(float deltaTime)
        {
            if (kinematic || !gameObject.activeInHierarchy)
                return;
            if (useGravity)
                velocity += Physics.gravity * deltaTime;
            transform.position += velocity * deltaTime;
            angularVelocity = angularVelocity / (1 + deltaTime * angularDrag);
            if (angularVelocity.magnitude > maxAngularVelocity)
                angularVelocity = angularVelocity.normalized * maxAngularVelocity;
            float speed = angularVelocity.magnitude;
            if (speed > 0)
            {
                Vector3 axis = angularVelocity / speed;
                transform.rotation = Quaternion.Axis(speed * deltaTime * 180 / Mathf.PI, axis.x, axis.y, axis.z) * transform.rotation;
            }
        }
    }

    public class Collider : Component { }

    public struct ContactPoint
    {
        public Vector3 point;
    }

    /// <summary>A contact that physics would report; the host makes it.</summary>
    public class Collision
    {
        public Collision(Collider collider, Vector3 point)
        {
            this.collider = collider;
            contacts = new[] { new ContactPoint { point = point } };
        }

        public Collider collider { get; }
        public ContactPoint[] contacts { get; }
    }

    public class Collision2D { }

    /// <summary>Kept in memory; Save writes them to the file that the next start reads.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> values = new Dictionary<string, int>();
        static string file;

        internal static string Path { get { return file; } }

        internal static void Load(string path)
        {
            file = path;
            values.Clear();
            if (path != null && File.Exists(path))
                foreach (string line in File.ReadAllLines(path))
                {
                    string[] pair = line.Split('=');
                    values[pair[0]] = int.Parse(pair[1]);
                }
        }

        public static bool HasKey(string key) { return values.ContainsKey(key); }
        public static int GetInt(string key) { return values.TryGetValue(key, out int value) ? value : 0; }
        public static void SetInt(string key, int value) { values[key] = value; }

        /// <summary>
        /// Only this call writes the file. Unity also writes preferences on its own when the
        /// application quits.
        /// </summary>
        public static void Save()
        {
            if (file != null)
                File.WriteAllLines(file, Array.ConvertAll(new List<KeyValuePair<string, int>>(values).ToArray(), p => p.Key + "=" + p.Value));
        }
    }

    public class Material : Object { }

    /// <summary>Gets OnBecameVisible / OnBecameInvisible when its position enters or leaves the
    /// main camera's view.</summary>
    public class Renderer : Component
    {
        bool visible;

        internal void See(Camera camera)
        {
            bool inView = false;
            if (camera != null && gameObject.activeInHierarchy)
            {
                Vector3 v = camera.WorldToViewportPoint(transform.position);
                inView = v.x >= 0 && v.x <= 1 && v.y >= 0 && v.y <= 1;
            }
            if (inView == visible)
                return;
            visible = inView;
            gameObject.SendMessage(inView ? "OnBecameVisible" : "OnBecameInvisible");
        }
    }

    public class MeshRenderer : Renderer
    {
        public Material material;
    }

    public class AudioClip : Object
    {
        public float length = 1;
    }

    /// <summary>Plays its clip from Play until Stop, or until the clip's length has passed when it
    /// does not loop.</summary>
    public class AudioSource : Component
    {
        bool playing;
        float startedAt;

        public AudioClip clip;
        public float volume = 1;
        public float pitch = 1;
        public bool loop;
        public bool mute;
        /// <summary>
        /// This is ignored in this stub: enabling the object never starts the clip. Unity plays a
        /// set clip on awake when this is true.
        /// </summary>
        public bool playOnAwake = true;

        public bool isPlaying { get { return playing && (loop || Time.time - startedAt < clip.length); } }

        public void Play()
        {
            playing = true;
            startedAt = Time.time;
        }

        public void Stop() { playing = false; }
    }

    /// <summary>Plays when its object turns active and is stopped once its duration has passed.</summary>
    public class ParticleSystem : Component
    {
        float startedAt;
        MinMaxCurve velocityY;

        public float duration = 1;
        public bool isStopped { get { return Time.time - startedAt >= duration; } }
        public VelocityOverLifetimeModule velocityOverLifetime { get { return new VelocityOverLifetimeModule { system = this }; } }

        internal override void Enabled() { startedAt = Time.time; }

        public struct VelocityOverLifetimeModule
        {
            internal ParticleSystem system;
            public MinMaxCurve y { get { return system.velocityY; } set { system.velocityY = value; } }
        }

        public struct MinMaxCurve
        {
            public float constantMax { get; set; }
        }
    }

    public class LineRenderer : Component
    {
        Vector3[] positions = new Vector3[2];

        public void SetPosition(int index, Vector3 position) { positions[index] = position; }
        public Vector3 GetPosition(int index) { return positions[index]; }
    }

    /// <summary>Remembers the triggers set on it.</summary>
    public class Animator : Component
    {
        public List<string> triggers = new List<string>();

        public void SetTrigger(string name) { triggers.Add(name); }
    }

    public class AsyncOperation : YieldInstruction
    {
        internal int sceneIndex;

        public float progress { get; private set; }
        public bool isDone { get; private set; }
        public bool allowSceneActivation = true;

        /// <summary>Loaded up to 0.9 at the end of the frame; then activated once allowed.</summary>
        internal void Advance()
        {
            progress = 0.9f;
            if (!allowSceneActivation)
                return;
            Host.loads.Remove(this);
            Host.Load(sceneIndex);
            progress = 1;
            isDone = true;
        }
    }
}
