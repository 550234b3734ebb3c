/*
 * Stand-in for the game engine's core (UnityEngine): objects, GameObjects and components, the
 * script lifecycle, the frame loop the host drives, Time, Input, Camera, Debug and the plain data
 * types the scripts touch. Own code, written from the scripts that call it; no engine is here.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        static int counter;
        public virtual string name { get; set; }
        internal int id = ++counter;
        internal bool destroyed;

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        public override string ToString() => name + " (" + GetType().FullName + ")";

        internal Object Copy()
        {
            Object o = (Object)MemberwiseClone();
            o.id = ++counter;
            return o;
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
            => Engine.Clone(original, parent, false, default, default);

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
            => Engine.Clone(original, null, true, position, rotation);

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
            => Engine.Clone(original, parent, true, position, rotation);

        public static void Destroy(Object obj)
        {
            // Only GameObjects are queued, so destroying a component does nothing here; Unity
            // removes the component.
            if (obj is GameObject go)
                Engine.destroyQueue.Add(go);
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        internal bool active = true;
        internal List<Component> components = new List<Component>();

        public GameObject(string name, params Type[] types)
        {
            this.name = name;
            Engine.objects.Add(this);
            AddComponent(types.FirstOrDefault(t => typeof(Transform).IsAssignableFrom(t)) ?? typeof(Transform));
            foreach (Type t in types.Where(t => !typeof(Transform).IsAssignableFrom(t)))
                AddComponent(t);
        }

        public Transform transform => (Transform)components[0];
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parentT == null || transform.parentT.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (active == value)
                return;
            bool was = activeInHierarchy;
            active = value;
            if (was != activeInHierarchy)
                Engine.Propagate(this);
        }

        public T AddComponent<T>() where T : Component
        {
            T c = (T)Activator.CreateInstance(typeof(T));
            c.gameObject = this;
            components.Add(c);
            Engine.Register(c);
            Engine.Refresh(c);
            return c;
        }

        Component AddComponent(Type type) => (Component)typeof(GameObject).GetMethod("AddComponent", Type.EmptyTypes).MakeGenericMethod(type).Invoke(this, null);

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();

        public T[] GetComponentsInChildren<T>()
        {
            List<T> found = new List<T>();
            if (activeInHierarchy)
                Collect(found);
            return found.ToArray();
        }

        void Collect<T>(List<T> found)
        {
            found.AddRange(components.OfType<T>());
            foreach (Transform child in transform.children)
                if (child.gameObject.active)
                    child.gameObject.Collect(found);
        }

        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parentT)
            {
                T c = t.gameObject.GetComponent<T>();
                if (c != null)
                    return c;
            }
            return default;
        }

        /// <summary>
        /// A name with '/' is not treated as a path here, while Unity's Find walks the hierarchy
        /// for one.
        /// </summary>
        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
        public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();
        public T GetComponentInParent<T>() => gameObject.GetComponentInParent<T>();
        internal virtual void OnCopied() { }
    }

    public class Behaviour : Component
    {
        bool on = true;

        public bool enabled
        {
            get => on;
            set
            {
                on = value;
                Engine.Refresh(this);
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started, live;
        internal MethodInfo[] messages;
    }

    public class Transform : Component, IEnumerable
    {
        internal Transform parentT;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Vector3 localEulerAngles;
        public Quaternion localRotation;
        /// <summary>
        /// World rotation is just the local rotation here, ignoring parents, where Unity composes
        /// it with the parent's; localEulerAngles and localRotation are separate fields that never
        /// sync, while in Unity both describe one rotation.
        /// </summary>
        public Quaternion rotation { get => localRotation; set => localRotation = value; }

        public void SetParent(Transform parent)
        {
            parentT?.children.Remove(this);
            parentT = parent;
            parent?.children.Add(this);
        }

        public Vector3 lossyScale => parentT == null ? localScale : Mul(parentT.lossyScale, localScale);

        public Vector3 position
        {
            // Position ignores the parent's rotation and applies only its scale and offset;
            // Unity's includes the parent's rotation.
            get => parentT == null ? localPosition : parentT.position + Mul(parentT.lossyScale, localPosition);
            set
            {
                if (parentT == null)
                {
                    localPosition = value;
                    return;
                }
                Vector3 s = parentT.lossyScale, d = value - parentT.position;
                localPosition = new Vector3(s.x == 0 ? 0 : d.x / s.x, s.y == 0 ? 0 : d.y / s.y, s.z == 0 ? 0 : d.z / s.z);
            }
        }

        static Vector3 Mul(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);

        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public int GetSiblingIndex() => parentT == null ? 0 : parentT.children.IndexOf(this);
        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition;
    }

    /// <summary>
    /// The host's side of the engine: the scene's objects, the lifecycle and one frame at a time.
    /// </summary>
    public static class Engine
    {
        public static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<BoxCollider2D> colliders = new List<BoxCollider2D>();
        internal static readonly List<Rigidbody2D> bodies = new List<Rigidbody2D>();
        internal static readonly List<Animator> animators = new List<Animator>();
        internal static readonly List<Camera> cameras = new List<Camera>();
        internal static readonly List<GameObject> destroyQueue = new List<GameObject>();
        internal static int sceneIndex, pendingScene = -1, pendingAsyncScene;
        internal static AsyncOperation pendingAsync;
        static bool building;
        static int frames;
        static readonly string[] messageNames = { "Awake", "OnEnable", "Start", "FixedUpdate", "Update", "LateUpdate", "OnDisable", "OnTriggerEnter2D" };
        internal const int AwakeMessage = 0, OnEnableMessage = 1, StartMessage = 2, FixedUpdateMessage = 3, UpdateMessage = 4, LateUpdateMessage = 5, OnDisableMessage = 6, TriggerMessage = 7;
        static readonly Dictionary<Type, MethodInfo[]> messageCache = new Dictionary<Type, MethodInfo[]>();

        /// <summary>Removes every object of the current scene and builds scene index from the host's table.</summary>
        public static void Load(int index)
        {
            // Unloading sets the destroyed flags directly, so no OnDisable runs, unlike Unity's
            // scene unload.
            foreach (GameObject go in objects)
            {
                go.destroyed = true;
                go.components.ForEach(c => c.destroyed = true);
            }
            Prune();
            DG.Tweening.DOTween.tweens.Clear();
            Physics2D.touching.Clear();
            pendingScene = -1;
            pendingAsync = null;
            sceneIndex = index;
            building = true;
            SceneManager.scenes[index]();
            building = false;
            foreach (GameObject go in objects.ToArray())
                if (go.activeInHierarchy && !go.destroyed)
                    go.components.ToList().ForEach(Refresh);
        }

        /// <summary>One frame of 0.02 s: Start, FixedUpdate and physics, Update, animators, tweens, LateUpdate, destroys, scene loads.</summary>
        public static void Frame()
        {
            frames++;
            // Every frame lasts exactly fixedDeltaTime times timeScale and runs one FixedUpdate;
            // in Unity deltaTime follows real frame time, and FixedUpdate may run zero or several
            // times a frame.
            Time.deltaTime = Time.fixedDeltaTime * Time.timeScale;
            Time.unscaledDeltaTime = Time.fixedDeltaTime;
            Time.unscaledTime = Time.realtimeSinceStartup = frames * Time.fixedDeltaTime;
            Time.time += Time.deltaTime;
            foreach (MonoBehaviour b in behaviours.ToArray())
            {
                if (b.live && !b.started)
                {
                    b.started = true;
                    Invoke(b, StartMessage);
                }
            }
            if (Time.timeScale > 0)
            {
                Call(FixedUpdateMessage);
                Physics2D.Step();
            }
            Call(UpdateMessage);
            foreach (Animator a in animators.ToArray())
                if (a.enabled && !a.destroyed && a.gameObject.activeInHierarchy)
                    a.Step();
            DG.Tweening.DOTween.Step(Time.deltaTime);
            Call(LateUpdateMessage);
            foreach (GameObject go in destroyQueue.ToArray())
                Kill(go);
            if (destroyQueue.Count > 0)
                Prune();
            if (pendingAsync?.progress >= 1)
            {
                pendingAsync = null;
                pendingScene = pendingAsyncScene;
            }
            else if (pendingAsync != null)
                pendingAsync.progress += 0.5f;
            if (pendingScene >= 0)
                Load(pendingScene);
        }

        /// <summary>Drops destroyed objects from the registries.</summary>
        static void Prune()
        {
            destroyQueue.Clear();
            objects.RemoveAll(o => o.destroyed);
            behaviours.RemoveAll(o => o.destroyed);
            colliders.RemoveAll(o => o.destroyed);
            bodies.RemoveAll(o => o.destroyed);
            animators.RemoveAll(o => o.destroyed);
            cameras.RemoveAll(o => o.destroyed);
        }

        static void Call(int message)
        {
            foreach (MonoBehaviour b in behaviours.ToArray())
                if (b.live && b.started && b.messages[message] != null)
                    Invoke(b, message);
        }

        /// <summary>
        /// With DoNotWrapExceptions, a script's exception leaves Frame and stops the remaining
        /// scripts; Unity logs it and goes on with the others.
        /// </summary>
        internal static void Invoke(MonoBehaviour b, int message, params object[] args)
            => b.messages[message]?.Invoke(b, BindingFlags.DoNotWrapExceptions, null, args, null);

        internal static void Register(Component c)
        {
            if (c is MonoBehaviour m)
            {
                Type t = m.GetType();
                if (!messageCache.TryGetValue(t, out m.messages))
                    messageCache[t] = m.messages = messageNames.Select(n => t.GetMethod(n, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)).ToArray();
                behaviours.Add(m);
            }
            else if (c is BoxCollider2D box)
                colliders.Add(box);
            else if (c is Rigidbody2D body)
                bodies.Add(body);
            else if (c is Animator animator)
                animators.Add(animator);
            else if (c is Camera camera)
                cameras.Add(camera);
        }

        /// <summary>Brings a script in line with its object's state: Awake once active, then OnEnable or OnDisable.</summary>
        internal static void Refresh(Component c)
        {
            if (building || c.destroyed || !(c is MonoBehaviour m))
                return;
            bool active = m.gameObject.activeInHierarchy;
            if (active && !m.awoken)
            {
                m.awoken = true;
                Invoke(m, AwakeMessage);
            }
            bool live = m.gameObject.activeInHierarchy && m.enabled && !m.destroyed;
            if (live != m.live)
            {
                m.live = live;
                Invoke(m, live ? OnEnableMessage : OnDisableMessage);
            }
        }

        internal static void Propagate(GameObject go)
        {
            go.components.ToList().ForEach(Refresh);
            foreach (Transform child in go.transform.children.ToArray())
                if (child.gameObject.active)
                    Propagate(child.gameObject);
        }

        /// <summary>
        /// Destroying here sends OnDisable only; Unity also calls OnDestroy, which this stub never
        /// calls.
        /// </summary>
        static void Kill(GameObject go)
        {
            if (go.destroyed)
                return;
            foreach (Transform child in go.transform.children.ToArray())
                Kill(child.gameObject);
            foreach (MonoBehaviour m in go.components.OfType<MonoBehaviour>().Where(m => m.live))
            {
                m.live = false;
                Invoke(m, OnDisableMessage);
            }
            go.destroyed = true;
            go.components.ForEach(c => c.destroyed = true);
            go.transform.SetParent(null);
        }

        internal static T Clone<T>(T original, Transform parent, bool place, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = CopyTree(source, parent, map);
            if (place)
            {
                copy.transform.position = position;
                copy.transform.rotation = rotation;
            }
            foreach (Component c in map.Values.OfType<Component>())
            {
                if (c is MonoBehaviour)
                    Repoint(c, map);
                c.OnCopied();
            }
            if (!building && copy.activeInHierarchy)
                Propagate(copy);
            return (T)map[original];
        }

        static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject go = (GameObject)source.Copy();
            map[source] = go;
            go.components = new List<Component>();
            objects.Add(go);
            foreach (Component c in source.components)
            {
                // MemberwiseClone copies every field, private and unserialized ones too, while
                // Unity's Instantiate copies only serialized fields.
                Component n = (Component)c.Copy();
                n.gameObject = go;
                if (n is MonoBehaviour m)
                    m.awoken = m.started = m.live = false;
                go.components.Add(n);
                map[c] = n;
                Register(n);
            }
            go.transform.children = new List<Transform>();
            go.transform.parentT = null;
            go.transform.SetParent(parent);
            foreach (Transform child in source.transform.children)
                CopyTree(child.gameObject, go.transform, map);
            return go;
        }

        /// <summary>Points a copied script's references into the copied hierarchy at the copies.</summary>
        static void Repoint(Component c, Dictionary<Object, Object> map)
        {
            // Only fields holding an Object or an Object array are remapped; Unity also remaps
            // serialized lists and nested serializable classes.
            for (Type t = c.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object value = f.GetValue(c);
                    if (value is Object o && map.TryGetValue(o, out Object copy))
                        f.SetValue(c, copy);
                    else if (value is Object[] array && array.Any(e => e is object && map.ContainsKey(e)))
                    {
                        Array fresh = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                        for (int i = 0; i < array.Length; i++)
                            fresh.SetValue(array[i] is object && map.TryGetValue(array[i], out Object e) ? e : array[i], i);
                        f.SetValue(c, fresh);
                    }
                }
            }
        }
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime, unscaledDeltaTime, time, unscaledTime, realtimeSinceStartup;
        /// <summary>
        /// Read-only here; Unity lets scripts set fixedDeltaTime.
        /// </summary>
        public static readonly float fixedDeltaTime = 0.02f;
    }

    public enum KeyCode
    {
        None, Tab
    }

    /// <summary>Input as the host sets it: the left mouse button, its screen pixel, the held keys.</summary>
    public static class Input
    {
        public static Vector3 mousePosition;
        public static bool mouseHeld;
        public static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        /// <summary>
        /// Only the left button can read as held; other buttons are always false here.
        /// </summary>
        public static bool GetMouseButton(int button) => button == 0 && mouseHeld;
        public static bool GetKey(KeyCode key) => keys.Contains(key);
    }

    /// <summary>An orthographic camera of size 5 on a 1280 by 720 screen: 72 pixels a unit.</summary>
    public class Camera : Behaviour
    {
        public Color backgroundColor;

        public static Camera main => Engine.cameras.FirstOrDefault(c => !c.destroyed && c.enabled && c.tag == "MainCamera" && c.gameObject.activeInHierarchy);

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            Vector3 at = transform.position;
            // Screen size and orthographic size are fixed here; Unity's conversion uses the
            // camera's own projection and the real screen.
            return new Vector3(at.x + (p.x - 640) / 72f, at.y + (p.y - 360) / 72f, at.z + p.z);
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration) { }
    }

    public class ScriptableObject : Object { }

    public class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }

    public struct AnimatorStateInfo
    {
        public float length;
    }

    /// <summary>States the host adds, each with a length and its behaviours; a trigger enters one.</summary>
    public class Animator : Behaviour
    {
        class State
        {
            public string name;
            public float length;
            public StateMachineBehaviour[] behaviours;
        }

        List<State> states = new List<State>();
        Dictionary<string, bool> bools = new Dictionary<string, bool>();
        State current;
        float elapsed;

        public void AddState(string name, float length, params StateMachineBehaviour[] behaviours)
            => states.Add(new State { name = name, length = length, behaviours = behaviours });

        public void SetBool(string name, bool value) => bools[name] = value;

        /// <summary>
        /// The trigger jumps straight to the state of that name, and SetBool changes nothing; in
        /// Unity, parameters drive the controller's transitions.
        /// </summary>
        public void SetTrigger(string name)
        {
            State s = states.Find(x => x.name == name);
            if (s == null || s == current)
                return;
            Exit();
            current = s;
            elapsed = 0;
            foreach (StateMachineBehaviour b in s.behaviours)
                b.OnStateEnter(this, new AnimatorStateInfo { length = s.length }, 0);
        }

        internal void Step()
        {
            State s = current;
            if (s == null)
                return;
            elapsed += Time.deltaTime;
            foreach (StateMachineBehaviour b in s.behaviours)
                b.OnStateUpdate(this, new AnimatorStateInfo { length = s.length }, 0);
            // After its length, a state exits to no state, rather than following a transition as
            // in Unity.
            if (current == s && elapsed >= s.length)
                Exit();
        }

        void Exit()
        {
            State s = current;
            current = null;
            foreach (StateMachineBehaviour b in s?.behaviours ?? new StateMachineBehaviour[0])
                b.OnStateExit(this, new AnimatorStateInfo { length = s.length }, 0);
        }

        internal override void OnCopied()
        {
            states = states.Select(s => new State { name = s.name, length = s.length, behaviours = s.behaviours.Select(b => (StateMachineBehaviour)b.Copy()).ToArray() }).ToList();
            bools = new Dictionary<string, bool>(bools);
            current = null;
        }
    }

    public class AsyncOperation
    {
        public float progress { get; internal set; }
    }

    public class PlayerPrefsException : Exception { }

    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max) { }
    }

    public class ExecuteInEditMode : Attribute { }

    // Media, held as plain data.
    public class Texture : Object { }

    public class Sprite : Object
    {
        public Texture texture;
    }

    public class Material : Object
    {
        public Texture mainTexture;
    }

    public class Renderer : Behaviour
    {
        public Material sharedMaterial;
        /// <summary>
        /// material returns the shared one here, while Unity's getter gives the renderer its own
        /// copy.
        /// </summary>
        public Material material { get => sharedMaterial; set => sharedMaterial = value; }
    }

    public class MeshRenderer : Renderer { }

    public class TextMesh : Component
    {
        public string text;
    }

    public class ParticleSystem : Component { }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        /// <summary>
        /// Only logs the clip's name; no sound plays.
        /// </summary>
        public void Play() => Debug.Log("play " + clip?.name);
    }

    public static class RenderSettings
    {
        public static Color ambientSkyColor;
    }

    public static class ScreenCapture
    {
        /// <summary>Writes a blank (transparent) 1 by 1 PNG under the file name: there is no renderer to capture.</summary>
        public static void CaptureScreenshot(string filename)
            => System.IO.File.WriteAllBytes(filename, Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAAC0lEQVR4nGNgAAIAAAUAAXpeqz8AAAAASUVORK5CYII="));
    }
}

namespace UnityEngine.Serialization
{
    public class FormerlySerializedAsAttribute : Attribute
    {
        public FormerlySerializedAsAttribute(string oldName) { }
    }
}
