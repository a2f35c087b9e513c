// Stand-in for Unity's object model (UnityEngine.Object, GameObject, Component, Behaviour, MonoBehaviour,
// Transform, RectTransform): only the members the game's scripts call. Unity itself is not rebuilt.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        [NonSerialized] internal bool mbDestroyed;
        [NonSerialized] string mName;

        public virtual string name { get { return mName; } set { mName = value; } }

        // A destroyed object equals null, as in Unity.
        static bool Alive(Object o) { return !(o is null) && !o.mbDestroyed; }
        public static bool operator ==(Object a, Object b) { return (!Alive(a) && !Alive(b)) || ReferenceEquals(a, b); }
        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public static T Instantiate<T>(T original) where T : Object
        {
            GameObject goSource = (GameObject)(object)original;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject goCopy = Clone(goSource, null, map);
            goCopy.name = goSource.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in map)
                if (pair.Key is Component && !(pair.Key is Transform))
                    CopyFields(pair.Key, pair.Value, map);
            goCopy.mbActive = goSource.mbActive;
            if (goCopy.mbActive) Engine.Enable(goCopy);
            return (T)(object)goCopy;
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            T copy = Instantiate(original);
            GameObject go = (GameObject)(object)copy;
            go.transform.position = position;
            go.transform.rotation = rotation;
            return copy;
        }

        static GameObject Clone(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(source.name, source.transform.GetType()) { tag = source.tag };
            go.mbActive = parent != null && source.mbActive;
            go.transform.parent = parent;
            go.transform.localPosition = source.transform.localPosition;
            go.transform.localScale = source.transform.localScale;
            go.transform.rotation = source.transform.rotation;
            map[source] = go;
            map[source.transform] = go.transform;
            foreach (Component c in source.mComponents)
                if (!(c is Transform))
                    map[c] = go.AddComponent(c.GetType());
            foreach (Transform child in source.transform.mChildren)
                Clone(child.gameObject, go.transform, map);
            return go;
        }

        // Public fields of the game's scripts, and all state of the engine's own components, are copied;
        // references into the copied hierarchy point at the copies.
        static void CopyFields(Object source, Object copy, Dictionary<Object, Object> map)
        {
            for (Type t = source.GetType(); t != typeof(Object); t = t.BaseType)
                foreach (var field in t.GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public
                    | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly))
                {
                    if (field.IsNotSerialized || !(field.IsPublic || t.Namespace == "UnityEngine" || t.Namespace == "UnityEngine.UI"))
                        continue;
                    object value = field.GetValue(source);
                    if (value is Array array && typeof(Object).IsAssignableFrom(array.GetType().GetElementType()))
                    {
                        Array copied = (Array)array.Clone();
                        for (int i = 0; i < copied.Length; i++) copied.SetValue(Remap(copied.GetValue(i), map), i);
                        field.SetValue(copy, copied);
                    }
                    else if (value == null || value is string || value.GetType().IsValueType || value is Object)
                        field.SetValue(copy, Remap(value, map));
                }
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            Object mapped;
            return value is Object o && map.TryGetValue(o, out mapped) ? mapped : value;
        }

        public static void Destroy(Object obj, float t = 0f)
        {
            Engine.mDestroys.Add(new KeyValuePair<GameObject, float>((GameObject)obj, Time.time + t));
        }

        public static void DontDestroyOnLoad(Object target)
        {
            ((GameObject)target).mbKeep = true;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return Engine.All<T>().FirstOrDefault();
        }
    }

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        [NonSerialized] internal bool mbActive = true, mbKeep;
        [NonSerialized] internal List<Component> mComponents = new List<Component>();
        [NonSerialized] Transform mTransform;

        public GameObject(string name = "GameObject", params Type[] components)
        {
            this.name = name;
            mTransform = (Transform)Activator.CreateInstance(components.FirstOrDefault(t => typeof(Transform).IsAssignableFrom(t)) ?? typeof(Transform));
            mTransform.mGameObject = this;
            mComponents.Add(mTransform);
            Engine.mObjects.Add(this);
        }

        public Transform transform { get { return mTransform; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return mbActive; } }
        public bool activeInHierarchy { get { return !mbDestroyed && mbActive && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        public void SetActive(bool value)
        {
            bool bWas = activeInHierarchy;
            mbActive = value;
            if (!bWas && activeInHierarchy) Engine.Enable(this);
            if (bWas && !activeInHierarchy) Engine.Disable(this);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        internal Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type);
            c.mGameObject = this;
            mComponents.Add(c);
            if (activeInHierarchy) Engine.Wake(c);
            return c;
        }

        public T GetComponent<T>()
        {
            return mComponents.OfType<T>().FirstOrDefault();
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            List<T> found = new List<T>(mComponents.OfType<T>());
            foreach (Transform child in transform.mChildren)
                if (includeInactive || child.gameObject.activeInHierarchy)
                    found.AddRange(child.gameObject.GetComponentsInChildren<T>(includeInactive));
            return found.ToArray();
        }

        public static GameObject Find(string name)
        {
            return Engine.mObjects.FirstOrDefault(go => go.name == name && go.activeInHierarchy);
        }
    }

    public class Component : Object
    {
        [NonSerialized] internal GameObject mGameObject;

        public GameObject gameObject { get { return mGameObject; } }
        public Transform transform { get { return mGameObject.transform; } }
        public string tag { get { return mGameObject.tag; } }
        public override string name { get { return mGameObject.name; } set { mGameObject.name = value; } }

        public T GetComponent<T>() { return mGameObject.GetComponent<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return mGameObject.GetComponentsInChildren<T>(includeInactive); }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool mbAwake, mbStarted;
        [NonSerialized] internal List<Timer> mTimers = new List<Timer>();

        internal class Timer
        {
            public string mMethod;
            public IEnumerator mRoutine;
            public float mfDue, mfRate = -1;
            public bool mbRealtime;
        }

        public void Invoke(string methodName, float time) { InvokeRepeating(methodName, time, -1); }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            mTimers.Add(new Timer { mMethod = methodName, mfDue = Time.time + time, mfRate = repeatRate });
        }

        public void CancelInvoke(string methodName) { mTimers.RemoveAll(t => t.mMethod == methodName); }

        public void StartCoroutine(IEnumerator routine)
        {
            Timer timer = new Timer { mRoutine = routine };
            if (Step(timer)) mTimers.Add(timer);
        }

        public static void print(object message) { Debug.Log(message); }

        bool Step(Timer timer)
        {
            try
            {
                if (!timer.mRoutine.MoveNext()) return false;
            }
            catch (Exception e)
            {
                Debug.Log(e);
                return false;
            }
            object wait = timer.mRoutine.Current;
            timer.mbRealtime = !(wait is WaitForSeconds);
            timer.mfDue = wait is WaitForSeconds ? Time.time + ((WaitForSeconds)wait).mfSeconds
                : Time.unscaledTime + (wait is WaitForSecondsRealtime ? ((WaitForSecondsRealtime)wait).mfSeconds : 0.001f);
            return true;
        }

        internal void RunTimers()
        {
            foreach (Timer timer in mTimers.ToArray())
            {
                if (mbDestroyed || !mTimers.Contains(timer) || (timer.mbRealtime ? Time.unscaledTime : Time.time) < timer.mfDue - 0.0001f)
                    continue;
                if (timer.mRoutine != null)
                {
                    if (!Step(timer)) mTimers.Remove(timer);
                    continue;
                }
                if (timer.mfRate < 0) mTimers.Remove(timer);
                else timer.mfDue += timer.mfRate;
                Engine.Call(this, timer.mMethod);
            }
        }
    }

    public class WaitForSeconds
    {
        internal float mfSeconds;
        public WaitForSeconds(float seconds) { mfSeconds = seconds; }
    }

    public class WaitForSecondsRealtime
    {
        internal float mfSeconds;
        public WaitForSecondsRealtime(float time) { mfSeconds = time; }
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Quaternion rotation = Quaternion.identity;
        [NonSerialized] Transform mParent;
        [NonSerialized] internal List<Transform> mChildren = new List<Transform>();

        // Parents move their children; their rotation and scale are not applied to them.
        public Vector3 position
        {
            get { return mParent == null ? localPosition : mParent.position + localPosition; }
            set { localPosition = mParent == null ? value : value - mParent.position; }
        }

        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }

        public Transform parent
        {
            get { return mParent; }
            set
            {
                Vector3 vPosition = position;
                if (mParent != null) mParent.mChildren.Remove(this);
                mParent = value;
                if (value != null) value.mChildren.Add(this);
                position = vPosition;
            }
        }

        public int childCount { get { return mChildren.Count; } }
        public Transform GetChild(int index) { return mChildren[index]; }

        internal Vector3 lossyScale
        {
            get { Vector3 s = mParent == null ? Vector3.one : mParent.lossyScale; return new Vector3(s.x * localScale.x, s.y * localScale.y, s.z * localScale.z); }
        }

        public void DetachChildren()
        {
            foreach (Transform child in mChildren.ToArray()) child.parent = null;
        }

        public void Translate(float x, float y, float z) { localPosition += new Vector3(x, y, z); }

        // Turns about the y axis only, the one axis the game turns about.
        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            float r = -angle * Mathf.Deg2Rad;
            Vector3 d = position - point;
            position = point + new Vector3(d.x * Mathf.Cos(r) - d.z * Mathf.Sin(r), d.y, d.x * Mathf.Sin(r) + d.z * Mathf.Cos(r));
            eulerAngles += new Vector3(0, angle, 0);
        }
    }

    public class RectTransform : Transform
    {
    }
}
