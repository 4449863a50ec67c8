// Stand-in for the Unity engine (not the engine itself): game objects, components and scripts,
// with only what the game's scripts and the example host use.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>Copies a GameObject with its components' fields; the copy is live and awake.</summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            // Passing a component throws here, unlike Unity, which clones its object and returns
            // the copy's component.
            var source = (GameObject)(Object)original;
            var copy = new GameObject(source.name + "(Clone)") { tag = source.tag };
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            copy.transform.localScale = source.transform.localScale;
            foreach (var component in source.GetComponents<Component>())
                copy.Attach(component.Copy());
            SceneManager.Awake(copy);
            return (T)(Object)copy;
        }

        /// <summary>
        /// Destroying a component throws here, whereas Unity removes just that component.
        /// </summary>
        public static void Destroy(Object obj, float t = 0f) => SceneManager.Destroy((GameObject)obj, t);

        public static T FindObjectOfType<T>() where T : Object => SceneManager.Live().OfType<T>().FirstOrDefault();

        /// <summary>A destroyed object equals null, as in Unity.</summary>
        public static bool operator ==(Object a, Object b) => ReferenceEquals(Alive(a), Alive(b));
        public static bool operator !=(Object a, Object b) => !(a == b);
        static Object Alive(Object obj) => obj is GameObject gameObject && gameObject.destroyed ? null : obj;
        public override bool Equals(object obj) => base.Equals(obj);
        public override int GetHashCode() => base.GetHashCode();
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        internal bool destroyed;
        readonly List<Component> components = new List<Component>();
        readonly Transform ownTransform = new Transform();

        /// <summary>A new object is part of the loaded scene, as in Unity.</summary>
        public GameObject(string name)
        {
            this.name = name;
            ownTransform.gameObject = this;
            SceneManager.objects.Add(this);
        }

        public Transform transform => destroyed
            ? throw new InvalidOperationException($"The object of type 'GameObject' ({name}) has been destroyed but you are still trying to access it.")
            : ownTransform;

        public T AddComponent<T>() where T : Component, new() => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type) => Attach((Component)Activator.CreateInstance(type));

        internal Component Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        /// <summary>
        /// Only Awake runs on activation here; Unity also calls OnEnable and OnDisable.
        /// </summary>
        public void SetActive(bool value)
        {
            activeSelf = value;
            SceneManager.Awake(this);
        }

        /// <summary>Calls the named method, private ones too, on every script of this object.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            // A missing method is skipped silently here, unlike Unity's default, which logs an
            // error when nothing receives the message.
            foreach (var script in GetComponents<MonoBehaviour>())
                SceneManager.Send(script, methodName, value);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        internal bool awoken, started;

        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;

        internal Component Copy()
        {
            var copy = (Component)MemberwiseClone();
            copy.awoken = copy.started = false;
            return copy;
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        /// <summary>Runs the routine to its first yield now; the rest runs in later frames.</summary>
        public void StartCoroutine(IEnumerator routine) => SceneManager.StartCoroutine(this, routine);
    }

    public class WaitForSeconds
    {
        public readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }
}
