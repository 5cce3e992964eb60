/*
 * Property bag holding a numero_economico, coordinates, container counts and status fields.
 * watch_dog, created_at, updated_at and deleted_at are computed: every read yields the current
 * local time as yyyy-MM-dd HH:mm and the setters drop the value. Serializing an instance therefore
 * always stamps it with the moment of serialization.
 */
using System;


namespace RVM.Rest.Models
{
    public class Maquina
    {
        public string id { get; set; }
        public string numero_economico { get; set; }
        public string watch_dog { get { return DateTime.Now.ToString("yyyy-MM-dd HH:mm"); } set { } }
        public string latitud { get; set; }
        public string longitud { get; set; }
        public float EnvasesDepositados { get; set; }
        public float EnvasesDonados { get; set; }
        public string capacidad_total { get; set; }
        public string recoleccion { get; set; }
        public string Recolectada { get; set; }
        public string ubicacion { get; set; }
        /// <summary>
        /// descargada is an int here but a string in Mensaje, Patrocinador and
        /// CalendarioMultiplicador.
        /// </summary>
        public int descargada { get; set; }
        public int Bolsas { get; set; }
        public string rtf { get; set; }
        public string created_at { get { return DateTime.Now.ToString("yyyy-MM-dd HH:mm"); } set { } }
        public string updated_at { get { return DateTime.Now.ToString("yyyy-MM-dd HH:mm"); } set { } }
        public string deleted_at { get { return DateTime.Now.ToString("yyyy-MM-dd HH:mm"); } set { } }
        public string Active { get; set; }

        /// <summary>
        /// "0" = NO        "1" = sí
        /// </summary>
        public string Suspender { get; set; }

    }
}
