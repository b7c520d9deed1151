// The start: it does Unity's part for the game. It builds the scenes in code (there are no scene
// files), loads intro, then runs the typed commands from standard input, one a line:
//   click X Y   a tap for the next frame's GUI, origin top left
//   frames N    runs N frames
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
        Motor.escenas["campojuego"] = Comunes;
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
            Motor.click = new Vector2(float.Parse(p[1], CultureInfo.InvariantCulture), float.Parse(p[2], CultureInfo.InvariantCulture));
        }
        else if (p.Length == 2 && p[0] == "frames")
        {
            for (int i = int.Parse(p[1]); i > 0 && !Motor.terminado; i--) Motor.Frame();
        }
        else if (p.Length > 0)
        {
            Console.WriteLine("commands: click X Y | frames N");
        }
    }
}
