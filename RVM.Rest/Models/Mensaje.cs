/*
 * WSToEventParser keeps a catalog of these. It copies every field except InformacionAdicional from
 * a catalog entry and fills InformacionAdicional from the matched record or outgoing message.
 */
namespace RVM.Rest.Models
{
    public class Mensaje
    {
        public string ID { get; set; }
        public string Descripcion { get; set; }
        public string Server { get; set; }
        public string Client { get; set; }
        public string FK_Sentido { get; set; }
        public string Active { get; set; }
        public string descargada { get; set; }
        public string id_maquina { get; set; }
        public string InformacionAdicional { get; set; }
    }
}
