// A plain stand-in for the Unity engine: the values, services, sound, physics parts and attributes
// that the game's scripts call, under Unity's names.
using System;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y) : this(x, y, 0)
        {
        }

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 left => new Vector3(-1, 0);
        public static Vector3 right => new Vector3(1, 0);
        public static Vector3 up => new Vector3(0, 1);
        public static Vector3 down => new Vector3(0, -1);

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static Vector3 operator *(Vector3 a, float d)
        {
            return new Vector3(a.x * d, a.y * d, a.z * d);
        }

        public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
        {
            t = Math.Clamp(t, 0, 1);
            return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
        }
    }

    public struct Quaternion
    {
        public static Quaternion identity => new Quaternion();
    }

    public static class Time
    {
        public static float timeScale = 1;
        /// <summary>
        /// deltaTime is a fixed 0.02 s times timeScale here, while Unity's measures the real frame.
        /// </summary>
        public static float deltaTime => 0.02f * timeScale;
    }

    public static class Input
    {
        public static bool GetButton(string buttonName)
        {
            return Engine.held.Contains(buttonName);
        }

        public static bool GetButtonDown(string buttonName)
        {
            return GetButton(buttonName) && !Engine.heldBefore.Contains(buttonName);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Engine.Log(message.ToString());
        }
    }

    public static class Application
    {
        public static void Quit()
        {
            Engine.quit = true;
            Engine.Log("quit");
        }
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public float volume;
        public float pitch;
        public bool loop;

        public void Play()
        {
            // Play only writes the clip's name to the output, and no sound is made.
            Engine.Log("play " + clip.name);
        }
    }

    public class Rigidbody2D : Component
    {
        /// <summary>
        /// Bodies here never fall or move by physics, so gravityScale is only stored.
        /// </summary>
        public float gravityScale = 1;
    }

    public class Collider2D : Component
    {
        public bool isTrigger;
    }

    public class BoxCollider2D : Collider2D
    {
    }

    public class Collision2D
    {
        public GameObject gameObject { get; internal set; }
    }

    public class SerializeField : Attribute
    {
    }

    public class HideInInspector : Attribute
    {
    }

    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max)
        {
        }
    }
}

namespace UnityEngine.UI
{
    public class Button : MonoBehaviour
    {
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // The scene is loaded at the end of the frame.
        public static void LoadScene(string sceneName)
        {
            Engine.load = sceneName;
        }
    }
}

namespace UnityEngine.Events
{
    public class UnityEvent
    {
    }
}
