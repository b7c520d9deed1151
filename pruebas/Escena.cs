using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The scenes as the start builds them, driven by the start's typed commands, in a new folder.
public abstract class Escena
{
    protected List<string> salida = new List<string>();

    protected Escena()
    {
        Directory.SetCurrentDirectory(Directory.CreateTempSubdirectory().FullName);
        Motor.salida = salida.Add;
        Time.time = 0;
        Inicio.Registrar();
    }

    protected void Arrancar()
    {
        Motor.Cargar("intro");
        Inicio.Orden("frames 1");
    }

    protected bool Dibujado(string texto) { return Motor.dibujos.Any(d => d.texto == texto); }

    // A click at a fraction of the width of the drawn item, the frame that takes it and the next.
    internal void Pulsar(Dibujo d, float fraccion = 0.5f)
    {
        Inicio.Orden(string.Format(CultureInfo.InvariantCulture, "click {0} {1}", d.rect.x + d.rect.width * fraccion, d.rect.y + d.rect.height / 2));
        Inicio.Orden("frames 2");
    }

    protected void Pulsar(string texto) { Pulsar(Motor.dibujos.Last(d => d.texto == texto)); }

    protected dbAccess Bd() { return GameObject.Find("BBDD_Prefrabs").GetComponent<dbAccess>(); }

    protected string Cfg(string id) { return ((string[])Bd().SingleSelectWhere("cfg", "valorcfg", "idcfg='" + id + "'", "", "")[0])[0]; }
}
