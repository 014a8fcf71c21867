// Stand-in for the Unity engine's objects: Object, GameObject, Component, Behaviour, MonoBehaviour,
// Transform and coroutines, with only the members the game calls.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
#pragma warning disable 660, 661
    public class Object
    {
        public virtual string name { get; set; }

        internal virtual bool Gone => false;

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object)a == null || a.Gone;
            bool bNull = (object)b == null || b.Gone;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            GameObject clone = source.Clone(null);
            clone.name = source.name + "(Clone)";
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            if (clone.activeInHierarchy)
            {
                Host.Say("shown: " + clone.name);
                Host.Wake(clone);
            }
            return original is GameObject ? (T)(Object)clone : (T)(Object)clone.GetComponent(original.GetType());
        }

        /// <summary>
        /// With no delay, the object and its children are removed at once, whereas Unity defers
        /// destruction until after the current Update loop. Only a GameObject is accepted here,
        /// while Unity's Destroy also takes a component.
        /// </summary>
        public static void Destroy(GameObject obj, float t = 0f)
        {
            if (t > 0f)
            {
                Host.Later(t, () => Destroy(obj));
                return;
            }
            if (obj == null)
            {
                return;
            }
            if (obj.activeInHierarchy)
            {
                Host.Say("hidden: " + obj.name);
            }
            obj.transform.SetParent(null);
            obj.Remove();
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return Host.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).FirstOrDefault();
        }
    }
#pragma warning restore 660, 661

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        bool destroyed;
        public string tag = "Untagged";
        public int layer;

        public GameObject(string name)
        {
            this.name = name;
            activeSelf = true;
            transform = AddComponent<Transform>();
            Host.objects.Add(this);
        }

        internal override bool Gone => destroyed;
        public GameObject gameObject => this;
        public Transform transform { get; private set; }
        public bool activeSelf { get; private set; }
        public bool activeInHierarchy => !destroyed && activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (value == activeSelf)
            {
                return;
            }
            activeSelf = value;
            Host.Say((value ? "shown: " : "hidden: ") + name);
            if (activeInHierarchy)
            {
                Host.Wake(this);
            }
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            if (transform != null && activeInHierarchy)
            {
                Host.Wake(this);
            }
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        internal Component GetComponent(System.Type type) => components.FirstOrDefault(type.IsInstanceOfType);

        public void SendMessage(string methodName)
        {
            if (!components.Aggregate(false, (found, c) => Host.Call(c, methodName) | found))
            {
                Host.Say("SendMessage " + methodName + " has no receiver!");
            }
        }

        internal GameObject Clone(Transform parent)
        {
            GameObject clone = new GameObject(name) { tag = tag, layer = layer, activeSelf = activeSelf };
            clone.components.AddRange(components.Skip(1).Select(c => c.CloneTo(clone)));
            clone.transform.localPosition = transform.localPosition;
            clone.transform.localRotation = transform.localRotation;
            clone.transform.SetParent(parent);
            foreach (Transform child in transform.children.ToList())
            {
                child.gameObject.Clone(clone.transform);
            }
            return clone;
        }

        internal void Remove()
        {
            destroyed = true;
            Host.objects.Remove(this);
            foreach (Transform child in transform.children.ToList())
            {
                child.gameObject.Remove();
            }
        }
    }

    public class Component : Object
    {
        internal bool awoken;
        internal bool started;

        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        internal override bool Gone => gameObject == null;

        public override string name
        {
            get => gameObject.name;
            set => gameObject.name = value;
        }

        public bool CompareTag(string tag) => gameObject.tag == tag;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        /// <summary>
        /// MemberwiseClone copies fields shallowly, so a field that referred to an object inside
        /// the original hierarchy still refers to it in the copy, whereas Unity's Instantiate
        /// points such references at the matching cloned objects.
        /// </summary>
        internal Component CloneTo(GameObject owner)
        {
            Component clone = (Component)MemberwiseClone();
            clone.gameObject = owner;
            clone.awoken = clone.started = false;
            return clone;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        public void Invoke(string methodName, float time) => Host.Later(time, () => Host.Call(this, methodName), this, methodName);

        public void CancelInvoke(string methodName) => Host.Cancel(this, methodName);

        public bool IsInvoking(string methodName) => Host.Pending(this, methodName);

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine(this, routine);
            if (coroutine.Step())
            {
                Host.coroutines.Add(coroutine);
            }
            return coroutine;
        }

        public void StopCoroutine(Coroutine routine) => Host.coroutines.Remove(routine);

        public static void print(object message) => Host.Say(message?.ToString());
    }

    public sealed class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;

        public Transform parent
        {
            get => parentTransform;
            set => SetParent(value);
        }

        public Vector3 position
        {
            get => parentTransform == null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition;
            set => localPosition = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position);
        }

        public Quaternion rotation
        {
            get => parentTransform == null ? localRotation : parentTransform.rotation * localRotation;
            set => localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value;
        }

        public Vector3 forward => rotation * Vector3.forward;
        public Vector3 right => rotation * Vector3.right;

        public Transform GetChild(int index) => children[index];

        public void SetParent(Transform newParent)
        {
            Vector3 worldPosition = position;
            Quaternion worldRotation = rotation;
            parentTransform?.children.Remove(this);
            parentTransform = newParent;
            newParent?.children.Add(this);
            position = worldPosition;
            rotation = worldRotation;
        }

        public void Translate(Vector3 translation) => position += rotation * translation;

        public void LookAt(Vector3 worldPosition) => rotation = Quaternion.LookRotation(worldPosition - position);
    }

    public sealed class Coroutine
    {
        internal readonly MonoBehaviour owner;
        readonly IEnumerator routine;
        float resumeTime;
        int yieldFrame;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
        }

        internal bool Due => Host.frame > yieldFrame && Host.Reached(resumeTime);

        internal bool Step()
        {
            if (!Host.Guard(routine.MoveNext, owner, "coroutine"))
            {
                return false;
            }
            yieldFrame = Host.frame;
            resumeTime = routine.Current is WaitForSeconds wait ? Time.time + wait.seconds : 0f;
            return true;
        }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }
}
