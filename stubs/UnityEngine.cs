// Stand-in for the Unity engine (UnityEngine): only the members the scripts call, each doing what
// Unity does with it, and Player, the loop Unity runs, so the scripts live as in a player. No
// renderer is rebuilt: render textures stay blank.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using StbImageWriteSharp;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        /// <summary>
        /// Unity destroys at the end of the current frame and calls OnDisable and OnDestroy; this
        /// stub marks the object destroyed and detaches a component at once, sending no message.
        /// </summary>
        public static void Destroy(Object obj)
        {
            obj.destroyed = true;
            if (obj is Component component)
            {
                component.gameObject.components.Remove(component);
            }
        }

        public static void DontDestroyOnLoad(Object target)
        {
            // No other scene is ever loaded here.
        }

        // As in Unity, a destroyed object equals null.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed;
            bool bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return other is Object o && this == o;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }

    public class GameObject : Object
    {
        public string name;
        public bool activeSelf { get; private set; } = true;
        internal readonly List<Component> components = new List<Component>();

        /// <summary>
        /// In Unity every new GameObject starts with a Transform; here it starts with no
        /// components.
        /// </summary>
        public GameObject(string name)
        {
            this.name = name;
        }

        public Component AddComponent(Type componentType)
        {
            Component component = (Component)Activator.CreateInstance(componentType);
            component.gameObject = this;
            components.Add(component);
            if (component is MonoBehaviour behaviour)
            {
                Player.Register(behaviour);
            }
            return component;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public T GetComponent<T>() where T : Component
        {
            return (T)components.Find(component => component is T);
        }

        /// <summary>
        /// Deactivating sends nothing here, while Unity calls OnDisable on the object's enabled
        /// scripts; only this object's own flag counts, with no parent hierarchy.
        /// </summary>
        public void SetActive(bool value)
        {
            if (activeSelf == value)
            {
                return;
            }
            activeSelf = value;
            if (value)
            {
                foreach (Component component in components.ToArray())
                {
                    if (component is MonoBehaviour behaviour)
                    {
                        Player.Enable(behaviour);
                    }
                }
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken;
        internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Player.StartCoroutine(this, routine);
        }
    }

    public class RectTransform : Component
    {
        public Vector2 anchoredPosition;
        public Vector2 sizeDelta;
    }

    public class Canvas : Component
    {
    }

    public class YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal object waitFor;
        internal double resumeAt;
        internal int frame;
        internal bool done;
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    /// <summary>
    /// The loop Unity runs: Awake and OnEnable when a component is added, Start before its first
    /// update, FixedUpdate every 0.02 s of game time, Update every frame, coroutines resumed, and
    /// OnApplicationQuit once the program quits. Step runs one frame.
    /// </summary>
    public static class Player
    {
        public const float FixedStep = 0.02f;
        public static bool HasQuit { get; private set; }

        private static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        private static readonly List<Coroutine> coroutines = new List<Coroutine>();
        private static double time;
        private static double fixedTime;
        private static int frameCount;
        internal static bool quitRequested;
        internal static KeyCode keyDown;

        public static void Step(float deltaTime)
        {
            frameCount++;
            time += deltaTime;
            behaviours.RemoveAll(behaviour => behaviour.destroyed);
            foreach (MonoBehaviour behaviour in behaviours.ToArray())
            {
                if (!behaviour.started && Live(behaviour))
                {
                    behaviour.started = true;
                    Send(behaviour, "Start");
                }
            }
            Time.deltaTime = FixedStep;
            while (fixedTime + FixedStep <= time + 1e-9)
            {
                fixedTime += FixedStep;
                SendAll("FixedUpdate");
            }
            Time.deltaTime = deltaTime;
            SendAll("Update");
            keyDown = KeyCode.None;
            foreach (Coroutine coroutine in coroutines.ToArray())
            {
                if (!(coroutine.waitFor is WaitForEndOfFrame) && coroutine.frame < frameCount && time >= coroutine.resumeAt
                    && !(coroutine.waitFor is Coroutine inner && !inner.done))
                {
                    Advance(coroutine);
                }
            }
            foreach (Coroutine coroutine in coroutines.ToArray())
            {
                if (coroutine.waitFor is WaitForEndOfFrame)
                {
                    Advance(coroutine);
                }
            }
            coroutines.RemoveAll(coroutine => coroutine.done);
            if (quitRequested && !HasQuit)
            {
                SendAll("OnApplicationQuit");
                HasQuit = true;
            }
        }

        /// <summary>
        /// A click on a button: an exception is logged and the loop goes on.
        /// </summary>
        public static void Click(Action action)
        {
            try
            {
                action();
            }
            catch (Exception exception)
            {
                Debug.LogError(exception);
            }
        }

        /// <summary>
        /// A key press, seen by Input.GetKeyDown during the next frame.
        /// </summary>
        public static void PressKey(KeyCode key)
        {
            keyDown = key;
        }

        /// <summary>
        /// Destroys every script and starts the clock again, for a new scene.
        /// </summary>
        public static void Reset()
        {
            behaviours.ForEach(behaviour => behaviour.destroyed = true);
            behaviours.Clear();
            coroutines.Clear();
            time = fixedTime = frameCount = 0;
            quitRequested = HasQuit = false;
            keyDown = KeyCode.None;
        }

        internal static void Register(MonoBehaviour behaviour)
        {
            behaviours.Add(behaviour);
            if (behaviour.gameObject.activeSelf)
            {
                Enable(behaviour);
            }
        }

        internal static void Enable(MonoBehaviour behaviour)
        {
            if (!behaviour.awoken)
            {
                behaviour.awoken = true;
                Send(behaviour, "Awake");
            }
            Send(behaviour, "OnEnable");
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(coroutine);
            Advance(coroutine);
            return coroutine;
        }

        private static void Advance(Coroutine coroutine)
        {
            if (coroutine.done || !Live(coroutine.owner))
            {
                return;
            }
            try
            {
                coroutine.done = !coroutine.routine.MoveNext();
            }
            catch (Exception exception)
            {
                Debug.LogError(exception);
                coroutine.done = true;
            }
            if (coroutine.done)
            {
                return;
            }
            coroutine.waitFor = coroutine.routine.Current;
            coroutine.frame = frameCount;
            coroutine.resumeAt = time + (coroutine.waitFor is WaitForSeconds wait ? wait.seconds : 0);
            if (coroutine.waitFor is IEnumerator nested)
            {
                coroutine.waitFor = StartCoroutine(coroutine.owner, nested);
            }
        }

        private static bool Live(MonoBehaviour behaviour)
        {
            return !behaviour.destroyed && behaviour.gameObject.activeSelf;
        }

        private static void SendAll(string message)
        {
            foreach (MonoBehaviour behaviour in behaviours.ToArray())
            {
                if (behaviour.started || message == "OnApplicationQuit")
                {
                    Send(behaviour, message);
                }
            }
        }

        // Messages are found by name whatever their access; an exception is logged.
        private static void Send(MonoBehaviour behaviour, string message)
        {
            MethodInfo method = behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            if (method == null || !Live(behaviour))
            {
                return;
            }
            try
            {
                method.Invoke(behaviour, null);
            }
            catch (TargetInvocationException exception)
            {
                Debug.LogError(exception.InnerException);
            }
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }

    public enum KeyCode
    {
        None = 0,
        Escape = 27
    }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key)
        {
            return Player.keyDown == key;
        }
    }

    public static class Application
    {
        // The Data folder in the working folder, so gp.lock sits in the working folder.
        public static string dataPath
        {
            get { return Directory.GetCurrentDirectory() + "/Data"; }
        }

        public static void Quit()
        {
            Player.quitRequested = true;
        }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed starting values, whereas Unity reports the real window and display.
        /// </summary>
        public static int width { get; private set; } = 1920;
        public static int height { get; private set; } = 1080;
        public static bool fullScreen { get; private set; } = true;

        /// <summary>
        /// The values change at once here; Unity applies a resolution change at the end of the
        /// frame.
        /// </summary>
        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
            fullScreen = fullscreen;
            Debug.Log("Screen: " + width + " x " + height + (fullscreen ? ", full screen" : ", windowed"));
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.WriteLine("Error: " + message);
        }
    }

    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 zero
        {
            get { return new Vector2(0f, 0f); }
        }

        public static Vector2 Lerp(Vector2 a, Vector2 b, float t)
        {
            t = Mathf.Clamp01(t);
            return new Vector2(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t);
        }
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a = 1f)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }

    public struct GradientColorKey
    {
        public Color color;
        public float time;

        public GradientColorKey(Color color, float time)
        {
            this.color = color;
            this.time = time;
        }
    }

    public class Gradient
    {
        public GradientColorKey[] colorKeys;

        /// <summary>
        /// Linear between the keys; before the first key, and for a NaN, the first colour.
        /// </summary>
        public Color Evaluate(float time)
        {
            GradientColorKey previous = colorKeys[0];
            if (!(time > previous.time))
            {
                return previous.color;
            }
            foreach (GradientColorKey key in colorKeys)
            {
                if (time <= key.time)
                {
                    float t = (time - previous.time) / (key.time - previous.time);
                    Color a = previous.color;
                    Color b = key.color;
                    return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
                }
                previous = key;
            }
            return previous.color;
        }
    }

    public static class Mathf
    {
        // Halves to even, as Unity's.
        public static int RoundToInt(float f)
        {
            return (int)Math.Round(f);
        }

        /// <summary>
        /// With no values this throws, while Unity's Mathf.Max and Min return 0 for an empty array.
        /// </summary>
        public static float Max(params float[] values)
        {
            float max = values[0];
            foreach (float value in values)
            {
                max = Math.Max(max, value);
            }
            return max;
        }

        public static float Min(params float[] values)
        {
            float min = values[0];
            foreach (float value in values)
            {
                min = Math.Min(min, value);
            }
            return min;
        }

        // A NaN passes through, as in Unity.
        public static float Clamp01(float value)
        {
            return value < 0f ? 0f : value > 1f ? 1f : value;
        }
    }

    public struct Rect
    {
        public float x;
        public float y;
        public float width;
        public float height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }
    }

    public enum TextureFormat
    {
        RGB24 = 3
    }

    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
        // RGB, three bytes a pixel, the bottom row first as in Unity.
        internal byte[] pixels;

        protected Texture(int width, int height)
        {
            this.width = width;
            this.height = height;
            pixels = new byte[width * height * 3];
        }
    }

    public class RenderTexture : Texture
    {
        public static RenderTexture active;

        /// <summary>
        /// The depth argument is ignored: no depth buffer exists, unlike in Unity, and the colour
        /// buffer stays blank.
        /// </summary>
        public RenderTexture(int width, int height, int depth) : base(width, height)
        {
        }
    }

    public class Texture2D : Texture
    {
        /// <summary>
        /// The format and mip-chain arguments are ignored, unlike in Unity; no mipmaps are made.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain) : base(width, height)
        {
        }

        /// <summary>
        /// Copies the source rectangle of RenderTexture.active to destX, destY, cut to both sizes.
        /// </summary>
        public void ReadPixels(Rect source, int destX, int destY)
        {
            RenderTexture from = RenderTexture.active;
            int columns = Math.Min(Math.Min((int)source.width, from.width - (int)source.x), width - destX);
            for (int row = 0; row < (int)source.height && row + (int)source.y < from.height && row + destY < height; row++)
            {
                Array.Copy(from.pixels, (((row + (int)source.y) * from.width) + (int)source.x) * 3, pixels, (((row + destY) * width) + destX) * 3, columns * 3);
            }
        }

        public void Apply()
        {
            // Nothing to upload: there is no graphics card here.
        }

        public byte[] EncodeToPNG()
        {
            using (MemoryStream stream = new MemoryStream())
            {
                new ImageWriter().WritePng(pixels, width, height, ColorComponents.RedGreenBlue, stream);
                return stream.ToArray();
            }
        }
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    public class HideInInspector : Attribute
    {
    }
}

namespace UnityEngine.SceneManagement
{
    // ApplyFullscreen names this namespace; no other scene is ever loaded here.
    public static class SceneManager
    {
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }

    public class Image : Component
    {
        public Color color;
    }

    public class RawImage : Component
    {
        public Texture texture;
    }

    public class Button : Component
    {
    }

    public static class LayoutRebuilder
    {
        public static void ForceRebuildLayoutImmediate(RectTransform layoutRoot)
        {
            // There is no layout engine to run: the rebuild is logged.
            Debug.Log("Layout rebuilt: " + layoutRoot.gameObject.name);
        }
    }
}
