using System.Collections.Generic;

namespace RVM.Rest.Models
{
    /// <summary>
    /// Raiz principal en la traza Json de las entidades de datos de extracción Material
    /// </summary>     
    class RootMaterial
    {   
        /// <summary>
        /// Lowercase names must match the JSON keys of the service reply, since deserialization
        /// binds by name; renaming breaks the mapping.
        /// </summary>
        public int code { get; set; }        
        /// <summary>
        /// Stays null when the reply carries no data array, so callers should check before
        /// iterating.
        /// </summary>
        public List<Material> data { get; set; }
    }
    //------------------------------------------------------------------
    /// <summary>
    /// Raiz principal en la traza Json de las entidades de datos de extracción Participante
    /// </summary>     
    class RootParticipante
    {
        public int code { get; set; }
        /// <summary>
        /// Same shape as RootParticipantes; either type deserializes the same participant reply.
        /// </summary>
        public List<Participante> data { get; set; }
    }
    //------------------------------------------------------------------
    /// <summary>
    /// Raiz principal en la traza Json de las entidades de datos de extracción Punto
    /// </summary>     
    class RootPuntos
    {
        public int code { get; set; }
        /// <summary>
        /// Deserialization leaves this null if the reply omits data, and empty when it sends an
        /// empty array.
        /// </summary>
        public List<Punto> data { get; set; }
    }
    //------------------------------------------------------------------
    /// <summary>
    /// Raiz principal en la traza Json de las entidades de datos de extracción Falla
    /// </summary>     
    class RootFallas
    {
        public int code { get; set; }
        public List<Falla> data { get; set; }
    }
    //------------------------------------------------------------------
    /// <summary>
    /// Raiz principal en la traza Json de las entidades de datos de extracción Maquina
    /// </summary>     
    class RootMaquina
    {
        public int code { get; set; }
        public List<Maquina> data { get; set; }
    }
    //------------------------------------------------------------------
    /// <summary>
    /// Raiz principal en la traza Json de las entidades de datos de extracción Participante
    /// </summary>     
    class RootParticipantes
    {
        public int code { get; set; }
        /// <summary>
        /// Keys must stay lowercase to match the JSON reply of the participant query.
        /// </summary>
        public List<Participante> data { get; set; }
    }
    //------------------------------------------------------------------
    /// <summary>
    /// Raiz principal en la traza Json de las entidades de datos de extracción WatchDog
    /// </summary>     
    class RootWatchDog
    {
        public int code { get; set; }
        /// <summary>
        /// Each entry is one heartbeat record as returned by the service.
        /// </summary>
        public List<Watchdog> data { get; set; }
    }


    /// <summary>
    /// One query condition; all three parts are plain strings, so the value is sent as text
    /// whatever the field type.
    /// </summary>
    public class Filters
    { 
       public string FilterField { get; set; }
       public string FilterOperator { get; set; }
       public string FilterValue { get; set; }
    }

    public class DeleteFilters
    {
        /// <summary>
        /// Property names go out as JSON keys, so they must match what the service expects.
        /// </summary>
        public string id { get; set; }
        public int delete { get; set; }
    }
}
