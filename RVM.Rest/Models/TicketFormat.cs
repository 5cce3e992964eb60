/*
 * Builds a fixed-width 26-character string from constant codes, a store number, a compact date, a
 * sequence number and an amount in cents. FechaCompacta is recomputed from the clock on each read
 * of BarcodeValue; the store, sequence and amount parts are set in the constructor.
 */
using System;

namespace RVM.Rest.Models
{
    public class TicketFormat
    {

        int DIGITOS_TIENDA = 4;//4 = Actualmente

        public TicketFormat(float Importe, int CurrentTicketNumber, int Tienda)
        {
            //Importe
            int i = (int) Math.Round(Importe * 100);
            string output = "00000";
            output += i;
            // Amount in cents, left-padded to five digits: 1.5 becomes 150, then "00000150", then
            // "00150". Amounts of 1000.00 or more keep only their last five digits, and the same
            // padding gives "0007" for sequence 7.
            output = output.Substring(output.Length - 5);
            this.Importe = output;

            //Secuencial
            output = "0000";
            output += CurrentTicketNumber;
            output = output.Substring(output.Length - 4);
            this.Secuencial = output;

            //Tienda
            string TiendaStr = "0000" + Tienda;
            TiendaStr = TiendaStr.Substring(TiendaStr.Length - DIGITOS_TIENDA);
            this.CodigoTienda = TiendaStr;

        }

        public string Prefijo { get { return "98"; } set { } }
        public string CodigoCupon { get { return "00786"; } set { } }
        public string CodigoTienda { get; set; }
        public string CodigoPos { get { return "81"; } set { } }
        public string FechaCompacta
        {
            get
            {
                string ano = System.DateTime.Today.ToString("yy");
                int anoInt = 21;
                int.TryParse(ano, out anoInt);
                // Each year step is 384 = 12 * 32 and each month step is 32. With yy 15, month 1
                // and day 1 the code is 1536 + 0 + 1 = 1537, read as "1537"; codes of 10000 or
                // more keep only their last four digits.
                int anoCompacto = 384 * (anoInt - 11);
                int mesCompacto = 32 * (DateTime.Now.Month - 1);
                int dia = DateTime.Now.Day;
                int OutputCode = anoCompacto + mesCompacto + dia;
                string output = "0000";
                output += OutputCode;
                output = output.Substring(output.Length - 4);
                return output;
            }
            set
            {
            }
        }
        public string Secuencial { get; set; }
        public string Importe { get; set; }

        public string BarcodeValue
        {
            get
            {
                return Prefijo + CodigoCupon + CodigoTienda + CodigoPos + FechaCompacta + Secuencial + Importe;
            }
        }
    }
}
