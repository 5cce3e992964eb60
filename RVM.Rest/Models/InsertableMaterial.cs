/*
 * Material's fields without id; Aceptada and Active are ints and the rest are strings.
 */
namespace RVM.Rest.Models
{
   public class InsertableMaterial
    {
        public string maquina_id { get; set; }
        public string Fecha { get; set; }
        public string UPC { get; set; }
        public int Aceptada { get; set; }
        public string Participante { get; set; }
        public int Active { get; set; }
    }
}
