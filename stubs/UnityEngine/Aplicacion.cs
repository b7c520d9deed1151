// Stand-in for Unity's Application, Resources, audio, camera, Android bridge, time, screen and input
// (the engine is not rebuilt here). The advert calls to the Android activity are printed, no ad
// service is reached.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Application
    {
        // The folder the game runs in.
        public static string persistentDataPath { get { return System.IO.Directory.GetCurrentDirectory(); } }
        // The scene is replaced at the end of the frame.
        public static void LoadLevel(string name) { Motor.nivel = name; }
        public static void Quit() { Motor.salir = true; }
    }

    public static class Resources
    {
        internal static Dictionary<string, Object> prefabs = new Dictionary<string, Object>();

        public static Object Load(string path)
        {
            Object o;
            return prefabs.TryGetValue(path, out o) ? o : null;
        }
    }

    public class AudioClip : Object { }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public void Play() { Motor.salida("play " + (clip == null ? "" : clip.name)); }
        public void Stop() { Motor.salida("stop " + (clip == null ? "" : clip.name)); }
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    public class Camera : Component
    {
        public static Camera main
        {
            get
            {
                foreach (GameObject o in Motor.escena)
                    if (o.activoEnJerarquia && o.GetComponent<Camera>() != null) return o.GetComponent<Camera>();
                return null;
            }
        }

        // The camera looks straight down on the table from 20 units up, 20 pixels a unit, with the
        // screen's centre over the origin, screen right along -x and screen up along -z.
        public Ray ScreenPointToRay(Vector3 position)
        {
            return new Ray { origen = new Vector3((Screen.width / 2 - position.x) / 20, 20, (Screen.height / 2 - position.y) / 20), direccion = new Vector3(0, -1, 0) };
        }
    }

    public class AndroidJavaObject : System.IDisposable
    {
        public T GetStatic<T>(string fieldName) { return (T)(object)new AndroidJavaObject(); }
        public void CallStatic(string methodName, params object[] args) { Motor.salida("android " + methodName); }
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) { }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get { return 0.02f; } }
    }

    public static class Screen
    {
        public static int width { get { return 800; } }
        public static int height { get { return 480; } }
    }

    public static class Input
    {
        internal static List<Touch> toques = new List<Touch>();
        public static int touchCount { get { return toques.Count; } }
        public static Touch GetTouch(int index) { return toques[index]; }
        public static Vector3 mousePosition { get; internal set; }
    }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
        public TouchPhase phase;
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
}
