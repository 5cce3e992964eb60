/*
 * Maps each entity and action to a full endpoint address by appending a fixed "table/action" path
 * to one of two base addresses read from the program's appSettings. Every getter reads the setting
 * again on each access, so nothing is cached and a changed setting is seen on the next read. Each
 * service method reads one of these properties to get the address it posts to.
 */
using System.Configuration;

namespace RVM.Rest
{
    /// <summary>
    /// Endpoint addresses of the local and remote JSON services, built as {base}{table}/{action}
    /// from the appSettings LocalService and RemoteService of the running program.
    /// </summary>
    public static class Configs
    {
        /// <summary>
        /// Plain string concatenation adds no separator, so the setting must end with whatever
        /// separator the paths need: a base of "B/" gives "B/puntos/insert", while "B" gives
        /// "Bpuntos/insert". A missing key reads as null, which C# concatenation treats as empty,
        /// leaving just the relative path.
        /// </summary>
        static string Local { get { return ConfigurationManager.AppSettings["LocalService"]; } }
        /// <summary>
        /// Internal rather than private so other classes in this assembly can reach the bare remote
        /// base address, as the connection check does when it probes the service with a GET.
        /// </summary>
        internal static string Remote { get { return ConfigurationManager.AppSettings["RemoteService"]; } }

        public static string PuntosInsert { get { return Local + "puntos/insert"; } }
        public static string PuntosSelect { get { return Local + "puntos/select"; } }
        public static string PuntosRemoteInsert { get { return Remote + "puntos/insert"; } }
        public static string PuntosDelete { get { return Local + "puntos/delete"; } }

        /// <summary>
        /// Of the user addresses, only the select has a remote counterpart here.
        /// </summary>
        public static string UserSelect { get { return Local + "users/select"; } }
        public static string UserRemoteSelect { get { return Remote + "users/select"; } }
        public static string UserInsert { get { return Local + "users/insert"; } }
        public static string UserDelete { get { return Local + "users/delete"; } }

        public static string WatchdogSelectEndPoint { get { return Local + "watchdog/select"; } }
        public static string WatchdogUpdateEndPoint { get { return Local + "watchdog/update"; } }

        public static string ComunicacionSelect { get { return Local + "comunicacion/select"; } }
        public static string ComunicacionInsert { get { return Local + "comunicacion/insert"; } }
        public static string ComunicacionDelete { get { return Local + "comunicacion/delete"; } }

        public static string MensajeSelect { get { return Local + "mensajes/select"; } }

        public static string ConfigSelect { get { return Local + "config/select"; } }
        public static string ConfigUpdate { get { return Local + "config/update"; } }

        /// <summary>
        /// Machine records have only remote addresses; no local address is defined for them here.
        /// </summary>
        public static string MaquinaRemoteSelect { get { return Remote + "maquinas/select"; } }
        public static string MaquinaRemoteUpdate { get { return Remote + "maquinas/update"; } }

        public static string FallaInsert { get { return Local + "fallas/insert"; } }
        public static string FallaSelect { get { return Local + "fallas/select"; } }
        public static string FallaRemoteInsert { get { return Remote + "fallas/insert"; } }
        public static string FallaDelete { get { return Local + "fallas/delete"; } }

        public static string MaterialSelect { get { return Local + "material/select"; } }
        public static string MaterialRemoteInsert { get { return Remote + "material/insert"; } }
        public static string MaterialDelete { get { return Local + "material/delete"; } }

        /// <summary>
        /// Maintenance tasks likewise have only a remote insert address.
        /// </summary>
        public static string MantenimientoRemoteInsert { get { return Remote + "mantenimiento/insert"; } }

        public static string PatrocinadorRemoteSelect { get { return Remote + "patrocinadores/select"; } }
        public static string PatrocinadorSelect { get { return Local + "patrocinadores/select"; } }
        public static string PatrocinadorInsert { get { return Local + "patrocinadores/insert"; } }
        public static string PatrocinadorDelete { get { return Local + "patrocinadores/delete"; } }

        public static string ParticipanteSelect { get { return Local + "participantes/select"; } }
        public static string ParticipanteRemoteSelect { get { return Remote + "participantes/select"; } }
        public static string ParticipanteInsert { get { return Local + "participantes/insert"; } }
        public static string ParticipanteRemoteInsert { get { return Remote + "participantes/insert"; } }
        public static string ParticipanteUpdate { get { return Local + "participantes/update"; } }
        public static string ParticipanteRemoteUpdate { get { return Remote + "participantes/update"; } }
        public static string ParticipanteDelete { get { return Local + "participantes/delete"; } }
    }
}
