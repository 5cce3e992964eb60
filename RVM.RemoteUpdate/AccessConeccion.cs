/*
 * Wraps one MySQL connection, created in the constructor and shared by every helper. The scalar
 * helpers open the connection, run the command and close it again in a finally block. The
 * DataTable helpers pass the closed connection to an adapter, which opens and closes it itself.
 * Most failures are printed upper-cased to the console and swallowed, so callers get an empty
 * table, null or false instead of an exception. ToFecha builds date literals for SQL text, and Iva
 * reads or inserts the tax rate through ExecutaEscalar.
 */
using MySql.Data.MySqlClient;
using RVM.Rest.Models;
using RVM.Rest.Services;
using System;
using System.Data;

namespace RVM.RemoteUpdate
{
    class AccessConeccion
    {
        /// <summary>
        /// Only one open command at a time works on this connection. A reader from GetDataReader
        /// must be closed first, or ExecutaEscalar's open fails and it returns null.
        /// </summary>
        public MySqlConnection coneccion;
        public String ConeccionString;
        float iva;

        public AccessConeccion()
        {
            ConeccionString = "server=203.0.113.10;userid=<db-user>;password=<db-password>;database=maindb;SslMode=none";
            coneccion = new MySqlConnection(ConeccionString);
        }

        /// <summary>
        /// Returns false instead of throwing, for example when the connection is already open or
        /// the server cannot be reached.
        /// </summary>
        bool AbrirConeccion()
        {
            try
            {
                coneccion.Open();
            }
            catch(Exception ex)
            {
                Console.WriteLine(ex.Message.ToUpper());
                return false;
            }
            return true;
        }

        public bool CerrarConeccion()
        {
            try
            {
                coneccion.Close();
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message.ToUpper());
                return false;
            }
            return true;
        }

