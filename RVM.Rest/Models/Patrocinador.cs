/*
 * Property bag whose id is backed by a private field preset to "Empty", so an instance whose id
 * was never assigned reads "Empty" rather than null. The two multipliers and MultiploContador are
 * floats.
 */
namespace RVM.Rest.Models
{
    public class Patrocinador
    {
        private string ID = "Empty";
        public string id { get { return ID; } set { ID = value; } }
        public string upc { get; set; }
        public string maquina_id { get; set; }
        public float multiplicador { get; set; }
        public float multiplicador_socio { get; set; }
        public string texto { get; set; }
        public string descargada { get; set; }
        public string cancelado { get; set; }
        public string created_at { get; set; }
        public string updated_at { get; set; }
        public object deleted_at { get; set; }
        public string imagen { get; set; }
        public string Active { get; set; }

        public float MultiploContador { get; set; }
    }
}
