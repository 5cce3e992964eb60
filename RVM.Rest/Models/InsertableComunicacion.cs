/*
 * Comunicacion without its ID, and with Timestamp held as text rather than as a DateTime.
 */
namespace RVM.Rest.Models
{
    public class InsertableComunicacion
    {
        public string FK_Mensaje { get; set; }
        public string FK_Sentido { get; set; }
        public string InformacionAdicional { get; set; }
        public string Timestamp { get; set; }
        public int Active { get; set; }
    }
}