        /// <summary>
        /// Never returns null. On a failed query the error is printed and the empty or partly
        /// filled table comes back. The adapter opens the connection if it is closed and restores
        /// its state afterwards.
        /// </summary>
        public DataTable ObtieneTabla(string Comando)
        {
            DataTable Tabla = new DataTable();
            try
            {
                MySqlDataAdapter dataAdapter = new MySqlDataAdapter(Comando, coneccion);
                dataAdapter.Fill(Tabla);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message.ToUpper());
            }
            return Tabla;
        }

        public DataRow GetFirstRow(string Comando)
        {
            DataTable Tabla = ObtieneTabla(Comando);
            if (Tabla == null) return null;

            DataRow Fila;
            try
            {
                // Indexing an empty table throws, and this is how the no-rows case is detected and
                // turned into null.
                Fila = Tabla.Rows[0];
            }
            catch (Exception)
            {
                Console.WriteLine("No hay datos");
                return null;

            }
            return Fila;
        }

        /// <summary>
        /// Returns the first column of the first row, or 0 when the query yields no rows. Returns
        /// null when opening or running the command fails. A database NULL comes back as DBNull,
        /// not 0.
        /// </summary>
        public object ExecutaEscalar(string Comando)
        {
            object campo = null;

            try
            {
                if (!AbrirConeccion()) return campo;
                var Command = new MySqlCommand(Comando, coneccion);
                campo = Command.ExecuteScalar();
                if (campo == null)
                    campo = 0;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message.ToUpper());
                campo = null;
            }
            finally
            {
                // Runs on every path, including the early return after a failed open.
                CerrarConeccion();
            }

            return campo;
        }

        /// <summary>
        /// ParStr and Parametros are parallel arrays: ParStr[i] names the placeholder bound to
        /// Parametros[i]. ParStr's length drives the loop, so a shorter Parametros throws inside
        /// the try and the method returns null.
        /// </summary>
        public object ExecutaEscalar(string Comando, string[] ParStr, object[] Parametros)
        {
            object campo = null;

            try
            {
                if (!AbrirConeccion()) return campo;
                var Command = new MySqlCommand(Comando, coneccion);

                for (int i = 0; i < ParStr.Length; i++)
                {
                    Command.Parameters.AddWithValue(ParStr[i], Parametros[i]);
                }

                campo = Command.ExecuteScalar();
                if (campo == null)
                    campo = 0;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message.ToUpper());
                campo = null;
            }
            finally
            {
                CerrarConeccion();
            }

            return campo;
        }

        /// <summary>
        /// Returns the literal NULL for DateTime.MinValue, otherwise a CAST expression to embed
        /// in SQL text. The padded month, day, hour and minute strings are built but the expression
        /// uses the unpadded parts, e.g. 5 March 2021 09:07 becomes '2021-3-5 9:7'.
        /// </summary>
        public string ToFecha(DateTime _Fecha)
        {
            string Fecha = "NULL";
            DateTime fechaAEvaluar = _Fecha;

            string strMes = "0" + fechaAEvaluar.Month.ToString();
            string strDia = "0" + fechaAEvaluar.Day.ToString();
            string strHora = "0" + fechaAEvaluar.Hour.ToString();
            string strMinuto = "0" + fechaAEvaluar.Minute.ToString();

            strMes = strMes.Substring(strMes.Length - 2);
            strDia = strDia.Substring(strDia.Length - 2);
            strHora = strHora.Substring(strHora.Length - 2);
            strMinuto = strMinuto.Substring(strMinuto.Length - 2);

            if (_Fecha != DateTime.MinValue)
            {
                Fecha = $"CAST('{fechaAEvaluar.Year.ToString()}-{fechaAEvaluar.Month.ToString()}-{fechaAEvaluar.Day.ToString()} {fechaAEvaluar.Hour.ToString()}:{fechaAEvaluar.Minute.ToString()}' AS DATETIME)";
            }
            return Fecha;
        }

        public float Iva
        {
            get
            {
                // The getter reads from the ve schema, while the setter inserts into the ct
                // schema.
                string Comando = "SELECT Iva FROM `ve`.`Iva`";
                var row = ExecutaEscalar(Comando);
                string MoIva = row.ToString();
                this.iva = 0;
                // Commas become dots before parsing. If parsing fails, TryParse leaves iva at 0,
                // so the getter returns 0 instead of throwing.
                MoIva = MoIva.Replace(",",".");
                float.TryParse(MoIva, out this.iva);

                return this.iva;
            }
            set
            {
                // Each assignment inserts a new row stamped with today's date at 00:00 through
                // ToFecha; no existing row is updated.
                string Comando = $"INSERT INTO `ct`.`Iva` (Iva, Fecha) VALUES ({value.ToString()}, {ToFecha(DateTime.Today)})";
                ExecutaEscalar(Comando);
            }
        }

        /// <summary>
        /// Leaves the connection open for the returned reader, so the caller must close the reader
        /// and call CerrarConeccion. Returns null if the command fails.
        /// </summary>
        public MySqlDataReader GetDataReader(string Comando)
        {
            MySqlDataReader drIngresoTran = null;
            try
            {
                AbrirConeccion();
                MySqlCommand cmdIngresoTran = new MySqlCommand(Comando, coneccion);
                drIngresoTran = cmdIngresoTran.ExecuteReader();
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message.ToUpper());
            }
            return drIngresoTran;
        }

        public void ActualizaTabla(String cmdSelect, DataTable Tabla)
        {
            MySqlDataAdapter dataAdapter;
            dataAdapter = new MySqlDataAdapter(cmdSelect, coneccion);
            // The builder derives INSERT, UPDATE and DELETE commands from cmdSelect, so the select
            // must cover a single table and include its primary key. Update then writes each
            // added, changed or deleted row, and errors are not caught here.
            MySqlCommandBuilder cbuilder = new MySqlCommandBuilder(dataAdapter);
            
            dataAdapter.Update(Tabla);
        }

        public bool ValidaExistencia(String Tabla, String Campo, String Value)
        {
            bool val = false;
            // Table and column names go into the text, while the compared value is bound as
            // @Value, with null sent as an empty string. A count of 3 gives true and a count of 0
            // gives false.
            string Comando = $"SELECT Count(`{Campo}`) FROM {Tabla} WHERE (`{Campo}` = @Value)";
            if (int.Parse(ExecutaEscalar(Comando, new string[] { "@Value" }, new object[] { Value ?? "" }).ToString()) > 0)
            {
                val = true;
            }
            else
            {
                val = false;
            }
            return val;
        }

        public string GetDocumentStringFromBD(DocumentosRtfServer Doc)
        {
            int DocInt = (int)Doc;
            // The enum's numeric value is the row ID, so DocumentosRtfServer.convenio1 queries
            // ID=3.
            string Comando = $"SELECT Rtf FROM RtfDocs WHERE ID={DocInt}";
            string Texto = ExecutaEscalar(Comando).ToString();
            return Texto;
        }
    }

}
