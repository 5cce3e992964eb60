/*
 * Plain record with a DateTime Timestamp, unlike InsertableComunicacion, which has no ID and holds
 * Timestamp as text.
 */
using System;

namespace RVM.Rest.Models
{
    public class Comunicacion
    {
        public string ID { get; set; }
        public string FK_Mensaje { get; set; }
        public string FK_Sentido { get; set; }
        public string InformacionAdicional { get; set; }
        public DateTime Timestamp { get; set; }
        public int Active { get; set; }
    }
}
