/*
 * Defines the envelope classes that Newtonsoft.Json fills from the service replies, one class for
 * each row type. UserService deserializes RootUser and then reads only its list.
 */
using System.Collections.Generic;

namespace RVM.Rest.Models
{
    class Root
    {
    }


    /// <summary>
    /// Response envelopes share the shape {code, data}: data holds the rows and code is never read
    /// in the code shown.
    /// </summary>
    class RootUser
    {
        public int code { get; set; }
        /// <summary>
        /// Stays null when the reply has no data array. GetUser then throws inside its try block
        /// and returns an empty User, while GetUsers returns this null.
        /// </summary>
        public List<User> data { get; set; }
    }

    /// <summary>
    /// Each envelope below has the same shape as RootUser and differs only in its row type.
    /// </summary>
    class RootConfig
    {
        public int code { get; set; }
        public List<Config> data { get; set; }
    }

    class RootMantenimiento
    {
        public int code { get; set; }
        public List<Mantenimiento> data { get; set; }
    }

    class RootPublicidadDigital
    {
        public int code { get; set; }
        public List<PublicidadDigital> data { get; set; }
    }

    class RootMensajes
    {
        public int code { get; set; }
        public List<Mensaje> data { get; set; }
    }

    class RootComunicacion
    {
        public int code { get; set; }
        public List<Comunicacion> data { get; set; }
    }

    class RootPatrocinador
    {
        public int code { get; set; }
        public List<Patrocinador> data { get; set; }
    }

    class RootCalendario
    {
        public int code { get; set; }
        public List<CalendarioMultiplicador> data { get; set; }
    }



}
