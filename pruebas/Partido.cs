/*
 * Each test seeds Random.azar, starts a match through the intro menu and drives it with typed
 * touches and frames. It then checks positions, the ball's velocity, the printed engine output and
 * what the GUI drew. Touches map onto the table through the camera stub: world x is (400 - px) /
 * 20 and world z is (240 - py) / 20, so px 500, py 280 is x -5, z -2.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The match in campojuego. The seed decides the kick-off spot: 1 the blue one, 2 the red.
public class Partido : Escena
{
    GameObject bola;

    void Jugar(string boton, int semilla, string bolas = "5")
    {
        // The seed is set before anything runs, so the match's random choices, the kick-off spot
        // first, follow it.
        Random.azar = new System.Random(semilla);
        Arrancar();
        Pulsar("Aceptar");
        // This is written after Aceptar, once the database exists, and before the player button
        // loads campojuego.
        Bd().UpdateValues("cfg", "valorcfg", bolas, "idcfg='bolaspartido'");
        Pulsar(boton);
        // Pulsar runs two frames, so the field scene that replaced intro at the end of the click
        // frame is built by now.
        bola = GameObject.Find("ball_prefrab");
    }

    // The touches of one frame.
    void Tocar(params string[] toques)
    {
        foreach (string t in toques) Inicio.Orden("touch " + t);
        Inicio.Orden("frames 1");
    }

    static Transform Objeto(string nombre) { return GameObject.Find(nombre).transform; }

    void Lanzar(float x, float z, float vx)
    {
        bola.transform.position = new Vector3(x, 0.5f, z);
        bola.rigidbody.velocity = new Vector3(vx, 0, 0);
    }

    [Fact]
    public void SaqueEnUnJugador()
    {
        Jugar("1 jugador", 1);
        Assert.Null(GameObject.Find("BotonR"));
        Assert.Equal(Objeto("nuevaBolaGolAzul").position, bola.transform.position);
        Assert.Contains("play pito", salida);
        Assert.Equal("android ocultaPubli", salida.Last());
    }

    [Fact]
    public void TiroDeUnaBarraRojaEnDosJugadores()
    {
        Jugar("2 jugadores", 2);
        // Px 500, py 280 is x -5, z -2, on the red rod nearest GolAzul; moving to px 550 drags 2.5
        // units toward -x.
        Tocar("1 began 500 280");
        Tocar("1 moved 550 280");
        Tocar("1 moved 550 280");
        // Barra adds the pivot to the area before the toque, so the area's first child is the
        // pivot.
        Transform pivote = bola.transform.parent.parent.Cast<Transform>().First();
        Assert.Equal("toque", bola.transform.parent.name);
        Assert.False(bola.activoEnJerarquia);
        Assert.Equal(315, pivote.localEulerAngles.z, 3);
        Assert.True(Objeto("flecha_prefrab").renderer.enabled);
        Assert.Equal(5, Objeto("flecha_prefrab").localScale.x);

        // After the release and one more frame, the ball is free and the pivot upright, and the
        // shot, away from the drag, runs along +x.
        Tocar("1 ended 550 280");
        Inicio.Orden("frames 1");
        Assert.Null(bola.transform.parent);
        Assert.Equal("play boing", salida.Last());
        Assert.Equal(0, pivote.localEulerAngles.z);
        Inicio.Orden("frames 10");
        Assert.Equal(15, bola.rigidbody.velocity.x, 3);
        Assert.Equal(0, bola.rigidbody.velocity.z, 3);
    }

    [Fact]
    public void PorterosSiguenAlDedoDeSuLado()
    {
        Jugar("2 jugadores", 1);
        // Finger 1 at px 20 is world x 19, over BotonA; finger 2 at px 780 is x -19, over BotonR.
        Tocar("1 began 20 240", "2 began 780 240");
        Tocar("1 moved 20 200", "2 moved 780 400");
        Assert.Equal(4.5f - 7 * 35 / 134f, Objeto("Portero_A").position.z, 3);
        Assert.Equal(Objeto("Portero_A").position.z, Objeto("BotonA").position.z);
        // Finger 2 moved to py 400, world z -8, past the field's edge, and the red keeper is
        // expected to stay at -4.5.
        Assert.Equal(-4.5f, Objeto("Portero_R").position.z);
    }

    [Fact]
    public void PorteroRojoVaHaciaElTiroQueAunAsiEntra()
    {
        Jugar("1 jugador", 1);
        bola.transform.position = new Vector3(-9.5f, 0.5f, 2);
        Objeto("Portero_R").position = new Vector3(-14, 1.5f, -4.5f);
        // Px 620, py 200 is x -11, z 2, on the blue rod; dragging to px 570 pulls toward +x, so
        // the shot heads for GolAzul.
        Tocar("1 began 620 200");
        Tocar("1 moved 570 200");
        Tocar("1 moved 570 200");
        for (int i = 0; i < 3; i++)
        {
            Inicio.Orden("frames 1");
            Assert.True(Objeto("GolAzul").collider.isTrigger);
        }
        salida.Clear();
        Tocar("1 ended 570 200");
        Inicio.Orden("frames 1");
        // One frame after the shot, the keeper has left -4.5 toward the ball's line, but only
        // slightly.
        Assert.InRange(Objeto("Portero_R").position.z, -4.3f, -3.5f);

        Inicio.Orden("frames 20");
        Assert.Contains("android muestraPubli", salida);
        Assert.DoesNotContain("play rebote", salida);
        Assert.True(Dibujado("GOL"));
        // Twenty frames on, it is still short of z 2, the ball never struck it, and the goal
        // counted.
        Assert.InRange(Objeto("Portero_R").position.z, -3.5f, 1);
    }

    [Theory]
    [InlineData(2, true)]
    [InlineData(1, false)]
    public void ReboteYBarraRojaQueFrena(int semilla, bool frena)
    {
        Jugar("2 jugadores", 1);
        controljugador control = Objeto("control_prefrab").GetComponent<controljugador>();
        control.fuerza = true;
        control.hastaFuerza = 100;
        // A push down into the field floor must not count as a rebound: fuerza stays set and no
        // rebote plays.
        bola.rigidbody.velocity = new Vector3(0, -1, 0);
        Inicio.Orden("frames 1");
        Assert.True(control.fuerza);
        Assert.DoesNotContain("play rebote", salida);

        Random.azar = new System.Random(semilla);
        // From x -3 at 10 units a second toward -x, the ball reaches the red figure at x -5 within
        // 8 frames, and the stub then zeroes its x speed.
        bola.transform.position = new Vector3(-3, 0.5f, -2);
        bola.rigidbody.velocity = new Vector3(-10, 0, 1);
        Inicio.Orden("frames 8");
        Assert.Equal("play rebote", salida.Last());
        Assert.False(control.fuerza);
        // The seed decides whether the rod also stops the sideways speed: seed 2 brakes it to 0,
        // and seed 1 leaves it at 1.
        Assert.Equal(frena ? 0 : 1, bola.rigidbody.velocity.z);
        Assert.Equal(0, bola.rigidbody.velocity.x);
    }

    [Theory]
    [InlineData(4, true)]
    [InlineData(2, false)]
    public void BarraRojaCogeLaBolaParadaYPasaOTira(int semilla, bool tira)
    {
        Jugar("1 jugador", semilla);
        Transform area = bola.transform.parent.parent;
        Assert.Equal("toque", bola.transform.parent.name);
        float giro = area.localEulerAngles.y;
        Inicio.Orden("frames 1");
        // While the computer holds the ball, the area turns 2 degrees a frame.
        Assert.Equal(giro + 2, area.localEulerAngles.y, 3);

        for (int i = 0; i < 400 && bola.transform.parent != null; i++) Inicio.Orden("frames 1");
        Assert.Equal("play boing", salida.Last());
        float escala = Objeto("flecha_prefrab").localScale.x;
        Inicio.Orden("frames 1");
        Vector3 rumbo = -(area.Cast<Transform>().First().right);
        // The kick runs along the pivot's -right at 0.3 times the arrow's scale, so a full scale
        // of 5 gives a speed of 1.5.
        Assert.Equal(rumbo.x * 0.3f * escala, bola.rigidbody.velocity.x, 3);
        Assert.Equal(rumbo.z * 0.3f * escala, bola.rigidbody.velocity.z, 3);
        if (tira) Assert.Equal(5, escala); else Assert.InRange(escala, 2, 4);
    }

    [Fact]
    public void GolesPanelYFinDelPartido()
    {
        Jugar("2 jugadores", 1, "2");
        salida.Clear();
        // At x -15.4 and -10 a second, one 0.02 s frame puts the ball at -15.6, beside the GolAzul
        // trigger spanning x -17 to -16, so the goal comes in that frame.
        Lanzar(-15.4f, 2, -10);
        Inicio.Orden("frames 1");
        Assert.Equal(new[] { "android muestraPubli", "stop pito", "play gol" }, salida.Take(3));
        Assert.True(Dibujado("GOL"));
        Assert.False(bola);
        Inicio.Orden("frames 120");
        // After 120 frames the panel is printed, and the GolAzul goal shows 1 at x 159, while 589
        // still shows 0.
        Assert.Contains("  label 159,142 62x29 1", salida);
        Assert.Contains("  label 589,142 62x29 0", salida);
        Assert.Contains("  label 389,142 62x29 1", salida);
        Assert.True(Dibujado("Bolas restantes"));

        salida.Clear();
        Pulsar("Continuar");
        bola = GameObject.Find("ball_prefrab");
        // After a goal in GolAzul, the next kick-off is from nuevaBolaGolRojo.
        Assert.Equal(Objeto("nuevaBolaGolRojo").position, bola.transform.position);
        Assert.Equal(new[] { "android ocultaPubli", "play pito" }, salida.Take(2));

        Lanzar(15.4f, 2, 10);
        // The second goal, in GolRojo, turns 589 to 1, and with both balls played the match ends
        // with no Continuar.
        Inicio.Orden("frames 125");
        Assert.Contains("  label 589,142 62x29 1", salida);
        Assert.True(Dibujado("Fin del partido"));
        Assert.False(Dibujado("Continuar"));
        Pulsar("Salir");
        Assert.Contains("scene intro", salida);
    }

    [Fact]
    public void FlechaDesplazaSuTexturaYSeColocaEnElObjetivo()
    {
        Jugar("2 jugadores", 1);
        Transform flecha = Objeto("flecha_prefrab");
        Assert.Equal(-Time.time * 0.5f, flecha.renderer.material.desplazamiento.x, 4);

        textureoffset marcador = flecha.GetComponent<textureoffset>();
        marcador.target = GameObject.Find("Portero_A");
        Inicio.Orden("frames 1");
        Assert.Equal(Objeto("Portero_A"), flecha.parent);
        // The arrow hangs on Portero_A at x 14, y 1, turned 180 about z and shown, and its target
        // is cleared after one use.
        Assert.Equal(14, flecha.position.x, 3);
        Assert.Equal(1, flecha.position.y, 3);
        Assert.Equal(180, flecha.localEulerAngles.z);
        Assert.True(flecha.renderer.enabled);
        Assert.Null(marcador.target);
    }
}
