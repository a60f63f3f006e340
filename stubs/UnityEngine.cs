// A plain stand-in for the Unity engine, which can't run here: only the UnityEngine and
// UnityEngine.UI members that the game's scripts call, a scene of GameObjects, a frame loop that
// sends the scripts' messages (Engine.Step), keyboard and mouse (Input.SetKey) and a display.
// No rendering, physics or audio output.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>Stand-in only: plays the engine's part for the example and the tests.</summary>
    public static class Engine
    {
        internal static readonly List<GameObject> scene = new List<GameObject>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        static float fixedClock;

        /// <summary>Runs one frame: Start where due, FixedUpdate once per 0.02 s, then Update.</summary>
        public static void Step(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            foreach (MonoBehaviour b in Running())
            {
                if (!b.started && b.isRunning)
                {
                    b.started = true;
                    Send(b, "Start");
                }
            }
            Time.deltaTime = Time.fixedDeltaTime;
            for (fixedClock += deltaTime; fixedClock >= Time.fixedDeltaTime - 1e-5f; fixedClock -= Time.fixedDeltaTime)
            {
                foreach (MonoBehaviour b in Running()) if (b.started) Send(b, "FixedUpdate");
            }
            Time.deltaTime = deltaTime;
            foreach (MonoBehaviour b in Running()) if (b.started) Send(b, "Update");
            Input.EndFrame();
        }

        /// <summary>Destroys every object that DontDestroyOnLoad did not keep.</summary>
        public static void LoadScene()
        {
            foreach (GameObject go in scene.ToList()) if (!go.kept && go.transform.parent == null) Object.Destroy(go);
        }

        /// <summary>An empty scene, no keys held, the display, cursor and volume as at start.</summary>
        public static void Reset()
        {
            foreach (GameObject go in scene.ToList()) Object.Destroy(go);
            fixedClock = 0;
            Input.held.Clear();
            Input.EndFrame();
            Screen.SetResolution(1280, 720, false);
            Cursor.lockState = CursorLockMode.None;
            Cursor.visible = true;
            AudioListener.volume = 1;
        }

        static List<MonoBehaviour> Running()
        {
            return scene.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(b => b.enabled).ToList();
        }

        internal static void Send(MonoBehaviour b, string message)
        {
            if (!b.isRunning && message != "Awake") return;
            Type type = b.GetType();
            if (!messages.TryGetValue((type, message), out MethodInfo method))
            {
                for (Type t = type; method == null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    method = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, Type.EmptyTypes);
                }
                messages[(type, message)] = method;
            }
            Guard(() => method?.Invoke(b, null));
        }

        /// <summary>As the engine does, an exception in a script is logged and the frame goes on.</summary>
        public static void Guard(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                Exception inner = e is TargetInvocationException ? e.InnerException : e;
                Console.WriteLine(inner.GetType().Name + ": " + inner.Message);
            }
        }
    }

    public class Object
    {
        public string name;
        internal bool destroyed;

        /// <summary>
        /// This stub destroys at once and sends neither OnDisable nor OnDestroy, unlike Unity,
        /// which sends both and puts off the destruction until the end of the frame.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj is GameObject go)
            {
                foreach (Transform child in go.transform.children.ToList()) Destroy(child.gameObject);
                go.transform.SetParent(null);
                foreach (Component c in go.components) c.destroyed = true;
                Engine.scene.Remove(go);
            }
            else if (obj is Component component)
            {
                component.gameObject.components.Remove(component);
            }
            obj.destroyed = true;
        }

        public static GameObject Instantiate(GameObject original, Transform parent)
        {
            // The copy is always made active here, unlike Unity, where a clone keeps the
            // original's activeSelf, so an inactive prefab gives an inactive clone.
            GameObject copy = Copy(original, original.name + "(Clone)", false, parent);
            copy.SetActive(true);
            return copy;
        }

        static GameObject Copy(GameObject original, string name, bool active, Transform parent)
        {
            GameObject copy = new GameObject(name) { activeSelf = active };
            copy.transform.SetParent(parent);
            copy.transform.position = original.transform.position;
            copy.transform.rotation = original.transform.rotation;
            foreach (Component c in original.components.Where(c => c is not Transform))
            {
                Component clone = (Component)Activator.CreateInstance(c.GetType());
                for (Type t = c.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                {
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        // Referenced objects are copied as they are, unlike Unity, which points
                        // references to objects inside the copied hierarchy at their clones.
                        if (!f.IsInitOnly && (f.IsPublic || f.IsDefined(typeof(SerializeField)))) f.SetValue(clone, f.GetValue(c));
                    }
                }
                if (c is Behaviour behaviour) ((Behaviour)clone).isEnabled = behaviour.isEnabled;
                copy.Add(clone);
            }
            foreach (Transform child in original.transform.children) Copy(child.gameObject, child.gameObject.name, child.gameObject.activeSelf, copy.transform);
            return copy;
        }

        public static void DontDestroyOnLoad(Object target)
        {
            ((target as Component)?.gameObject ?? (GameObject)target).kept = true;
        }

        public static bool operator ==(Object a, Object b)
        {
            return ReferenceEquals(a, b) || (a is null ? b.destroyed : b is null && a.destroyed);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;
        public Transform transform { get; }
        public bool activeSelf { get; internal set; } = true;
        public GameObject gameObject => this;
        internal bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            Add(transform);
            Engine.scene.Add(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            return (T)Add(new T());
        }

        internal Component Add(Component c)
        {
            c.gameObject = this;
            components.Add(c);
            if (c is MonoBehaviour b && activeInHierarchy) b.Wake();
            return c;
        }

        public T GetComponent<T>() where T : class
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T GetComponentInChildren<T>() where T : class
        {
            return GetComponent<T>() ?? transform.children.Select(c => c.gameObject.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);
        }

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            activeSelf = value;
            // Deactivating sends no OnDisable here, unlike Unity.
            if (!was && activeInHierarchy) Activate(this);
        }

        static void Activate(GameObject go)
        {
            if (!go.activeSelf) return;
            foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToList()) b.Wake();
            foreach (Transform child in go.transform.children.ToList()) Activate(child.gameObject);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() where T : class
        {
            return gameObject.GetComponent<T>();
        }

        public T GetComponentInChildren<T>() where T : class
        {
            return gameObject.GetComponentInChildren<T>();
        }
    }

    public class Behaviour : Component
    {
        internal bool isEnabled = true;

        public bool enabled
        {
            get => isEnabled;
            set
            {
                bool was = isEnabled;
                isEnabled = value;
                // Setting enabled to false sends no OnDisable here, unlike Unity.
                if (!was && value && this is MonoBehaviour b && b.awoken && gameObject.activeInHierarchy) Engine.Send(b, "OnEnable");
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        internal bool isRunning => isEnabled && !destroyed && gameObject.activeInHierarchy;

        internal void Wake()
        {
            if (!awoken)
            {
                awoken = true;
                Engine.Send(this, "Awake");
            }
            if (isEnabled) Engine.Send(this, "OnEnable");
        }

        public static void print(object message)
        {
            Console.WriteLine(message);
        }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject, new()
        {
            // No Awake or OnEnable is sent to the new asset here, unlike Unity.
            return new T();
        }
    }

    /// <summary>World values only: a child does not follow its parent.</summary>
    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;
        public Vector3 position { get; set; }
        public Quaternion rotation { get; set; }
        public Vector3 forward => TransformDirection(new Vector3(0, 0, 1));

        public Transform parent
        {
            get => parentTransform;
            set => SetParent(value);
        }

        public Vector3 eulerAngles
        {
            get => rotation.eulerAngles;
            set => rotation = Quaternion.Euler(value.x, value.y, value.z);
        }

        public void SetParent(Transform newParent)
        {
            parentTransform?.children.Remove(this);
            parentTransform = newParent;
            newParent?.children.Add(this);
        }

        public Vector3 TransformDirection(Vector3 direction)
        {
            return rotation * direction;
        }
    }

    public struct Vector2
    {
        public float x, y;
        public static Vector2 zero => new Vector2(0, 0);
        public float magnitude => Mathf.Sqrt(x * x + y * y);
        public Vector2 normalized => magnitude > 1e-5f ? new Vector2(x / magnitude, y / magnitude) : zero;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static bool operator ==(Vector2 a, Vector2 b) => a.x == b.x && a.y == b.y;
        public static bool operator !=(Vector2 a, Vector2 b) => !(a == b);
        public override string ToString() => $"({x:F2}, {y:F2})";
    }

    public struct Vector3
    {
        public float x, y, z;
        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 up => new Vector3(0, 1, 0);
        public float magnitude => Mathf.Sqrt(x * x + y * y + z * z);
        public Vector3 normalized => magnitude > 1e-5f ? this / magnitude : zero;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Math.Clamp(t, 0, 1);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 operator *(float d, Vector3 a) => a * d;
        public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);
        public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
    }

    /// <summary>Keeps the Euler angles, in degrees from 0 to 360.</summary>
    public struct Quaternion
    {
        public Vector3 eulerAngles { get; private set; }

        public static Quaternion Euler(float x, float y, float z)
        {
            return new Quaternion { eulerAngles = new Vector3(Wrap(x), Wrap(y), Wrap(z)) };
        }

        static float Wrap(float degrees) => (degrees % 360 + 360) % 360;

        /// <summary>Turns v about z, then x, then y, as the engine applies Euler angles.</summary>
        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            float z = q.eulerAngles.z / Mathf.Rad2Deg, x = q.eulerAngles.x / Mathf.Rad2Deg, y = q.eulerAngles.y / Mathf.Rad2Deg;
            v = new Vector3(v.x * MathF.Cos(z) - v.y * MathF.Sin(z), v.x * MathF.Sin(z) + v.y * MathF.Cos(z), v.z);
            v = new Vector3(v.x, v.y * MathF.Cos(x) - v.z * MathF.Sin(x), v.y * MathF.Sin(x) + v.z * MathF.Cos(x));
            return new Vector3(v.x * MathF.Cos(y) + v.z * MathF.Sin(y), v.y, v.z * MathF.Cos(y) - v.x * MathF.Sin(y));
        }
    }

    public static class Mathf
    {
        public const float Rad2Deg = 57.29578f;

        public static float Atan2(float y, float x) => MathF.Atan2(y, x);
        public static float Sqrt(float f) => MathF.Sqrt(f);

        /// <summary>
        /// A critically damped spring with angular frequency 2 / smoothTime, solved exactly over
        /// one Time.deltaTime: x(t) = (x0 + (v0 + w x0) t) e^(-w t), v(t) = (v0 - w (v0 + w x0) t) e^(-w t).
        /// </summary>
        public static float SmoothDamp(float current, float target, ref float currentVelocity, float smoothTime)
        {
            float omega = 2f / smoothTime, dt = Time.deltaTime;
            float offset = current - target;
            float drift = (currentVelocity + omega * offset) * dt;
            float decay = MathF.Exp(-omega * dt);
            currentVelocity = (currentVelocity - omega * drift) * decay;
            return target + (offset + drift) * decay;
        }

        /// <summary>SmoothDamp toward the target angle the shortest way round.</summary>
        public static float SmoothDampAngle(float current, float target, ref float currentVelocity, float smoothTime)
        {
            float delta = ((target - current) % 360 + 540) % 360 - 180;
            return SmoothDamp(current, current + delta, ref currentVelocity, smoothTime);
        }
    }

    public static class Time
    {
        public static float deltaTime;
        public const float fixedDeltaTime = 0.02f;
    }

    public enum KeyCode
    {
        None, W, A, S, D, UpArrow, DownArrow, LeftArrow, RightArrow, Space, LeftShift, Escape, Mouse0, Mouse1
    }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        static HashSet<KeyCode> heldLastFrame = new HashSet<KeyCode>();

        /// <summary>Stand-in only: presses or releases a key or mouse button.</summary>
        public static void SetKey(KeyCode key, bool isHeld)
        {
            if (isHeld) held.Add(key); else held.Remove(key);
        }

        internal static void EndFrame() => heldLastFrame = new HashSet<KeyCode>(held);

        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => held.Contains(key) && !heldLastFrame.Contains(key);
        public static bool GetKeyUp(KeyCode key) => !held.Contains(key) && heldLastFrame.Contains(key);
        public static bool GetMouseButtonDown(int button) => GetKeyDown(KeyCode.Mouse0 + button);
        public static bool GetMouseButtonUp(int button) => GetKeyUp(KeyCode.Mouse0 + button);

        public static float GetAxisRaw(string axisName)
        {
            (KeyCode plus, KeyCode plusArrow, KeyCode minus, KeyCode minusArrow) = axisName == "Horizontal"
                ? (KeyCode.D, KeyCode.RightArrow, KeyCode.A, KeyCode.LeftArrow)
                : (KeyCode.W, KeyCode.UpArrow, KeyCode.S, KeyCode.DownArrow);
            // Any axis name other than "Horizontal" is read as the vertical keys, unlike Unity,
            // which throws for an axis that is not set up.
            return (GetKey(plus) || GetKey(plusArrow) ? 1 : 0) - (GetKey(minus) || GetKey(minusArrow) ? 1 : 0);
        }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<int, float> floats = new Dictionary<int, float>();
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        readonly Dictionary<int, float> layerWeights = new Dictionary<int, float>();

        /// <summary>
        /// string.GetHashCode can change from one run to the next in .NET, whereas Unity's hash of
        /// a name stays the same across runs.
        /// </summary>
        public static int StringToHash(string name) => name.GetHashCode();

        public void SetFloat(string name, float value) => SetFloat(StringToHash(name), value);
        public void SetFloat(int id, float value) => floats[id] = value;

        /// <summary>Moves the value toward the target, reaching it after dampTime.</summary>
        public void SetFloat(int id, float value, float dampTime, float deltaTime)
        {
            float current = GetFloat(id);
            floats[id] = current + (value - current) * Math.Min(1, deltaTime / dampTime);
        }

        public float GetFloat(string name) => GetFloat(StringToHash(name));
        public float GetFloat(int id) => floats.GetValueOrDefault(id);
        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.GetValueOrDefault(name);
        public void SetLayerWeight(int layerIndex, float weight) => layerWeights[layerIndex] = weight;
        public float GetLayerWeight(int layerIndex) => layerWeights.GetValueOrDefault(layerIndex);
    }

    /// <summary>The ground is the plane y = 0; there is nothing else to collide with.</summary>
    public class CharacterController : Component
    {
        public bool isGrounded { get; private set; }
        public Vector3 velocity { get; private set; }

        public void Move(Vector3 motion)
        {
            Vector3 start = transform.position, end = start + motion;
            isGrounded = end.y <= 0;
            if (isGrounded) end.y = 0;
            transform.position = end;
            velocity = (end - start) / Time.deltaTime;
        }
    }

    public class Camera : Behaviour
    {
        /// <summary>
        /// This picks the first object with any Camera, even an inactive one, unlike Unity, which
        /// returns the enabled camera tagged MainCamera.
        /// </summary>
        public static Camera main => Engine.scene.Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null);
    }

    public class AudioSource : Behaviour
    {
        public float volume = 1;
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    public enum CursorLockMode
    {
        None, Locked
    }

    public static class Cursor
    {
        public static CursorLockMode lockState;
        public static bool visible = true;
    }

    public struct Resolution
    {
        public int width, height;
    }

    /// <summary>The stand-in monitor: three 16:9 modes; it starts at 1280x720 windowed.</summary>
    public static class Screen
    {
        public static int width { get; private set; } = 1280;
        public static int height { get; private set; } = 720;
        public static bool fullScreen { get; private set; }
        public static Resolution[] resolutions => new[] { new Resolution { width = 1280, height = 720 }, new Resolution { width = 1600, height = 900 }, new Resolution { width = 1920, height = 1080 } };

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
            fullScreen = fullscreen;
        }
    }

    public static class Application
    {
        public static event Action quitting;

        /// <summary>
        /// Only the quitting event is raised and the process keeps running, unlike Unity, which
        /// ends the player.
        /// </summary>
        public static void Quit() => quitting?.Invoke();
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public class SerializeField : Attribute
    {
    }

    public class DisallowMultipleComponent : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        /// <summary>
        /// The required type is ignored, unlike Unity, which adds the required component along with
        /// the one that asks for it.
        /// </summary>
        public RequireComponent(Type requiredComponent)
        {
        }
    }

    public class CreateAssetMenu : Attribute
    {
        public string fileName { get; set; }
        public string menuName { get; set; }
    }
}

namespace UnityEngine.UI
{
    public class Toggle : MonoBehaviour
    {
        /// <summary>
        /// isOn is a plain field, so setting it raises no change event, unlike Unity's Toggle.
        /// </summary>
        public bool isOn;
        public bool interactable = true;
    }

    public class Slider : MonoBehaviour
    {
        /// <summary>
        /// value is neither clamped to a range nor reported to listeners, unlike Unity's Slider.
        /// </summary>
        public float value;
    }
}
