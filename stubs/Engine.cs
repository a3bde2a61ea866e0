// Stand-in for the Unity engine: the frame loop, time and scene loading. A plain replacement that
// lets the game's code run; it is not Unity's code. The host (the example or a test) registers
// each scene's builder, which plays the part of a Unity scene file, and runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
    public static class Engine {
        internal static readonly List<GameObject> objects = new List<GameObject> ();
        internal static readonly List<Object> doomed = new List<Object> ();
        internal static Touch[] touches = new Touch[0];
        private static float time;

        private static readonly Dictionary<string, (int buildIndex, Action build)> scenes = new Dictionary<string, (int, Action)> ();
        private static readonly List<Routine> routines = new List<Routine> ();
        private static string pendingScene;
        private static int frame;

        public static string ActiveScene { get; private set; }

        public static void AddScene (string name, int buildIndex, Action build) {
            scenes[name] = (buildIndex, build);
        }

        /// <summary>
        /// Destroys every object and stops every coroutine, as a fresh start of the program would.
        /// </summary>
        public static void Reset () {
            foreach (GameObject gameObject in objects.ToArray ())
                Kill (gameObject);

            routines.Clear ();
            doomed.Clear ();
            pendingScene = ActiveScene = null;
            Time.timeScale = 1;
        }

        /// <summary>
        /// Runs one frame of the given length in seconds, with the touches the host gives for it.
        /// </summary>
        public static void RunFrame (float seconds, params Touch[] frameTouches) {
            frame++;
            touches = frameTouches;
            Time.deltaTime = seconds * Time.timeScale;
            time += Time.deltaTime;

            foreach (MonoBehaviour script in All<MonoBehaviour> ().Where (script => script.enabled && !script.started).ToArray ()) {
                script.started = true;
                Send (script, "Start");
            }

            Broadcast ("FixedUpdate");
            Broadcast ("Update");

            foreach (Routine routine in routines.ToArray ()) {
                if (routine.frame < frame && time >= routine.resumeAt)
                    Step (routine);
            }

            Broadcast ("LateUpdate");
            Broadcast ("OnGUI");
            EndOfFrame ();
        }

        internal static void LoadScene (string name) {
            if (scenes.ContainsKey (name))
                pendingScene = name;
            else
                Console.Error.WriteLine ("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
        }

        internal static IEnumerable<T> All<T> () {
            return objects.ToArray ().SelectMany (gameObject => gameObject.components.OfType<T> ().ToArray ());
        }

        /// <summary>
        /// Calls a script's method by name, whatever its access, if the script has it.
        /// </summary>
        internal static object Send (MonoBehaviour script, string methodName, params object[] args) {
            MethodInfo method = script.GetType ().GetMethod (methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            return method?.Invoke (script, BindingFlags.DoNotWrapExceptions, null, args, null);
        }

        internal static void StartCoroutine (MonoBehaviour owner, IEnumerator routine) {
            Routine started = new Routine { owner = owner, steps = routine };
            routines.Add (started);
            Step (started);
        }

        private static void Broadcast (string message) {
            foreach (MonoBehaviour script in All<MonoBehaviour> ().ToArray ()) {
                if (script.enabled && script.started)
                    Send (script, message);
            }
        }

        /// <summary>
        /// Runs a coroutine to its next yield: null waits a frame, WaitForSeconds that much scaled time.
        /// </summary>
        private static void Step (Routine routine) {
            routine.frame = frame;

            if (!routine.owner || !routine.steps.MoveNext ()) {
                routines.Remove (routine);
                return;
            }

            WaitForSeconds wait = routine.steps.Current as WaitForSeconds;
            routine.resumeAt = time + (wait == null ? 0 : wait.seconds);
        }

        private static void EndOfFrame () {
            if (pendingScene != null) {
                (int buildIndex, Action build) = scenes[pendingScene];
                ActiveScene = pendingScene;
                pendingScene = null;

                foreach (GameObject gameObject in objects.ToArray ()) {
                    if (!gameObject.keep)
                        Kill (gameObject);
                }

                build ();

                foreach (MonoBehaviour script in All<MonoBehaviour> ().ToArray ())
                    Send (script, "OnLevelWasLoaded", buildIndex);
            }

            foreach (Object obj in doomed.ToArray ())
                Kill (obj);

            doomed.Clear ();
            routines.RemoveAll (routine => !routine.owner);
        }

        private static void Kill (Object obj) {
            obj.destroyed = true;

            if (obj is GameObject gameObject) {
                objects.Remove (gameObject);

                foreach (Component component in gameObject.components)
                    component.destroyed = true;
            } else if (obj is Component component) {
                component.gameObject.components.Remove (component);
            }
        }

        private class Routine {
            public MonoBehaviour owner;
            public IEnumerator steps;
            public float resumeAt;
            public int frame;
        }
    }

    public static class Time {
        public static float deltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1;
    }
}

namespace UnityEngine.SceneManagement {
    public static class SceneManager {
        /// <summary>
        /// Loads at the end of the frame, as Unity does.
        /// </summary>
        public static void LoadScene (string sceneName) {
            Engine.LoadScene (sceneName);
        }
    }
}
