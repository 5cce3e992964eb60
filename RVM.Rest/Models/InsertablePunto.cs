/*
 * Punto without its id; created_at and updated_at are plain strings that the caller must set, and
 * destino accepts any object.
 */
using System;

namespace RVM.Rest.Models
{
    public class InsertablePunto
    {        
        public string maquina_id { get; set; }
        public float puntos { get; set; }
        public string participante_id { get; set; }
        public string created_at { get; set; }
        public string updated_at { get; set; }
        public int Active { get; set; }

        public Object destino { get; set; }
    }
}
