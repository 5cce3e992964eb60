/*
 * Plain property bag: puntos is a float, deleted_at is typed object, and every other field,
 * including active and the start and end dates, is a string.
 */
namespace RVM.Rest.Models
{
    public class Participante
    {
        public string id { get; set; }
        public string nombre { get; set; }
        public float puntos { get; set; }
        public string foto { get; set; }
        public string fecha_inicio { get; set; }
        public string fecha_fin { get; set; }
        public string created_at { get; set; }
        public string updated_at { get; set; }
        public object deleted_at { get; set; }
        public string active { get; set; }
    }


}
