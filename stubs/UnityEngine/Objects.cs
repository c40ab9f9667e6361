// Stand-in for the Unity engine's objects and components: only the members that the game's
// scripts and the example's host part call. Components are plain data: nothing is rendered,
// simulated or played. Positions are world positions; a parent does not move its children.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string ownName;

        public virtual string name { get { return ownName; } set { ownName = value; } }

        /// <summary>First component of type T on an active object of the loaded scene.</summary>
        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (GameObject go in Engine.objects)
            {
                T found = go.activeInHierarchy ? go.GetComponent<T>() : null;
                if (found != null) return found;
            }
            return null;
        }

        // As in the engine, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b)
        {
            bool aGone = ReferenceEquals(a, null) || a.destroyed, bGone = ReferenceEquals(b, null) || b.destroyed;
            return aGone || bGone ? aGone && bGone : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }
        /// <summary>
        /// Unlike Unity, Equals is plain reference equality, so a destroyed object does not Equals
        /// null even though == treats it as null.
        /// </summary>
        public override bool Equals(object other) { return ReferenceEquals(this, other); }
        public override int GetHashCode() { return base.GetHashCode(); }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();
        bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            active = value;
            // Only becoming active sends OnEnable. Going inactive sends no OnDisable here, unlike
            // Unity.
            if (!was && activeInHierarchy) Engine.Enabled(this);
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
                if (c is T found) return found;
            return default(T);
        }

        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                T found = t.gameObject.GetComponent<T>();
                if (found != null) return found;
            }
            return default(T);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            // Unlike Unity, adding a component calls no Awake or OnEnable; a new MonoBehaviour
            // first runs in Start on the next Frame.
            T c = new T();
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        /// <summary>Calls the named method, private ones too, on every MonoBehaviour of this object.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            bool received = false;
            foreach (Component c in components.ToArray())
                if (c is MonoBehaviour b) received |= Engine.Send(b, methodName, value == null ? new object[0] : new[] { value });
            if (!received) Debug.Log("SendMessage " + methodName + " has no receiver on " + name);
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            // A tag that is not defined gives null in this stub, unlike Unity, which throws.
            return Engine.objects.Find(go => go.tag == tag && go.activeInHierarchy);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        readonly List<Transform> children = new List<Transform>();

        /// <summary>
        /// localRotation is the same field as rotation, so a parent's rotation is never combined
        /// in, unlike Unity.
        /// </summary>
        public Quaternion localRotation { get { return rotation; } set { rotation = value; } }
        public Transform parent { get; private set; }

        public void SetParent(Transform newParent)
        {
            if (parent != null) parent.children.Remove(this);
            parent = newParent;
            if (newParent != null) newParent.children.Add(this);
        }

        public Transform GetChild(int index) { return children[index]; }
        public Vector3 TransformDirection(Vector3 direction) { return rotation * direction; }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        /// <summary>Calls the named method after that much scaled time.</summary>
        public void Invoke(string methodName, float time)
        {
            Engine.Schedule(time, () => Engine.Send(this, methodName));
        }

        /// <summary>Runs to the first yield now; a WaitForSeconds resumes it after that much scaled time, anything else next frame.</summary>
        public void StartCoroutine(IEnumerator routine)
        {
            if (!routine.MoveNext()) return;
            WaitForSeconds wait = routine.Current as WaitForSeconds;
            // Unlike Unity, a resumed coroutine keeps running after its object is deactivated;
            // only a scene load drops it.
            Engine.Schedule(wait == null ? 0 : wait.seconds, () => StartCoroutine(routine));
        }

        public static void print(object message) { Debug.Log(message); }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        /// <summary>
        /// These are settable fields here, whereas in Unity they are read-only and follow the
        /// screen.
        /// </summary>
        public int pixelWidth, pixelHeight;
    }

    public class Collider : Component { public bool enabled = true; }
    public class BoxCollider : Collider { }
    public class Rigidbody : Component { public float mass = 1f; }
    public class Animator : Behaviour { }
    public class Renderer : Component { public Material material; }
    public class Material : Object { }
    public class Texture : Object { }
    public class MissingComponentException : Exception { }

    public class Collision
    {
        public readonly GameObject gameObject;
        public Collision(GameObject other) { gameObject = other; }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour { public string text = ""; }
    public class Button : Behaviour { public bool interactable = true; }
}
