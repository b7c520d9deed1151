using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The intro scene as the start builds it, driven by the start's typed commands, in a new folder.
public class Intro
{
    List<string> salida = new List<string>();

    public Intro()
    {
        Directory.SetCurrentDirectory(Directory.CreateTempSubdirectory().FullName);
        Motor.salida = salida.Add;
        Inicio.Registrar();
    }

    void Arrancar()
    {
        Motor.Cargar("intro");
        Inicio.Orden("frames 1");
    }

    bool Dibujado(string texto) { return Motor.dibujos.Any(d => d.texto == texto); }

    // A click at a fraction of the width of the drawn item, the frame that takes it and the next.
    void Pulsar(Dibujo d, float fraccion = 0.5f)
    {
        Inicio.Orden(string.Format(CultureInfo.InvariantCulture, "click {0} {1}", d.rect.x + d.rect.width * fraccion, d.rect.y + d.rect.height / 2));
        Inicio.Orden("frames 2");
    }

    void Pulsar(string texto) { Pulsar(Motor.dibujos.Last(d => d.texto == texto)); }

    Dibujo Deslizador(int n) { return Motor.dibujos.Where(d => d.tipo == "slider").ElementAt(n); }

    string Cfg(string id)
    {
        dbAccess db = GameObject.Find("BBDD_Prefrabs").GetComponent<dbAccess>();
        return ((string[])db.SingleSelectWhere("cfg", "valorcfg", "idcfg='" + id + "'", "", "")[0])[0];
    }

    [Fact]
    public void PrimerArranqueMuestraOpcionesAntesDelMenu()
    {
        Arrancar();
        Assert.True(Dibujado("Idioma"));
        Assert.False(Dibujado("1 jugador"));
        Pulsar("Inglés");
        Pulsar("OK");
        Assert.True(Dibujado("1 player"));
        Assert.False(Dibujado("Language"));

        Arrancar();
        Assert.True(Dibujado("1 player"));
    }

    [Fact]
    public void MenuGuardaJugadoresYSale()
    {
        Arrancar();
        Pulsar("Aceptar");
        Pulsar("2 jugadores");
        Assert.Equal("scene campojuego", salida.Last());
        Assert.Equal("2", Cfg("numPlayers"));
        Assert.Contains("android muestraPubli", salida);

        Arrancar();
        Pulsar("1 jugador");
        Assert.Equal("1", Cfg("numPlayers"));

        Arrancar();
        dbAccess db = GameObject.Find("BBDD_Prefrabs").GetComponent<dbAccess>();
        Pulsar("Salir");
        Assert.Equal("quit", salida.Last());
        Assert.True(Motor.terminado);
        Assert.ThrowsAny<Exception>(() => db.SingleSelectWhere("cfg", "valorcfg", "1=1", "", ""));
    }

    [Fact]
    public void OpcionesGuardanIdiomaSonidoYBolas()
    {
        Arrancar();
        Pulsar("Aceptar");
        Pulsar("Opciones");
        Pulsar("Inglés");
        Assert.True(Dibujado("Language"));
        Assert.True(Dibujado("Sound"));
        Assert.Equal("EN", Cfg("idioma"));

        Pulsar(Deslizador(0), 0.5f);
        Assert.Equal("0.5", Cfg("sound"));
        Assert.Equal(0.5f, AudioListener.volume);

        Pulsar(Deslizador(1), 0.25f);
        Assert.Equal("4", Cfg("bolaspartido"));
        Assert.True(Dibujado(">4<"));

        Pulsar("OK");
        Assert.True(Dibujado("1 player"));
    }
}
