/*
 * InsertableMaterial's fields plus id; Aceptada and Active are ints, and Fecha, UPC and the other
 * fields are strings.
 */
namespace RVM.Rest.Models
{
    public class Material
    {
        public string id { get; set; }
        public string maquina_id { get; set; }
        public string Fecha { get; set; }
        public string UPC { get; set; }
        public int Aceptada { get; set; }
        public string Participante { get; set; }
        public int Active { get; set; }
    }
}
