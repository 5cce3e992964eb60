/*
 * Plain property bag with no logic: mostly string fields, an integer multiplo, and cancelado and
 * deleted_at typed object so they can hold any value, including null.
 */
namespace RVM.Rest.Models
{
  public  class CalendarioMultiplicador
    {
        public string id { get; set; }
        public string fecha { get; set; }
        public string texto { get; set; }
        public int multiplo { get; set; }
        public string maquina_id { get; set; }
        public object cancelado { get; set; }
        public string active { get; set; }
        public string descargada { get; set; }
        public string created_at { get; set; }
        public string updated_at { get; set; }
        public object deleted_at { get; set; }
    }
}
