/*
 * Each test boots intro in the new folder Escena makes, clicks drawn items by their text, and
 * checks the drawn texts, the cfg rows and the printed engine output. A later Arrancar in the same
 * test reloads intro over the database the first run created.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

// The intro scene: the first launch, the start menu and the options.
public class Intro : Escena
{
    Dibujo Deslizador(int n) { return Motor.dibujos.Where(d => d.tipo == "slider").ElementAt(n); }

    [Fact]
    public void PrimerArranqueMuestraOpcionesAntesDelMenu()
    {
        // The folder is new, so OpenDB creates the database, and the options come before the menu.
        Arrancar();
        Assert.True(Dibujado("Idioma"));
        Assert.False(Dibujado("1 jugador"));
        Pulsar("Inglés");
        Pulsar("OK");
        Assert.True(Dibujado("1 player"));
        Assert.False(Dibujado("Language"));

        // The database exists now, so intro goes straight to the menu, still in English.
        Arrancar();
        Assert.True(Dibujado("1 player"));
    }

    [Fact]
    public void ConfirmarSinMenuIntroCierraOpciones()
    {
        Arrancar();
        GameObject.Find("MenuIntro").name = "Opciones";
        Pulsar("Aceptar");
        Assert.False(Dibujado("Idioma"));
    }

    [Fact]
    public void MenuGuardaJugadoresYSale()
    {
        Arrancar();
        Pulsar("Aceptar");
        Pulsar("2 jugadores");
        Assert.Contains("scene campojuego", salida);
        Assert.Equal("2", Cfg("numPlayers"));
        Assert.Contains("android muestraPubli", salida);

        Arrancar();
        Pulsar("1 jugador");
        Assert.Equal("1", Cfg("numPlayers"));

        Arrancar();
        dbAccess db = Bd();
        Pulsar("Salir");
        Assert.Equal("quit", salida.Last());
        Assert.True(Motor.terminado);
        // Salir closed the database, and CloseDB leaves a null connection, so any later query
        // throws.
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

        // A click a quarter of the way along the second slider stores 4 balls a match.
        Pulsar(Deslizador(1), 0.25f);
        Assert.Equal("4", Cfg("bolaspartido"));
        Assert.True(Dibujado(">4<"));

        Pulsar("OK");
        Assert.True(Dibujado("1 player"));
    }
}
