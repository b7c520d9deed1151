// Stand-in for Unity's player loop (the engine is not rebuilt here): loads a scene that the start
// builds in code, sends the scripts their messages each frame, runs one physics step and keeps what
// the GUI draws.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal class Dibujo
    {
        internal string tipo, texto;
        internal Rect rect;

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "{0} {1:0.#},{2:0.#} {3:0.#}x{4:0.#} {5}", tipo, rect.x, rect.y, rect.width, rect.height, texto);
        }
    }

    internal static class Motor
    {
        internal static List<GameObject> escena = new List<GameObject>();
        internal static Dictionary<string, System.Action> escenas = new Dictionary<string, System.Action>(System.StringComparer.OrdinalIgnoreCase);
        internal static System.Action<string> salida = System.Console.WriteLine;
        internal static List<Object> porDestruir = new List<Object>();
        internal static List<Dibujo> dibujos = new List<Dibujo>();
        internal static Vector2? click;
        internal static string nivel;
        internal static bool salir, terminado;
        static List<string> anteriores = new List<string>();
        static HashSet<Component> iniciados = new HashSet<Component>();
        static int frame;

        internal static void Cargar(string nombre)
        {
            foreach (GameObject o in escena.ToArray()) Destruir(o);
            anteriores.Clear();
            salir = terminado = false;
            escenas[nombre]();
            salida("scene " + nombre);
            foreach (MonoBehaviour m in Scripts()) Llamar(m, "Awake", null);
        }

        static MonoBehaviour[] Scripts()
        {
            return escena.Where(o => o.activoEnJerarquia).SelectMany(o => o.componentes).OfType<MonoBehaviour>().ToArray();
        }

        internal static void Frame()
        {
            frame++;
            Time.time += Time.deltaTime;
            foreach (MonoBehaviour m in Scripts())
                if (iniciados.Add(m)) Llamar(m, "Start", null);
            // Unity runs FixedUpdate zero or more times a frame on its fixed timestep, but this
            // stub runs it exactly once a frame, followed by one physics step.
            foreach (MonoBehaviour m in Scripts()) Llamar(m, "FixedUpdate", null);
            Physics.Paso();
            foreach (MonoBehaviour m in Scripts()) Llamar(m, "Update", null);
            dibujos.Clear();
            // Unity may call OnGUI several times a frame, once per GUI event, but here it is
            // called once.
            foreach (MonoBehaviour m in Scripts()) Llamar(m, "OnGUI", null);
            click = null;
            Input.toques.Clear();
            List<string> ahora = dibujos.Select(d => d.ToString()).ToList();
            if (!ahora.SequenceEqual(anteriores))
            {
                salida("frame " + frame + ":");
                foreach (string d in ahora) salida("  " + d);
                anteriores = ahora;
            }
            foreach (Object o in porDestruir)
                if (o is GameObject) Destruir((GameObject)o);
            porDestruir.Clear();
            if (salir)
            {
                foreach (MonoBehaviour m in Scripts()) Llamar(m, "OnApplicationQuit", null);
                salida("quit");
                terminado = true;
            }
            else if (nivel != null)
            {
                string n = nivel;
                nivel = null;
                Cargar(n);
            }
        }

        static void Destruir(GameObject o)
        {
            o.destruido = true;
            escena.Remove(o);
            foreach (Component c in o.componentes) c.destruido = true;
            foreach (Transform hijo in o.transform) Destruir(hijo.gameObject);
        }

        // A message with no parameter is sent without the argument.
        internal static void Llamar(Component c, string mensaje, object arg)
        {
            MethodInfo m = c.GetType().GetMethod(mensaje, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m != null) m.Invoke(c, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : new[] { arg }, null);
        }

        // The first button or slider that holds the click takes it.
        internal static Vector2? Tomar(Rect r)
        {
            Vector2? c = click;
            if (c == null || c.Value.x < r.x || c.Value.x >= r.x + r.width || c.Value.y < r.y || c.Value.y >= r.y + r.height) return null;
            click = null;
            return c;
        }
    }
}
