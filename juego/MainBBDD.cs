/*
 * Opens the game's database when the object wakes. It reads the language, sound level and ball
 * count from the cfg table into public fields that the menu and match scripts read, and closes the
 * database when the application quits.
 */
using System.Collections;
using UnityEngine;


public class MainBBDD : MonoBehaviour
{
    public dbAccess db;
    //configuracion, sonido etc
    public string idioma;
    public float sonido;
    public int bolas;
    public bool mostrarOpcionesPrimerArranque;

    void Awake()
    {
        db = GetComponent<dbAccess>();
       

        // The database is opened in Awake so these values are set before other components read
        // them in their Start methods.
        db.OpenDB("textosfut.bd"); //open db.	
        //comprueba la configuracion
        ArrayList resultado = db.SingleSelectWhere("cfg", "valorcfg", "idcfg='idioma'", "", "");
        if (resultado.Count > 0)
        {
            string[] row = (string[])resultado[0];
            idioma = row[0];           
        }

        resultado = db.SingleSelectWhere("cfg", "valorcfg", "idcfg='sound'", "", "");
        string son = string.Empty;
        if (resultado.Count > 0)
        {
            string[] row = (string[])resultado[0];
            son = row[0];        
        }
        // The 'sound' row must exist and hold text that float.Parse accepts.
        sonido = float.Parse(son);


        resultado = db.SingleSelectWhere("cfg", "valorcfg", "idcfg='bolaspartido'", "", "");
        string nbol = string.Empty;
        if (resultado.Count > 0)
        {
            string[] row = (string[])resultado[0];
            nbol = row[0];
        }
        // This is the starting number of balls per match; controlEclipse copies it into its
        // remaining-ball counter.
        bolas = int.Parse(nbol);

        mostrarOpcionesPrimerArranque = false;
        if (db.mostrarOpciones)
        {
            mostrarOpcionesPrimerArranque = true;
        }

    }

    void OnApplicationQuit()
    {
        if (db != null)
        {
            db.CloseDB();
        }
    }


}
