// Stand-in for the Unity engine: objects, components and scripts. A plain replacement that lets
// the game's code run; it is not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
#pragma warning disable CS0660, CS0661
    public class Object {
        internal bool destroyed;

        public string name { get; set; }

        /// <summary>
        /// As in Unity, a destroyed object reads as false and compares equal to null.
        /// </summary>
        public static implicit operator bool (Object obj) {
            return !(obj is null) && !obj.destroyed;
        }

        public static bool operator == (Object a, Object b) {
            return a ? ReferenceEquals (a, b) : !b;
        }

        public static bool operator != (Object a, Object b) {
            return !(a == b);
        }

        /// <summary>
        /// Takes effect at the end of the frame.
        /// </summary>
        public static void Destroy (Object obj) {
            Engine.doomed.Add (obj);
        }

        public static void DontDestroyOnLoad (Object target) {
            GameObject gameObject = target as GameObject ?? ((Component) target).gameObject;
            gameObject.keep = true;
        }

        public static T FindObjectOfType<T> () where T : Object {
            return Engine.All<T> ().FirstOrDefault ();
        }

        public static T[] FindObjectsOfType<T> () where T : Object {
            return Engine.All<T> ().ToArray ();
        }
    }
#pragma warning restore CS0660, CS0661

    public sealed class GameObject : Object {
        internal readonly List<Component> components = new List<Component> ();
        internal bool keep;

        public string tag { get; set; } = "Untagged";
        public Transform transform { get; }

        public GameObject () : this ("New Game Object") {
        }

        public GameObject (string name) {
            this.name = name;
            Engine.objects.Add (this);
            transform = AddComponent<Transform> ();
        }

        public T AddComponent<T> () where T : Component {
            return (T) AddComponent (typeof (T));
        }

        /// <summary>
        /// Adds what [RequireComponent] asks for first, then the component; a script gets Awake at once.
        /// </summary>
        public Component AddComponent (Type type) {
            foreach (RequireComponent need in type.GetCustomAttributes (typeof (RequireComponent), true)) {
                if (!components.Any (need.type.IsInstanceOfType))
                    AddComponent (need.type);
            }

            Component component = (Component) Activator.CreateInstance (type);
            component.gameObject = this;
            components.Add (component);

            if (component is MonoBehaviour script)
                Engine.Send (script, "Awake");

            return component;
        }

        public T GetComponent<T> () {
            return components.OfType<T> ().FirstOrDefault ();
        }

        public T[] GetComponents<T> () {
            return components.OfType<T> ().ToArray ();
        }

        /// <summary>
        /// Calls the named method on every script of this object that has one.
        /// </summary>
        public void SendMessage (string methodName) {
            // If no script has the method, nothing happens here; Unity by default logs an error
            // when a message finds no receiver.
            foreach (MonoBehaviour script in GetComponents<MonoBehaviour> ())
                Engine.Send (script, methodName);
        }

        /// <summary>
        /// A tag that is not defined gives null in this stub, unlike Unity, which throws. Objects
        /// already passed to Destroy are still found until the end of the frame.
        /// </summary>
        public static GameObject FindGameObjectWithTag (string tag) {
            return Engine.objects.FirstOrDefault (gameObject => gameObject.tag == tag);
        }
    }

    public class Component : Object {
        public GameObject gameObject { get; internal set; }

        public Transform transform {
            get { return gameObject.transform; }
        }

        public string tag {
            get { return gameObject.tag; }
        }

        public T GetComponent<T> () {
            return gameObject.GetComponent<T> ();
        }

        public T[] GetComponents<T> () {
            return gameObject.GetComponents<T> ();
        }
    }

    public class Transform : Component {
        public Vector3 position { get; set; }
        public Quaternion rotation { get; set; } = Quaternion.Euler (Vector3.zero);
        public Vector3 localScale { get; set; } = new Vector3 (1, 1, 1);
    }

    public class Behaviour : Component {
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour {
        internal bool started;

        public void StartCoroutine (IEnumerator routine) {
            Engine.StartCoroutine (this, routine);
        }

        public void StartCoroutine (string methodName) {
            StartCoroutine ((IEnumerator) Engine.Send (this, methodName));
        }
    }

    [AttributeUsage (AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute {
        internal readonly Type type;

        public RequireComponent (Type type) {
            this.type = type;
        }
    }

    public sealed class WaitForSeconds {
        internal readonly float seconds;

        public WaitForSeconds (float seconds) {
            this.seconds = seconds;
        }
    }
}
