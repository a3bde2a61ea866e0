// Stand-in for the Unity engine: the parts that the game's scripts set and read. A plain
// replacement that lets the game's code run; it is not Unity's code. Nothing is drawn, played or
// simulated: renderers, sound and bodies only keep their state, colliders are boxes of a given
// size around their object's position, and the host gives the screen size and the touches.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine {
    /// <summary>
    /// Kept in the JSON file that the PLAYERPREFS_PATH environment variable names, by default
    /// playerprefs.json in the current folder. Saved by Save and when the program exits.
    /// </summary>
    public static class PlayerPrefs {
        private static Dictionary<string, object> store;

        private static string FilePath {
            get { return Environment.GetEnvironmentVariable ("PLAYERPREFS_PATH") ?? "playerprefs.json"; }
        }

        private static Dictionary<string, object> Store {
            get {
                if (store == null) {
                    store = new Dictionary<string, object> ();
                    if (File.Exists (FilePath)) {
                        foreach (var pair in JsonSerializer.Deserialize<Dictionary<string, JsonElement>> (File.ReadAllText (FilePath)))
                            store[pair.Key] = pair.Value.ValueKind == JsonValueKind.Number ? pair.Value.GetInt32 () : pair.Value.GetString ();
                    }
                    AppDomain.CurrentDomain.ProcessExit += (sender, e) => Save ();
                }
                return store;
            }
        }

        public static bool HasKey (string key) { return Store.ContainsKey (key); }
        public static int GetInt (string key) { return Store.TryGetValue (key, out object value) && value is int number ? number : 0; }
        public static string GetString (string key) { return Store.TryGetValue (key, out object value) && value is string text ? text : ""; }
        public static void SetInt (string key, int value) { Store[key] = value; }
        public static void SetString (string key, string value) { Store[key] = value ?? ""; }
        public static void DeleteAll () { Store.Clear (); }

        public static void Save () {
            File.WriteAllText (FilePath, JsonSerializer.Serialize (Store));
        }
    }

    public static class Resources {
        /// <summary>
        /// One asset for each file under Resources/path beside the program, named after the file.
        /// </summary>
        public static T[] LoadAll<T> (string path) where T : Object, new() {
            string folder = Path.Combine (AppContext.BaseDirectory, "Resources", path);
            if (!Directory.Exists (folder))
                return new T[0];

            return Directory.GetFiles (folder, "*", SearchOption.AllDirectories).OrderBy (file => file)
                .Select (file => new T { name = Path.GetFileNameWithoutExtension (file) }).ToArray ();
        }
    }

    public class Sprite : Object {
    }

    public class Texture2D : Object {
        public static Texture2D whiteTexture { get; } = new Texture2D ();
    }

    public static class GUI {
        public static Color color { get; set; } = new Color (1, 1, 1);

        public static void DrawTexture (Rect position, Texture2D image) {
        }
    }

    public static class Screen {
        public static int width { get; private set; } = 1280;
        public static int height { get; private set; } = 720;

        public static void SetResolution (int width, int height, bool fullscreen) {
            Screen.width = width;
            Screen.height = height;
        }
    }

    public class Renderer : Behaviour {
        public string sortingLayerName { get; set; }
        public int sortingOrder { get; set; }
    }

    public class SpriteRenderer : Renderer {
    }

    public class LineRenderer : Renderer {
        private Vector3[] positions = new Vector3[0];

        public float startWidth { get; set; }
        public float endWidth { get; set; }

        public void SetVertexCount (int count) { Array.Resize (ref positions, count); }
        public void SetPosition (int index, Vector3 position) { positions[index] = position; }
        public Vector3 GetPosition (int index) { return positions[index]; }

        public void SetWidth (float start, float end) {
            startWidth = start;
            endWidth = end;
        }
    }

    public class AudioSource : Behaviour {
        public float volume { get; set; } = 1;
        public bool isPlaying { get; private set; }

        /// <summary>
        /// isPlaying stays true once Play is called, since nothing clears it; Unity's turns false
        /// when the clip ends.
        /// </summary>
        public void Play () { isPlaying = true; }
    }

    public class Animator : Behaviour {
        private readonly Dictionary<string, bool> bools = new Dictionary<string, bool> ();

        public void SetBool (string name, bool value) { bools[name] = value; }
        public bool GetBool (string name) { return bools.TryGetValue (name, out bool value) && value; }
    }

    public class Rigidbody2D : Component {
        public bool isKinematic { get; set; }
    }

    public class SpringJoint2D : Behaviour {
    }

    public class Collider2D : Behaviour {
        public Vector2 size { get; set; } = new Vector2 (1, 1);

        internal bool Touches (Vector2 center, float radius) {
            // The box is measured from the object's position only, ignoring its rotation and
            // scale, which Unity's box colliders follow.
            float dx = Math.Max (Math.Abs (center.x - transform.position.x) - size.x / 2, 0);
            float dy = Math.Max (Math.Abs (center.y - transform.position.y) - size.y / 2, 0);
            return dx * dx + dy * dy <= radius * radius;
        }
    }

    public class Collider : Behaviour {
        public Vector3 size { get; set; } = new Vector3 (1, 1, 1);

        /// <summary>
        /// Where the ray enters the box, by the slab method.
        /// </summary>
        internal bool Crosses (Ray ray, out float distance) {
            float near = float.NegativeInfinity, far = float.PositiveInfinity;

            for (int axis = 0; axis < 3; axis++) {
                float low = transform.position[axis] - size[axis] / 2, high = low + size[axis];
                float origin = ray.origin[axis], direction = ray.direction[axis];

                if (direction == 0) {
                    if (origin < low || origin > high)
                        far = float.NegativeInfinity;
                    continue;
                }

                float t1 = (low - origin) / direction, t2 = (high - origin) / direction;
                near = Math.Max (near, Math.Min (t1, t2));
                far = Math.Min (far, Math.Max (t1, t2));
            }

            // A ray that starts inside the box counts as a hit at distance 0 here; Unity's
            // Physics.Raycast does not report a collider that contains the ray's origin.
            distance = Math.Max (near, 0);
            return near <= far && far >= 0;
        }
    }

    public static class Physics2D {
        public static Collider2D[] OverlapCircleAll (Vector2 point, float radius) {
            return Engine.All<Collider2D> ().Where (collider => collider.enabled && collider.Touches (point, radius)).ToArray ();
        }
    }

    public struct Ray {
        public Vector3 origin;
        public Vector3 direction;

        public Ray (Vector3 origin, Vector3 direction) {
            this.origin = origin;
            this.direction = direction;
        }
    }

    public struct RaycastHit {
        public Transform transform { get; internal set; }
    }

    public static class Physics {
        /// <summary>
        /// The nearest enabled 3D collider that the ray crosses.
        /// </summary>
        public static bool Raycast (Ray ray, out RaycastHit hitInfo) {
            hitInfo = new RaycastHit ();
            float nearest = float.PositiveInfinity;

            foreach (Collider collider in Engine.All<Collider> ()) {
                if (collider.enabled && collider.Crosses (ray, out float distance) && distance < nearest) {
                    nearest = distance;
                    hitInfo.transform = collider.transform;
                }
            }

            return hitInfo.transform != null;
        }
    }

    /// <summary>
    /// An orthographic camera looking along +z.
    /// </summary>
    public class Camera : Behaviour {
        public float orthographicSize { get; set; } = 5;

        public static Camera main {
            get { return Engine.All<Camera> ().FirstOrDefault (camera => camera.enabled && camera.tag == "MainCamera"); }
        }

        public Ray ScreenPointToRay (Vector3 position) {
            // The ray starts at the camera's own z and always points along +z, whatever the
            // camera's rotation; Unity starts an orthographic ray on the near clip plane and sends
            // it along the camera's forward.
            float unitsPerPixel = orthographicSize * 2 / Screen.height;
            Vector3 center = transform.position;
            Vector3 origin = new Vector3 (center.x + (position.x - Screen.width / 2f) * unitsPerPixel, center.y + (position.y - Screen.height / 2f) * unitsPerPixel, center.z);
            return new Ray (origin, new Vector3 (0, 0, 1));
        }
    }

    public enum TouchPhase {
        Began,
        Moved,
        Stationary,
        Ended,
        Canceled
    }

    public struct Touch {
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public TouchPhase phase { get; set; }
    }

    /// <summary>
    /// The touches are those that the host gives for the current frame.
    /// </summary>
    public static class Input {
        public static int touchCount {
            get { return Engine.touches.Length; }
        }

        public static Touch GetTouch (int index) {
            return Engine.touches[index];
        }
    }
}

namespace UnityEngine.UI {
    public class Text : Behaviour {
        public string text { get; set; }
    }

    public class Image : Behaviour {
    }

    public class Button : Behaviour {
    }
}
