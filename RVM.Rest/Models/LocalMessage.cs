/*
 * A Mensaje with one extra float, AdquiredPoints, which defaults to zero.
 */
namespace RVM.Rest.Models
{
   public class LocalMessage : Mensaje
   {
        public float AdquiredPoints { get; set; }
   }
}
