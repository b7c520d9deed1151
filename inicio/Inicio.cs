// The start: it does Unity's part for the game. It builds the scenes in code (there are no scene
// files), loads intro, then runs the typed commands from standard input, one a line:
//   click X Y                  a tap for the next frame's GUI, origin top left
//   touch FINGER PHASE X Y     a touch for the next frame, origin bottom left, as Input gives it
//   frames N                   runs N frames
//   show NAME                  an object's world position, euler angles, scale and whether it is active
using System;
using System.Globalization;
using System.Reflection;
using UnityEngine;

public static class Inicio
{
    public static void Main()
    {
        Registrar();
        Motor.Cargar("intro");
        string linea;
        while (!Motor.terminado && (linea = Console.ReadLine()) != null)
        {
            Orden(linea);
        }
    }

    public static void Registrar()
    {
        Motor.escenas["intro"] = delegate
        {
            Comunes();
            GameObject menu = new GameObject("MenuIntro");
            Poner<MenuIntro>(menu);
            Poner<opcionesSrc>(menu);
        };
        Motor.escenas["campojuego"] = Campo;
    }

    // A small table under the camera (20 pixels a unit, screen right along -x, screen up along -z):
    // the field from x -16 to 16 and z -6 to 6 with its walls, GolAzul at -x and GolRojo at +x,
    // each keeper in front of its goal, two rods a side and a keeper button at each screen edge.
    static void Campo()
    {
        Comunes();
        Poner<controlEclipse>(GameObject.Find("Main Camera"));
        Poner<controljugador>(new GameObject("control_prefrab"));
        Bola();
        Resources.prefabs["prefrabs/ball_prefrab"] = Fuera(Bola());
        GameObject flecha = Objeto("flecha_prefrab", null, 0, 1, 0);
        flecha.Agregar<Renderer>().enabled = false;
        Poner<textureoffset>(flecha);
        Caja("Campo", null, 0, 0, -0.5f, 0, 32, 1, 12);
        foreach (int lado in new[] { -1, 1 })
        {
            Caja("Banda", null, 0, 0, 1, 6.5f * lado, 34, 2, 1);
            Caja("Banda", null, 0, 16.5f * lado, 1, 4.5f, 1, 2, 3);
            Caja("Banda", null, 0, 16.5f * lado, 1, -4.5f, 1, 2, 3);
        }
        Caja("GolAzul", null, 10, -16.5f, 1, 0, 1, 2, 6).collider.isTrigger = true;
        Caja("GolRojo", null, 10, 16.5f, 1, 0, 1, 2, 6).collider.isTrigger = true;
        Caja("Portero_R", null, 0, -14, 1.5f, 0, 1, 3, 1);
        Caja("Portero_A", null, 0, 14, 1.5f, 0, 1, 3, 1);
        Caja("BotonA", new GameObject("ControlPA"), 9, 19, 0.5f, 0, 1, 1, 2);
        Caja("BotonR", new GameObject("ControlPR"), 9, -19, 0.5f, 0, 1, 1, 2);
        Barra("pivotejug_prefrab", -11, 2, 0);
        Barra("pivotejug_prefrab", 5, 2, 0);
        Barra("pivotejug_R_prefrab", -5, -2, 180);
        Barra("pivotejug_R_prefrab", 11, -2, 180);
        Objeto("nuevaBolaGolAzul", null, 3.5f, 0.5f, 2);
        Objeto("nuevaBolaGolRojo", null, -3.5f, 0.5f, -2);
    }

    static GameObject Bola()
    {
        GameObject bola = Objeto("ball_prefrab", null, 0, 0.5f, 0);
        bola.capa = 8;
        bola.Agregar<Rigidbody>();
        bola.Agregar<Collider>();
        Poner<colisionbola>(bola);
        Objeto("bola", bola, 0, 0, 0).Agregar<Renderer>();
        return bola;
    }

