/*
 * Property bag whose created_at, updated_at and deleted_at never store anything: each read returns
 * the current local time as yyyy-MM-dd HH:mm and each assignment is ignored, so two reads a minute
 * apart differ. user_id, falla_id and conclusion are typed object and accept any value.
 */
using System;

namespace RVM.Rest.Models
{
    public class Mantenimiento
    {
        public string id { get; set; }
        public string maquina_id { get; set; }
        public object user_id { get; set; }
        public int limpieza { get; set; }
        public string descripcion { get; set; }
        public object falla_id { get; set; }
        public string estado { get; set; }
        public string prioridad { get; set; }
        public object conclusion { get; set; }
        public string created_at { get { return DateTime.Now.ToString("yyyy-MM-dd HH:mm"); } set { } }
        public string updated_at { get { return DateTime.Now.ToString("yyyy-MM-dd HH:mm"); } set { } }
        public object deleted_at { get { return DateTime.Now.ToString("yyyy-MM-dd HH:mm"); } set { } }
        public int active { get; set; }
    }


}
