/*
 * Runs the overlay shown between points of a match. mostrarMenuPausa receives a goal or ECLIPSE
 * event, updates the score, the remaining-ball count and esGolDe, and raises flags that OnGUI acts
 * on. For a goal, OnGUI first scrolls a GOL label upward and then opens the score menu; for
 * ECLIPSE the menu opens at once. The menu's continue button spawns a new ball from Resources at a
 * point chosen by who scored, and the exit button returns to the intro scene. The static Java
 * methods muestraPubli and ocultaPubli are called on the Android activity when the menu appears
 * and when it is left.
 */
using UnityEngine;
using System.Collections;

public class controlEclipse : MonoBehaviour
{
    private MainBBDD mainBBDD;
    public AudioClip pito;
    public AudioClip gol;

    public bool mostrarMenu;
    public bool mostrarGol;

    private bool mostrarBotonContinuar;
    private bool mostrarBotonVolver;

    private bool mostrarBotonFinal;

    /// <summary>
    /// Starts at MainBBDD.bolas and drops by one per goal. At zero, the menu offers only the exit
    /// button and the final text.
    /// </summary>
    private int bolasRestantes;

    /// <summary>
    /// Set to AZUL, ROJO or ECLIPSE by mostrarMenuPausa; the continue button uses it to decide
    /// where a new ball appears.
    /// </summary>
    public  string esGolDe;

    private int golesAzul;
    private int golesRojo;

    public Texture texMenu;
    public Texture texContinuar;
    public Texture texVolver;

    public Rect rGol;
    public Rect rMenu;
    public Rect rGolesAzul;
    public Rect rGolesRojo;
    public Rect rRestantes;
    public Rect rContinuar;
    public Rect rVolver;

    public Rect rBotContinuar;
    public Rect rBotVolver;

    public Rect rLabRestantes;

    private string txContinuar;
    private string txSalir;
    private string txRestantes;
    private string txFinal;

    public GUISkin customSkin;

    /// <summary>
    /// Doubles single quotes so the language value stays inside the quoted SQL literal, e.g. l'x
    /// becomes l''x; null is returned unchanged.
    /// </summary>
    private static string escapaSql(string s)
    {
        return s == null ? s : s.Replace("'", "''");
    }

    void Start()
    {
        esGolDe = string.Empty;
        // rGol.y starts at the screen's vertical centre. OnGUI compares against this value to
        // start the goal sound, and resets rGol.y to it after the animation.
        rGol = new Rect(Screen.width / 2 - 100, Screen.height / 2, 200, 50);
        // A 622x296 panel centred on screen. The score labels, remaining count and both buttons
        // sit at fixed offsets from its corner, and rContinuar and rVolver cover the same area.
        rMenu = new Rect(Screen.width / 2 - 311, Screen.height / 2 - 148, 622, 296);
        rGolesAzul = new Rect(rMenu.x + 70, rMenu.y + 50, 62, 29);
        rGolesRojo = new Rect(rMenu.x + 500, rMenu.y + 50, 62, 29);
        rRestantes = new Rect(rMenu.x + 300, rMenu.y + 50, 62, 29);
        rContinuar = new Rect(Screen.width / 2 - 311, Screen.height / 2 - 148, 622, 296);
        rVolver = new Rect(Screen.width / 2 - 311, Screen.height / 2 - 148, 622, 296);
        rBotContinuar = new Rect(rMenu.x + 150, rMenu.y + 200, 150, 29);
        rBotVolver = new Rect(rMenu.x + 400, rMenu.y + 200, 150, 29);

        rLabRestantes = new Rect(rMenu.x + 225, rMenu.y + 110, 150, 29);

        mainBBDD = GameObject.Find("BBDD_Prefrabs").GetComponent<MainBBDD>();

        // Each caption comes from the first matching row for the current language; a missing row
        // leaves the string null.
        ArrayList resultado = mainBBDD.db.SingleSelectWhere("textos", "texto", "idioma='" + escapaSql(mainBBDD.idioma) + "' and idtexto='btcontinuar'", "", "");
        if (resultado.Count > 0)
        {
            string[] row = (string[])resultado[0];
            txContinuar = row[0];
        }

        resultado = mainBBDD.db.SingleSelectWhere("textos", "texto", "idioma='" + escapaSql(mainBBDD.idioma) + "' and idtexto='btsalir'", "", "");
        if (resultado.Count > 0)
        {
            string[] row = (string[])resultado[0];
            txSalir = row[0];
        }

        resultado = mainBBDD.db.SingleSelectWhere("textos", "texto", "idioma='" + escapaSql(mainBBDD.idioma) + "' and idtexto='txrestantes'", "", "");
        if (resultado.Count > 0)
        {
            string[] row = (string[])resultado[0];
            txRestantes = row[0];
        }

        resultado = mainBBDD.db.SingleSelectWhere("textos", "texto", "idioma='" + escapaSql(mainBBDD.idioma) + "' and idtexto='txFinal'", "", "");
        if (resultado.Count > 0)
        {
            string[] row = (string[])resultado[0];
            txFinal = row[0];
        }

        bolasRestantes = mainBBDD.bolas;
        golesAzul =0;
        golesRojo =0;

        mostrarBotonFinal = false;

    }

