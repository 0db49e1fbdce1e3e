// Stand-in for the Unity engine, not the engine: what the host (example/ and the tests) uses to
// load a scene, run frames, say when contacts begin and end, click the mouse and read the screen.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine.Experimental.Rendering.Universal;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Host
    {
        public static bool quit;
        internal static bool loading;
        internal static readonly List<Object> doomed = new();
        internal static readonly List<string> labels = new();
        private static readonly List<(GameObject, GameObject)> _contacts = new();

        /// <summary>The scene's objects, inactive ones included, in the order they were made.</summary>
        public static List<GameObject> Objects => GameObject.all.Where(g => g.InScene).ToList();

        /// <summary>Clears the scene and the clock, builds a new scene, then wakes it.</summary>
        public static void Load(Action build)
        {
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
            GameObject.all.ForEach(g => g._destroyed = true);
            GameObject.all.Clear();
            doomed.Clear();
            _contacts.Clear();
            Resources.registry.Clear();
            Time.now = 0;
            Time.frameCount = 0;
            Time.timeScale = 1;
            AudioListener.volume = 1;
            Screen.SetResolution(1280, 720, false);
            quit = false;
            loading = true;
            build();
            loading = false;
            foreach (GameObject root in GameObject.all.Where(g => g.transform._parent == null).ToArray())
                root.Sync();
        }

        /// <summary>Keeps the object out of the scene, and registers it for Resources.Load under the names.</summary>
        public static void Prefab(GameObject prefab, params string[] names)
        {
            prefab.prefab = true;
            prefab.Sync();
            foreach (string name in names) Resources.registry[name] = prefab;
        }

        /// <summary>The active object with that tag that became active last.</summary>
        public static GameObject LastActive(string tag) => GameObject.all.Where(g => g._awake && g.tag == tag).MaxBy(g => g.liveOrder);

        public static void Click(float x, float y)
        {
            Input.mousePosition = new Vector3(x, y);
            Input.clickFrame = Time.frameCount + 1;
        }

        public static void Contact(GameObject a, GameObject b, bool begins)
        {
            // Contacts exist here only when the host reports them, and a begin is dropped unless
            // both objects are awake and the pair is new. Unity instead finds contacts itself from
            // colliders that touch or overlap.
            if (begins ? !a._awake || !b._awake || _contacts.Contains((a, b)) : !_contacts.Remove((a, b))) return;
            if (begins) _contacts.Add((a, b));
            Touch(a, b, begins ? "Enter" : "Exit");
        }

        private static void Touch(GameObject a, GameObject b, string phase)
        {
            Collider2D colliderA = a.GetComponent<Collider2D>(), colliderB = b.GetComponent<Collider2D>();
            if (!colliderA || !colliderB) return;
            bool trigger = colliderA.isTrigger || colliderB.isTrigger;
            foreach (var (to, other) in new[] { (a, colliderB), (b, colliderA) })
                foreach (MonoBehaviour script in to.components.OfType<MonoBehaviour>().ToArray())
                    script.Call((trigger ? "OnTrigger" : "OnCollision") + phase + "2D", trigger ? other : new Collision2D { collider = other });
        }

        private static MonoBehaviour[] Scripts() =>
            GameObject.all.Where(g => g._awake).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToArray();

        /// <summary>One frame: Start, physics and contacts, Update, coroutines, then the frame's Destroys.</summary>
        public static void Frame(float seconds)
        {
            Time.frameCount++;
            Time.unscaledDeltaTime = seconds;
            Time.deltaTime = seconds * Time.timeScale;
            Time.now += Time.deltaTime;
            foreach (MonoBehaviour script in Scripts())
                if (script.Running && !script.started)
                {
                    script.started = true;
                    script.Call("Start");
                }
            foreach (Rigidbody2D body in GameObject.all.Where(g => g._awake).Select(g => g.GetComponent<Rigidbody2D>()).Where(b => b && b.simulated).ToArray())
            {
                // Bodies move only by velocity and angular velocity here, with no gravity, drag or
                // collision response, unlike Unity's 2D physics.
                body.transform.position += (Vector3)(body.velocity * Time.deltaTime);
                body.transform.Rotate(Vector3.forward * (body.angularVelocity * Time.deltaTime));
            }
            _contacts.RemoveAll(c => !c.Item1._awake || !c.Item2._awake);
            foreach (var (a, b) in _contacts.ToArray()) Touch(a, b, "Stay");
            foreach (MonoBehaviour script in Scripts())
                if (script.Running) script.Call("Update");
            foreach (MonoBehaviour script in Scripts())
                foreach (Routine routine in script.routines.ToArray())
                    if (script.routines.Contains(routine) && routine.frame < Time.frameCount && Time.now >= routine.resumeAt - 1e-6)
                        script.Step(routine);
            foreach (Object obj in doomed.ToArray()) Object.DestroyNow(obj);
            doomed.Clear();
        }

        /// <summary>The text screen: each active object under its parent, then the GUI labels.</summary>
        public static string Show()
        {
            var screen = new StringBuilder($"screen {Screen.width}x{Screen.height} {(Screen.fullScreen ? "fullscreen" : "windowed")}\n");
            foreach (GameObject root in GameObject.all.Where(g => g._awake && g.transform._parent == null).ToArray())
                Show(screen, root, "");
            labels.Clear();
            foreach (MonoBehaviour script in Scripts())
                if (script.Running) script.Call("OnGUI");
            labels.ForEach(label => screen.Append("label ").Append(label).Append('\n'));
            return screen.ToString();
        }

        private static void Show(StringBuilder screen, GameObject g, string indent)
        {
            if (!g._awake) return;
            screen.Append($"{indent}{g.name} {g.transform.position} rot {g.transform.eulerAngles.z:0.#}");
            if (g.GetComponent<Rigidbody2D>() is Rigidbody2D body) screen.Append($" vel {body.velocity}");
            if (g.GetComponent<Camera>() is Camera camera) screen.Append($" size {camera.orthographicSize:0.##}");
            if (g.GetComponent<Text>() is Text text) screen.Append($" text \"{text.text}\"");
            if (g.GetComponent<TextMesh>() is TextMesh mesh) screen.Append($" text \"{mesh.text}\" {mesh.color}");
            if (g.GetComponent<Light2D>() is Light2D light) screen.Append(light.enabled ? " light on" : " light off");
            foreach (AudioSource source in g.components.OfType<AudioSource>()) screen.Append(source.mute ? " muted" : "");
            screen.Append('\n');
            foreach (Transform child in g.transform._children) Show(screen, child.gameObject, indent + "  ");
        }
    }
}
