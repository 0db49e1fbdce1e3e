// Stand-in for the Unity engine, not the engine: plain 2D physics bodies and colliders, camera,
// screen, mouse input, audio that prints a line instead of sounding, animation, texts, the GUI
// label, the 2D light, UI Text and the input system's value, with only the members called, and
// the namespaces that the scripts' using lines name.
using UnityEngine;

namespace UnityEngine
{
    /// <summary>Mass 1, a 0.02 s step for forces, no gravity and no collision solving.</summary>
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float angularVelocity;
        public bool simulated = true;
        public void AddForce(Vector2 force) => velocity += force * 0.02f;
        public void AddTorque(float torque) => angularVelocity += torque * 0.02f;
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
    }

    public class BoxCollider2D : Collider2D { }

    public class Collision2D
    {
        public Collider2D collider;
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();

        public Vector3 ScreenToWorldPoint(Vector3 point)
        {
            float unit = 2 * orthographicSize / Screen.height;
            Vector3 at = transform.position;
            return new Vector3(at.x + (point.x - Screen.width / 2f) * unit, at.y + (point.y - Screen.height / 2f) * unit, at.z);
        }
    }

    public struct Resolution
    {
        public int width, height;
    }

    public static class Screen
    {
        public static int width = 1280, height = 720;
        public static bool fullScreen;
        public static Resolution[] resolutions => new[] { new Resolution { width = 1280, height = 720 }, new Resolution { width = 1920, height = 1080 } };

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
            fullScreen = fullscreen;
        }
    }

    public static class Input
    {
        internal static int clickFrame = -1;
        public static Vector3 mousePosition { get; internal set; }
        /// <summary>True in the one frame after the host's click.</summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && Time.frameCount == clickFrame;
    }

    public class AudioClip : Object { }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool mute;

        public void PlayOneShot(AudioClip clip)
        {
            if (!mute && AudioListener.volume > 0) Debug.Log($"{name} plays {clip.name}");
        }
    }

    public class Animation : Behaviour
    {
        public void Play() { }
    }

    public enum TextAnchor { UpperLeft, MiddleCenter }

    public enum TextAlignment { Center }

    public class TextMesh : Component
    {
        public string text;
        public Color color = Color.white;
        public TextAnchor anchor;
        public TextAlignment alignment;
    }

    public class GUIStyleState
    {
        public Color textColor;
    }

    public class GUIStyle
    {
        public TextAnchor alignment;
        public int fontSize;
        public GUIStyleState normal = new();
    }

    public static class GUI
    {
        public static void Label(Rect position, string text, GUIStyle style) => Host.labels.Add(text);
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
    }
}

namespace UnityEngine.Experimental.Rendering.Universal
{
    public class Light2D : Behaviour { }
}

namespace UnityEngine.InputSystem
{
    public class InputValue { }
}

namespace UnityEngine.InputSystem.UI
{
    public class InputSystemUIInputModule : MonoBehaviour { }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager { }
}

namespace TMPro
{
    public class TextMeshProUGUI : MonoBehaviour { }
}