    void Update()
    {

    }

    void muestraPublicidad()
    {
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                jo.CallStatic("muestraPubli");
            }
        }

    }

    void ocultaPublicidad()
    {
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                jo.CallStatic("ocultaPubli");
            }
        }

    }


    void OnGUI()
    {
       
            GUI.skin = customSkin;

            if (mostrarGol)
            {
                GUI.Label(rGol, "GOL", GUI.skin.customStyles[1]);
                // This holds only while rGol.y is within 2 px of its start, so the goal clip is
                // started on the first passes. With a 480 px screen, y is 240 and then 238, and
                // both are at or above 238, so the clip restarts twice.
                if (rGol.y >= Screen.height / 2 - 2)
                {
                    Camera.main.audio.Stop();
                    Camera.main.audio.clip = gol;
                    Camera.main.audio.Play();
                }
                // The label moves 2 px per OnGUI call, and OnGUI can run several times per frame,
                // so the speed depends on the number of GUI events. From 240 it takes 120 calls to
                // reach 0.
                rGol.y = rGol.y - 2;
                if (rGol.y <= 0)
                {
                    mostrarGol = false;
                    mostrarMenu = true;
                    rGol.y = Screen.height / 2;
                    // mostrarMenuPausa has already decremented bolasRestantes, so scoring the last
                    // ball leads to the else branch.
                    if (bolasRestantes > 0)
                    {
                        mostrarBotonContinuar = true;
                        mostrarBotonVolver = true;
                    }
                    else
                    {
                        mostrarBotonContinuar = false;
                        mostrarBotonVolver = true;
                        mostrarBotonFinal = true;
                    }

                }
            }

            if (mostrarMenu)
            {
                GUI.DrawTexture(rMenu, texMenu);
                GUI.Label(rGolesAzul, "" + golesAzul, GUI.skin.customStyles[2]);
                GUI.Label(rGolesRojo, "" + golesRojo, GUI.skin.customStyles[2]);
                GUI.Label(rRestantes, "" + bolasRestantes, GUI.skin.customStyles[2]);

                if (mostrarBotonContinuar)
                {
                    GUI.DrawTexture(rContinuar, texContinuar);
                    if (GUI.Button(rBotContinuar, txContinuar))
                    {
                        ocultaPublicidad();
                        mostrarMenu = false;
                        // For ECLIPSE neither branch matches, so the menu closes without creating
                        // a ball.
                        if (esGolDe == "AZUL")
                        {
                            // A blue goal places the new ball at nuevaBolaGolRojo and a red goal
                            // at nuevaBolaGolAzul. Renaming removes the "(Clone)" suffix that
                            // Unity appends to instantiated objects.
                            GameObject ball = Instantiate(Resources.Load("prefrabs/ball_prefrab")) as GameObject;
                            ball.transform.position = GameObject.Find("nuevaBolaGolRojo").transform.position;
                            ball.transform.name = "ball_prefrab";
                            Camera.main.audio.clip = pito;
                            Camera.main.audio.Play();
                        }
                        if (esGolDe == "ROJO")
                        {
                            GameObject ball = Instantiate(Resources.Load("prefrabs/ball_prefrab")) as GameObject;
                            ball.transform.position = GameObject.Find("nuevaBolaGolAzul").transform.position;
                            ball.transform.name = "ball_prefrab";
                            Camera.main.audio.clip = pito;
                            Camera.main.audio.Play();
                        }

                    }
                }
                if (mostrarBotonVolver)
                {
                    GUI.DrawTexture(rVolver, texVolver);
                    if (GUI.Button(rBotVolver, txSalir))
                    {
                        ocultaPublicidad();
                        Application.LoadLevel("intro");
                    }
                }
                if (!mostrarBotonFinal)
                {
                    GUI.Label(rLabRestantes, txRestantes);
                }
                else
                {
                    GUI.Label(rLabRestantes, txFinal);   
                }
            }
        
    }

    /// <summary>
    /// For a goal, the menu flags are set at the end of the GOL animation in OnGUI. ECLIPSE sets
    /// them here using the current count, since an ECLIPSE event does not decrement bolasRestantes.
    /// </summary>
    public void mostrarMenuPausa(string s)
    {
        if (s == "GolAzul" || s == "GolRojo")
        {
            mostrarGol = true;
            muestraPublicidad();
        }
        if (s == "ECLIPSE")
        {
            muestraPublicidad();
            mostrarMenu = true;
            esGolDe = "ECLIPSE";
            if (bolasRestantes > 0)
            {
                mostrarBotonContinuar = true;
                mostrarBotonVolver = true;
            }
            else
            {
                mostrarBotonContinuar = false;
                mostrarBotonVolver = true;
                mostrarBotonFinal = true;
            }

        }

        if (s == "GolAzul")
        {
            golesAzul++;
            bolasRestantes--;
            esGolDe = "AZUL";
        }
        if (s == "GolRojo")
        {
            golesRojo++;
            bolasRestantes--;
            esGolDe = "ROJO";
        }
    }

}
