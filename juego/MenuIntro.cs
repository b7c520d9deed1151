/*
 * Draws the main menu with IMGUI. Start computes button rectangles from the screen size, looks up
 * the button captions for the current language through the shared MainBBDD database, and calls the
 * static Java method muestraPubli on the current Android activity. The 1-player and 2-player
 * buttons store 1 or 2 in the cfg row numPlayers and then load the campojuego scene. The options
 * button hands control to the opcionesSrc component, and the last button quits. When MainBBDD
 * reports the first-start options flag, the menu starts hidden.
 */
using UnityEngine;
using System.Collections;

public class MenuIntro : MonoBehaviour
{
    public GUISkin customSkin;
    public Texture fondo;

    public Texture intro01;
    public Texture intro02;
    public Texture intro03;
    public AudioClip musicaIntro;
    private MainBBDD mainBBDD;
    public bool mostrar;

    public bool mostrarIntro = false;
    public bool introVista = true;

    private Rect[] posBotons;

    private Rect fullScreen;
    private float topX, topY;
    private float ancho, alto;

    private string bt1jug;
    private string bt2jug;
    private string btOpciones;
    private string btVerIntro;
    private string btSalir;
    private string btSeguir;
    private string txIntro01;
    private string txIntro02;
    private string txIntro03;
    private string txcargando;

    private bool mostrarCargando = false;
    private Rect rCargando;

   
    void Start()
    {
        mostrar = true;
        fullScreen = new Rect(0, 0, Screen.width, Screen.height);

        // These use integer division on the screen size; for an 800x480 screen, topY = 240 - 48 =
        // 192 and topX = 400 - 133 = 267.
        topY = (Screen.height / 2) - (Screen.height / 10);
        topX = (Screen.width / 2) - (Screen.width / 6);

        // For an 800-wide screen, ancho = 320 / 1.2 ≈ 266.7; for a 480-high screen, alto = 48.
        // With the 10 px gap, the four buttons start at y 192, 250, 308 and 366.
        ancho = (float)((Screen.width / 2.5) / 1.2);
        alto = Screen.height / 10;

        posBotons = new Rect[4];
        rCargando = new Rect(Screen.width / 2 + Screen.width/4, Screen.height-120, Screen.width / 2, 80);
        for (int i = 0; i < 4; i++)
        {
            posBotons[i] = new Rect(topX, topY + (i * (alto + 10)), ancho, alto);
        }
        // This needs an object named BBDD_Prefrabs carrying MainBBDD, whose Awake has already
        // opened the database and read idioma.
        mainBBDD = GameObject.Find("BBDD_Prefrabs").GetComponent<MainBBDD>();
        if (mainBBDD.mostrarOpcionesPrimerArranque)
        {
            // On first start the menu is not drawn until mostrar is set back to true.
            mostrar = false;
            introVista = false;
        }

        cargaValoresOpciones();

        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                jo.CallStatic("muestraPubli");
            }
        }



    }

    /// <summary>
    /// Doubles each single quote so the language value cannot end the quoted SQL literal early,
    /// e.g. l'x becomes l''x; null is returned unchanged.
    /// </summary>
    private static string escapaSql(string s)
    {
        return s == null ? s : s.Replace("'", "''");
    }

    /// <summary>
    /// Each lookup takes the first column of the first row for the current language. When no row
    /// matches, the field keeps its previous value, which is null on the first load.
    /// </summary>
    public void cargaValoresOpciones()
    {
        ArrayList resultado = mainBBDD.db.SingleSelectWhere("textos", "texto", "idioma='"+escapaSql(mainBBDD.idioma)+"' and idtexto='1player'", "", "");
        if (resultado.Count > 0)
        {
            string[] row = (string[])resultado[0];
            bt1jug = row[0];
        }
        resultado = mainBBDD.db.SingleSelectWhere("textos", "texto", "idioma='" + escapaSql(mainBBDD.idioma) + "' and idtexto='2player'", "", "");
        if (resultado.Count > 0)
        {
            string[] row = (string[])resultado[0];
            bt2jug = row[0];
        }
        resultado = mainBBDD.db.SingleSelectWhere("textos", "texto", "idioma='" + escapaSql(mainBBDD.idioma) + "' and idtexto='boopciones'", "", "");
        if (resultado.Count > 0)
        {
            string[] row = (string[])resultado[0];
            btOpciones = row[0];
        }
        resultado = mainBBDD.db.SingleSelectWhere("textos", "texto", "idioma='" + escapaSql(mainBBDD.idioma) + "' and idtexto='btsalir'", "", "");
        if (resultado.Count > 0)
        {
            string[] row = (string[])resultado[0];
            btSalir = row[0];
        }
        resultado = mainBBDD.db.SingleSelectWhere("textos", "texto", "idioma='" + escapaSql(mainBBDD.idioma) + "' and idtexto='txcargando'", "", "");
        if (resultado.Count > 0)
        {
            string[] row = (string[])resultado[0];
            txcargando = row[0];
        }

    }

    void OnGUI()
    {
        if (mostrar)
        {
            GUI.skin = customSkin;

            GUI.DrawTexture(fullScreen, fondo);

            Rect labelTitulo = new Rect(50, Screen.height / 7, Screen.width - 100, 90);
            GUI.Label(labelTitulo, "Football Match", GUI.skin.customStyles[3]);

            if (GUI.Button(posBotons[0], bt1jug, GUI.skin.customStyles[6]))
            {

                // This label is drawn only during the click event; mostrarCargando keeps the
                // loading text on screen in later GUI passes.
                GUI.Label(rCargando, txcargando, GUI.skin.customStyles[7]);
                mostrarCargando = true;
                // The player count is written to cfg before the scene is loaded.
                mainBBDD.db.UpdateValues("cfg", "valorcfg", "1", "idcfg='numPlayers'");
                Application.LoadLevel("campojuego");
               
            }
            if (GUI.Button(posBotons[1], bt2jug, GUI.skin.customStyles[6]))
            {
                GUI.Label(rCargando, txcargando, GUI.skin.customStyles[7]);
                mostrarCargando = true;
                mainBBDD.db.UpdateValues("cfg", "valorcfg", "2", "idcfg='numPlayers'");
                Application.LoadLevel("campojuego");
               
            }
            if (mostrarCargando)
            {
                GUI.Label(rCargando, txcargando, GUI.skin.customStyles[0]);
            }

            if (GUI.Button(posBotons[2], btOpciones, GUI.skin.customStyles[6]))
            {
                // Hides this menu and switches on both display flags of the opcionesSrc component
                // on the MenuIntro object.
                mostrar = false;
                opcionesSrc op = GameObject.Find("MenuIntro").GetComponent<opcionesSrc>();
                op.mostrarGUI = true;
                op.mostrarBoton = true;
 
            }

            if (GUI.Button(posBotons[3], btSalir, GUI.skin.customStyles[6]))
            {
                Application.Quit();
            }

           


        }
    }
    void Update()
    {

    }
}
