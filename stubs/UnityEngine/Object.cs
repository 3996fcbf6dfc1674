// Stand-in for the Unity engine, not Unity: objects, components and behaviours, run by the frame
// loop in FrameLoop.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.PlayerLoop;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void Destroy(Object obj) => FrameLoop.toDestroy.Add(obj);
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool destroyed;
        bool active = true;

        public string tag { get; set; } = "Untagged";
        public Transform transform { get; }

        /// <summary>UI objects name typeof(RectTransform) to get one in place of a Transform.</summary>
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            transform = Attach(components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform());
            SceneObjects.gameObjects.Add(this);
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// Neither this nor Behaviour.enabled calls OnEnable or OnDisable in this stub, as Unity
        /// does.
        /// </summary>
        public void SetActive(bool value)
        {
            if (active == value) return;
            active = value;
            FrameLoop.Print(name + (value ? " shown" : " hidden"));
            if (!value) FrameLoop.EndCoroutinesOfInactive();
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T AddComponent<T>() where T : Component, new() => Attach(new T());

        T Attach<T>(T component) where T : Component
        {
            component.gameObject = this;
            components.Add(component);
            if (component is MonoBehaviour behaviour) SceneObjects.behaviours.Add(behaviour);
            return component;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public override string name => gameObject.name;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        /// <summary>Calls the method on every MonoBehaviour of this object, private ones too.</summary>
        public void SendMessage(string methodName)
        {
            // A method that no behaviour has is skipped silently here, while Unity's SendMessage
            // by default logs an error when nothing receives it.
            foreach (var behaviour in gameObject.components.OfType<MonoBehaviour>().ToList()) FrameLoop.Call(behaviour, methodName);
        }
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine) => FrameLoop.StartCoroutine(this, routine, null);
        public Coroutine StartCoroutine(string methodName) => StartCoroutine(methodName, null);

        public Coroutine StartCoroutine(string methodName, object value) =>
            FrameLoop.StartCoroutine(this, (IEnumerator)FrameLoop.Call(this, methodName, value), methodName);

        public void StopCoroutine(string methodName) => FrameLoop.StopCoroutine(this, methodName);
    }

    public class ScriptableObject : Object { }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal Behaviour owner;
        internal string name;
        internal IEnumerator routine;
        internal float secondsLeft;
        internal int sinceFrame;
        internal bool atEndOfFrame, done;
    }

    /// <summary>Counts scaled time, and waits at least one frame.</summary>
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExecuteInEditMode : Attribute { }
}
