// Stand-in for the Unity engine: objects, game objects and their components. Nothing is drawn.
using System;
using System.Collections;
using System.Linq;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public string name { get; set; }

        public static implicit operator bool(Object exists) => exists != null && !exists.destroyed;

        public static GameObject Instantiate(GameObject original, Transform parent)
        {
            GameObject clone = (GameObject)original.Clone();
            clone.transform.parent = parent;
            Engine.Activate(clone);
            return clone;
        }

        /// <summary>
        /// A GameObject cloned here gets no Awake or OnEnable, unlike the overload above and unlike
        /// Unity's Instantiate.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object => (T)original.Clone();

        public static void Destroy(Object obj) => Engine.doomed.Add(obj);

        public static void DestroyImmediate(Object obj) => obj.DestroyNow();

        public static void DontDestroyOnLoad(Object target) => ((target as Component)?.gameObject ?? (GameObject)target).scene = "DontDestroyOnLoad";

        internal virtual Object Clone() => (Object)MemberwiseClone();

        internal virtual void DestroyNow() => destroyed = true;
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal string scene = Engine.scene;
        bool activeSelf = true;

        public string tag = "Untagged";

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name)
        {
            this.name = name;
            components.Add(transform = new Transform { gameObject = this });
            Engine.objects.Add(this);
        }

        public Transform transform { get; private set; }

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            bool wasActive = activeInHierarchy;
            activeSelf = value;
            // Only the turn to active is handled: no OnDisable is sent when an object turns
            // inactive, unlike Unity.
            if (!wasActive)
                Engine.Activate(this);
        }

        public bool CompareTag(string tag) => this.tag == tag;

        /// <summary>
        /// A tag never assigned gives null here; Unity throws for a tag not defined in its tag
        /// manager.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) => Engine.objects.Find(o => o.tag == tag && o.activeInHierarchy);

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type componentType)
        {
            foreach (RequireComponent required in componentType.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(required.m_Type0) == null)
                    AddComponent(required.m_Type0);

            Component component = (Component)Activator.CreateInstance(componentType);
            component.gameObject = this;
            if (component is Transform replacement)
            {
                // A RectTransform takes the place of the Transform, as in Unity.
                foreach (FieldInfo field in typeof(Transform).GetFields())
                    field.SetValue(replacement, field.GetValue(transform));
                foreach (GameObject child in Engine.Children(this))
                    child.transform.parent = replacement;
                components[0] = transform = replacement;
            }
            else
                components.Add(component);
            if (component is MonoBehaviour behaviour && activeInHierarchy && !Engine.building)
                Engine.Enable(behaviour);
            return component;
        }

        public Component GetComponent(Type type) => components.Find(type.IsInstanceOfType);

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));

        /// <summary>
        /// A message with no receiver is ignored here; Unity's default option requires a receiver
        /// and logs an error.
        /// </summary>
        public void SendMessage(string methodName, object value)
        {
            foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToArray())
                if (behaviour)
                    behaviour.Send(methodName, value);
        }

        internal override Object Clone()
        {
            GameObject copy = new GameObject(name) { tag = tag, activeSelf = activeSelf };
            copy.components.Clear();
            foreach (Component component in components)
            {
                Component clone = (Component)component.Clone();
                clone.gameObject = copy;
                copy.components.Add(clone);
            }
            copy.transform = (Transform)copy.components[0];
            foreach (GameObject child in Engine.Children(this))
                ((GameObject)child.Clone()).transform.parent = copy.transform;
            return copy;
        }

        internal override void DestroyNow()
        {
            if (destroyed)
                return;
            foreach (GameObject child in Engine.Children(this))
                child.DestroyNow();
            foreach (Component component in components.ToArray())
                component.DestroyNow();
            base.DestroyNow();
            Engine.objects.Remove(this);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public string tag => gameObject.tag;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        internal override void DestroyNow()
        {
            base.DestroyNow();
            gameObject.components.Remove(this);
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Transform parent;

        public Vector3 eulerAngles
        {
            get => rotation.eulerAngles;
            set => rotation = Quaternion.Euler(value);
        }

        public Vector3 forward => rotation * new Vector3(0, 0, 1);

        public Vector3 right => rotation * new Vector3(1, 0, 0);

        public Vector3 up => rotation * Vector3.up;
    }

    public class RectTransform : Transform
    {
        public Vector2 anchorMin;
        public Vector2 anchorMax;
        public Vector2 sizeDelta;
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
    }

    public class MonoBehaviour : Component
    {
        public void StartCoroutine(IEnumerator routine)
        {
            if (routine.MoveNext())
                Engine.coroutines.Add((this, routine));
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Engine.repeats.Add(new Engine.Repeat { owner = this, method = methodName, next = Time.timeSinceLevelLoad + time, rate = repeatRate });
        }

        // Calls a message method by name, private or not, as Unity does.
        internal void Send(string message, object value = null)
        {
            MethodInfo method = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            method?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 0 ? null : new[] { value }, null);
        }

        internal override void DestroyNow()
        {
            if (!destroyed && Engine.awoken.Contains(this))
                Send("OnDestroy");
            base.DestroyNow();
        }
    }
}
