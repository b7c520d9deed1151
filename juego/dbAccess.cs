using System.Collections;
using System.IO;
using Microsoft.Data.Sqlite;
using UnityEngine;

/// <summary>
/// The game's SQLite database (textos and cfg), on the object BBDD_Prefrabs beside MainBBDD.
/// </summary>
public class dbAccess : MonoBehaviour
{
    // True only when OpenDB had to create the database, on the first launch.
    public bool mostrarOpciones;
    private SqliteConnection conexion;

    public void OpenDB(string nombre)
    {
        string ruta = Path.Combine(Application.persistentDataPath, nombre);
        mostrarOpciones = !File.Exists(ruta);
        conexion = new SqliteConnection("Data Source=" + ruta + ";Pooling=False");
        conexion.Open();
        if (mostrarOpciones)
        {
            // textosfut.sql creates the tables with every text in ES and EN and the cfg defaults.
            using (StreamReader script = new StreamReader(typeof(dbAccess).Assembly.GetManifestResourceStream("textosfut.sql")))
            using (SqliteCommand cmd = new SqliteCommand(script.ReadToEnd(), conexion))
            {
                cmd.ExecuteNonQuery();
            }
        }
    }

    /// <summary>
    /// One string[] a row, one entry a selected column. The callers give the whole condition; an
    /// operator, where one is given, compares it with valor.
    /// </summary>
    public ArrayList SingleSelectWhere(string tabla, string columna, string condicion, string operador, string valor)
    {
        ArrayList filas = new ArrayList();
        using (SqliteCommand cmd = new SqliteCommand("SELECT " + columna + " FROM " + tabla + " WHERE " + condicion, conexion))
        {
            if (operador != "")
            {
                cmd.CommandText += " " + operador + " @valor";
                cmd.Parameters.AddWithValue("@valor", valor);
            }
            using (SqliteDataReader lector = cmd.ExecuteReader())
            {
                while (lector.Read())
                {
                    string[] fila = new string[lector.FieldCount];
                    for (int i = 0; i < fila.Length; i++)
                    {
                        fila[i] = lector.GetValue(i).ToString();
                    }
                    filas.Add(fila);
                }
            }
        }
        return filas;
    }

    public void UpdateValues(string tabla, string columna, string valor, string condicion)
    {
        using (SqliteCommand cmd = new SqliteCommand("UPDATE " + tabla + " SET " + columna + " = @valor WHERE " + condicion, conexion))
        {
            cmd.Parameters.AddWithValue("@valor", valor);
            cmd.ExecuteNonQuery();
        }
    }

    /// <summary>
    /// Writes the stored player count into n[0].
    /// </summary>
    public void getNumPlayers(string[] n)
    {
        using (SqliteCommand cmd = new SqliteCommand("SELECT valorcfg FROM cfg WHERE idcfg = @id", conexion))
        {
            cmd.Parameters.AddWithValue("@id", "numPlayers");
            n[0] = cmd.ExecuteScalar().ToString();
        }
    }

    public void CloseDB()
    {
        conexion.Close();
        conexion = null;
    }
}