    // A prefab stays out of the scene.
    static GameObject Fuera(GameObject o)
    {
        Motor.escena.Remove(o);
        foreach (Transform hijo in o.transform) Fuera(hijo.gameObject);
        return o;
    }

    // A rod: the area turns in y, its pivot tilts in z, the figure hangs from the pivot and a held
    // ball sits on the toque, in front of the figure.
    static void Barra(string pivote, float x, float z, float giro)
    {
        GameObject area = Objeto("area", null, x, 0, z);
        area.transform.angulos = new Vector3(0, giro, 0);
        GameObject p = Objeto(pivote, area, 0, 2, 0);
        Caja("jugador", p, 9, 0, -0.5f, 0, 1, 3, 1);
        Objeto("toque", area, -1.5f, 0.5f, 0);
    }

    static GameObject Objeto(string nombre, GameObject padre, float x, float y, float z)
    {
        GameObject o = new GameObject(nombre);
        if (padre != null) o.transform.Colgar(padre.transform);
        o.transform.posLocal = new Vector3(x, y, z);
        return o;
    }

    // An object with a collider of its scale.
    static GameObject Caja(string nombre, GameObject padre, int capa, float x, float y, float z, float ancho, float alto, float fondo)
    {
        GameObject o = Objeto(nombre, padre, x, y, z);
        o.capa = capa;
        o.transform.escala = new Vector3(ancho, alto, fondo);
        o.Agregar<Collider>();
        return o;
    }

    // What both scenes hold.
    static void Comunes()
    {
        GameObject bbdd = new GameObject("BBDD_Prefrabs");
        Poner<dbAccess>(bbdd);
        Poner<MainBBDD>(bbdd);
        GameObject camara = new GameObject("Main Camera");
        Poner<Camera>(camara);
        Poner<AudioSource>(camara);
    }

    // The inspector's values: each public skin, texture and clip gets a blank placeholder.
    static T Poner<T>(GameObject o) where T : Component, new()
    {
        T c = o.Agregar<T>();
        foreach (FieldInfo f in typeof(T).GetFields())
        {
            if (f.FieldType == typeof(GUISkin)) f.SetValue(c, new GUISkin { name = f.Name, customStyles = new GUIStyle[11] });
            if (f.FieldType == typeof(Texture)) f.SetValue(c, new Texture { name = f.Name });
            if (f.FieldType == typeof(AudioClip)) f.SetValue(c, new AudioClip { name = f.Name });
        }
        return c;
    }

    public static void Orden(string linea)
    {
        string[] p = linea.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        if (p.Length == 3 && p[0] == "click")
        {
            Motor.click = new Vector2(Numero(p[1]), Numero(p[2]));
        }
        else if (p.Length == 5 && p[0] == "touch")
        {
            Touch t = new Touch { fingerId = int.Parse(p[1]), phase = Enum.Parse<TouchPhase>(p[2], true), position = new Vector2(Numero(p[3]), Numero(p[4])) };
            Input.toques.Add(t);
            Input.mousePosition = t.position;
        }
        else if (p.Length == 2 && p[0] == "frames")
        {
            for (int i = int.Parse(p[1]); i > 0 && !Motor.terminado; i--) Motor.Frame();
        }
        else if (p.Length > 1 && p[0] == "show")
        {
            string nombre = linea.Trim().Substring(4).Trim();
            GameObject o = Motor.escena.Find(g => g.name == nombre);
            Motor.salida(o == null ? "no " + nombre : string.Format("{0} position {1} euler {2} scale {3} active {4}", nombre, Texto(o.transform.position), Texto(o.transform.localEulerAngles), Texto(o.transform.localScale), o.activoEnJerarquia));
        }
        else if (p.Length > 0)
        {
            Console.WriteLine("commands: click X Y | touch FINGER PHASE X Y | frames N | show NAME");
        }
    }

    static float Numero(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

    static string Texto(Vector3 v) { return string.Format(CultureInfo.InvariantCulture, "{0:0.##},{1:0.##},{2:0.##}", v.x, v.y, v.z); }
}
