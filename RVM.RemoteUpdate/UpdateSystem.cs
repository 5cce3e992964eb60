/*
 * Keeps the machine's local data in step with the remote service. StartUpdate first pulls
 * sponsors, users and capacity config, runs one sync cycle at once, starts a timer that repeats
 * the cycle every five minutes, and then blocks on a console line. Each cycle reloads the local
 * config into LOCAL_MACHINE_CONFIG, which the upload and watchdog steps share. With internet, a
 * cycle pushes machine counters, faults, material and points, then checks the front-end watchdog;
 * without it, the cycle records a local fault. Timer ticks run on thread-pool threads, so a tick
 * can overlap the participant download that StartUpdate may start after the console read.
 */
using MySql.Data.MySqlClient;
using RVM.Rest.Models;
using RVM.Rest.Services;
using System;
using System.Collections.Generic;
using System.Timers;

namespace RVM.RemoteUpdate
{
    class UpdateSystem
    {
        MaquinaService maquinaService;
        ConfigService configService;
        System.Timers.Timer MainTimer;

        AccessConeccion ac;
        Config LOCAL_MACHINE_CONFIG;

        /// <summary>
        /// CheckFrontEndWatchDog acts only when the current hour is greater than this, that is from
        /// 11:00 onward.
        /// </summary>
        int TURN_ON_TIME = 10; //Hora en que se actualiza el watchdog
        /// <summary>
        /// Also used as the staleness window: a watchdog older than this many minutes counts as
        /// blocked.
        /// </summary>
        int MINUTES_TO_RUN = 5; //Cada cuanto se ejecuta el timer maestro
        int MILLISECOND_PER_MINUTE = 60000; //Milisegundo que contiene 1 minuto
        /// <summary>
        /// The participant that both participant syncs read first and write back after their bulk
        /// list operations.
        /// </summary>
        string GENERIC_PARTICIPANT_ID = "008d774b-1527-467b-8be9-e2a23a6ac097";

        public UpdateSystem()
        {
            // 5 × 60000 = 300000 ms between ticks. AutoReset defaults to true, so the timer keeps
            // repeating until the process ends.
            MainTimer = new System.Timers.Timer(MINUTES_TO_RUN * MILLISECOND_PER_MINUTE);
            MainTimer.Elapsed += MainTimer_Elapsed;
            maquinaService = new MaquinaService();
            configService = new ConfigService();
            ac = new AccessConeccion();
            
        }

        /// <summary>
        /// StartUpdate also calls this directly with null arguments, which the handler never reads.
        /// Reloading the config on each tick makes the upload steps start from what is stored
        /// locally at that moment.
        /// </summary>
        private void MainTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            LOCAL_MACHINE_CONFIG = configService.GetConfig();
            if (RVM.Rest.Helpers.CheckForInternetConnection())
            {
                // UploadMaquinas runs first because it may reset counters and suspension in
                // LOCAL_MACHINE_CONFIG and save them before the rest of the cycle.
                UploadMaquinas();
                UploadFallas();
                UploadMaterial();
                UploadPuntos();
                
                CheckFrontEndWatchDog();
            }
            else
            {
                // DateTime.Today has no time part, so both timestamps read 00:00 of the current
                // day.
                Falla fallaLocal = new Falla()
                {
                    Active = 1,
                    created_at = DateTime.Today.ToString("yyyy-MM-dd HH:mm"),
                    updated_at = DateTime.Today.ToString("yyyy-MM-dd HH:mm"),
                    maquina_id = LOCAL_MACHINE_CONFIG.ID,
                    description = "UpdateSystem: No hay internet"
                };

                FallaService fService = new FallaService();
                fService.SetFalla(fallaLocal);
                Console.WriteLine($"No hay internet se intenta de nuevo en {MINUTES_TO_RUN} minutos");
            }
        }

        void DownloadUsers()
        {
            UserService userService = new UserService();
            List<User> UsersRemoto = userService.GetUsersRemoto();
            // Local users are replaced only when the remote list has entries, so an empty remote
            // result keeps the current users.
            if (UsersRemoto.Count > 0)
            {
                List<User> UsersAnterior = userService.GetUsers();
                userService.DeleteUsers(UsersAnterior);
                foreach (var item in UsersRemoto)
                {
                    userService.InsertUser(item);
                }
            }
            else
            {
            }
            Console.WriteLine(DateTime.Now.ToString("yyyy-MM-dd HH:mm") + " Usuarios downloaded");
        }

        void DownloadPatrocinios()
        {
            PatrocinioService patrocinioService = new PatrocinioService();
            List<Patrocinador> pList = patrocinioService.GetPatrocinadorRemoto();
            if (pList.Count > 0)
            {
                List<Patrocinador> pListAnterior = patrocinioService.GetPatrocinios();
                // The remote list is passed to both the delete and the insert, so each downloaded
                // sponsor is removed and then written again.
                patrocinioService.DeletePatrocinadores(pList);
                patrocinioService.InsertPatrociniosList(pList);
            }
            else
            {
            }

            Console.WriteLine(DateTime.Now.ToString("yyyy-MM-dd HH:mm") + " Patrocinios downloaded");
        }

        void CheckFrontEndWatchDog()
        {
            WatchdogService wdService = new WatchdogService();
            Watchdog wd = wdService.GetWatchdog();

            DateTime DateWd = DateTime.MinValue;
            // If the stored value does not parse, TryParse sets DateWd to DateTime.MinValue. The
            // watchdog then looks stale by a very large number of minutes.
            DateTime.TryParse(wd.watchdog, out DateWd);

            // Example: at 12:00 with a watchdog of 11:50, 11:55 > 11:50 and 12 > 10, so a task for
            // 10 minutes is sent. At 9:00 nothing is sent, however old the watchdog is.
            if (DateTime.Now.AddMinutes(MINUTES_TO_RUN * -1) > DateWd && DateTime.Now.Hour > TURN_ON_TIME)
            {
                SetUnblockTask((DateTime.Now - DateWd).TotalMinutes);
            }
            else
            {
            }
        }

        /// <summary>
        /// Each call uses a fresh GUID, so every tick that finds the watchdog stale files another
        /// urgent, pending maintenance record.
        /// </summary>
        void SetUnblockTask(double MinutosBloqueo)
        {

            Mantenimiento mantenimiento = new Mantenimiento()
            {
                id = Guid.NewGuid().ToString(),
                active = 1,
                descripcion = $"Sistema bloqueado por {MinutosBloqueo} minutos",
                maquina_id = LOCAL_MACHINE_CONFIG.ID,
                prioridad = "URGENTE",
                limpieza = 0,
                estado = "PENDIENTE"
            };

            MantenimientoService mantenimientoService = new MantenimientoService();
            mantenimientoService.InsertRemoteMantenimiento(mantenimiento);
        }

        void DownloadParticipantes()
        {
            ParticipantService participantService = new ParticipantService();
            // Read before the list operations and written back after them with the values read
            // here.
            Participante GenericParticipant = participantService.GetParticipant(GENERIC_PARTICIPANT_ID);
            
            List<Participante> remoteParticipantes = participantService.GetParticipantesRemoto();

            foreach (var rp in remoteParticipantes)
            {
                Participante foundParticipant = participantService.GetParticipant(rp.id);
                // When the local lookup returns the same id, the local start date is kept and the
                // points are added together: 30 local plus 20 remote gives 50.
                if (foundParticipant.id == rp.id)
                {
                    rp.fecha_inicio = foundParticipant.fecha_inicio;
                    rp.puntos = foundParticipant.puntos + rp.puntos;
                }
                else
                {

                }
                
            }

            // The merged list is sent to both the insert call and the update call.
            participantService.InsertParticipantList(remoteParticipantes);
            participantService.UpdateParticipantList(remoteParticipantes);
            participantService.UpdateParticipant(GenericParticipant);
            Console.WriteLine(DateTime.Now.ToString("yyyy-MM-dd HH:mm") + " Participantes downloaded");
        }

        void UploadParticipantes()
        {
            ParticipantService participantService = new ParticipantService();
            Participante GenericParticipant = participantService.GetParticipant(GENERIC_PARTICIPANT_ID);
            List<Participante> localParticipantes = participantService.GetParticipantes();

            foreach (var lp in localParticipantes)
            {
                // Mirrors DownloadParticipantes in the other direction: the remote start date is
                // kept and the remote points are added to the local ones.
                Participante foundParticipant = participantService.GetRemoteParticipant(lp.id);
                if (foundParticipant.id == lp.id)
                {
                    lp.fecha_inicio = foundParticipant.fecha_inicio;
                    lp.puntos = foundParticipant.puntos + lp.puntos;
                }
                else
                {

                }
            }

            
            participantService.InsertRemoteParticipantList(localParticipantes);
            participantService.UpdateRemoteParticipantList(localParticipantes);
            // Local participants are deleted after the push, and then the generic participant is
            // inserted again from the copy read at the start.
            participantService.DeleteParticipantes(localParticipantes);
            participantService.InsertParticipant(GenericParticipant);
            Console.WriteLine(DateTime.Now.ToString("yyyy-MM-dd HH:mm") + " Participantes updated");
        }

        void UploadPuntos()
        {
            PuntoService puntosService = new PuntoService();
            List<Punto> puntoList = puntosService.GetPuntos();
            // Rows are deleted locally only after the remote insert succeeded, so none are lost if
            // it fails or the run stops between them.
            if (puntosService.InsertRemotePuntos(puntoList))
            {
                puntosService.DeletePuntos(puntoList);
            }
            
            Console.WriteLine(DateTime.Now.ToString("yyyy-MM-dd HH:mm") + " Puntos updated");
        }

        void UploadMaterial()
        {
            MaterialService materialService = new MaterialService();
            List<Material> materialList = materialService.GetMaterials();
            // Follows the same rule as UploadPuntos: local rows are removed only after a
            // successful remote insert.
            if (materialService.InsertRemoteMaterial(materialList))
            {
                materialService.DeleteMaterials(materialList);
            }
            Console.WriteLine(DateTime.Now.ToString("yyyy-MM-dd HH:mm") + " Materials updated");
        }

        void UploadMaquinas()
        {
            MaquinaService maquinaService = new MaquinaService();
            // The remote record is the base. Local counters overwrite its counts, and watch_dog
            // gets the current time.
            Maquina onlineMaquina = maquinaService.GetMaquina(LOCAL_MACHINE_CONFIG.ID);
            onlineMaquina.EnvasesDepositados = LOCAL_MACHINE_CONFIG.EnvasesDepositados;
            onlineMaquina.EnvasesDonados = LOCAL_MACHINE_CONFIG.EnvasesDonados;
            onlineMaquina.watch_dog = DateTime.Now.ToString("yyyy-MM-dd HH:mm");

            // A remote Recolectada of "1" marks a collection. Counters are zeroed on both sides,
            // suspension is cleared, the local config is saved, and the flag is reset to "0" for
            // the final remote update.
            if (onlineMaquina.Recolectada == "1")
            {
                LOCAL_MACHINE_CONFIG.EnvasesDepositados = 0;
                onlineMaquina.EnvasesDepositados = 0;
                LOCAL_MACHINE_CONFIG.EnvasesDonados = 0;
                onlineMaquina.EnvasesDonados = 0;
                LOCAL_MACHINE_CONFIG.Suspender = 0;

                onlineMaquina.Suspender = "0";

                ConfigService configService = new ConfigService();
                configService.UpdateConfig(LOCAL_MACHINE_CONFIG);
                onlineMaquina.Recolectada = "0";
            }
            else
            {
            }

            // Local suspension follows the remote string flag. "1" suspends locally, "0" lifts a
            // local suspension of 1, and any other value leaves the local state alone.
            if (onlineMaquina.Suspender == "1")
            {
                LOCAL_MACHINE_CONFIG.Suspender = 1;
                ConfigService configService = new ConfigService();
                configService.UpdateConfig(LOCAL_MACHINE_CONFIG);
            }
            else if (onlineMaquina.Suspender == "0" && LOCAL_MACHINE_CONFIG.Suspender == 1)
            {
                LOCAL_MACHINE_CONFIG.Suspender = 0;
                ConfigService configService = new ConfigService();
                configService.UpdateConfig(LOCAL_MACHINE_CONFIG);
            }
            else
            {

            }
            // A single remote write carries the counters, the timestamp and any flags reset above.
            maquinaService.UpdateMaquina(onlineMaquina);
            Console.WriteLine(DateTime.Now.ToString("yyyy-MM-dd HH:mm") + " Maquina updated");
        }

        void UploadFallas()
        {
            FallaService fallaService = new FallaService();
            List<Falla> fallaList = fallaService.GetFallas();
            // Faults are deleted locally only when the remote insert reports success; otherwise
            // they are kept for the next tick.
            if (fallaService.InsertRemoteFallas(fallaList))
            {
                fallaService.DeleteFallas(fallaList);
            }
            Console.WriteLine(DateTime.Now.ToString("yyyy-MM-dd HH:mm") + " Fallas updated");
        }

        void DownloadConfig()
        {
            LOCAL_MACHINE_CONFIG = configService.GetConfig();
            MaquinaService maquinaService = new MaquinaService();
            Maquina remoteMaquina = maquinaService.GetMaquina(LOCAL_MACHINE_CONFIG.ID);
            // Only capacidad_total is taken from the remote machine record, and every other local
            // setting is kept.
            LOCAL_MACHINE_CONFIG.capacidad_total = remoteMaquina.capacidad_total;

            new ConfigService().UpdateConfig(LOCAL_MACHINE_CONFIG);
            Console.WriteLine(DateTime.Now.ToString("yyyy-MM-dd HH:mm") + " local config updated");


        }

        public void StartUpdate()
        {
            Console.WriteLine("Se inicializan las actualizaciones");
            // The one-off downloads run once at start-up. Then one cycle runs synchronously before
            // the timer begins.
            DownloadPatrocinios();
            DownloadUsers();
            DownloadConfig();
            MainTimer_Elapsed(null, null);
            MainTimer.Start();
            Console.WriteLine($"Se ejecutara de nuevo en {MINUTES_TO_RUN} Minutos");
            Console.WriteLine("Presione cualquier tecla para finalizar");
            // Blocks the main thread so the process keeps running while ticks fire. ReadLine
            // returns null at end of input, which is checked before Contains.
            string res = Console.ReadLine();
            // A line containing "go" triggers one participant download. StartUpdate then returns
            // and Main ends, and the timer stops with the process because its callbacks run on
            // background pool threads.
            if(res != null && res.Contains ("go"))
            {
                DownloadParticipantes();
            }
            else
            {
            }
            
        }
    }

    /// <summary>
    /// The values are the RtfDocs row IDs that GetDocumentStringFromBD queries; for example, final0
    /// selects ID=10.
    /// </summary>
    public enum DocumentosRtfServer
    {
        Actualizacion0 = 1,
        convenio0 = 2,
        convenio1 = 3,
        convenio2 = 4,
        convenio3 = 5,
        Declinacion0 = 6,
        Declinacion1 = 7,
        Declinacion2 = 8,
        Declinacion3 = 9,
        final0 = 10,
        final1 = 11,
        InformePreeliminar = 12,
        Preeliminar0 = 13,
        Preeliminar1 = 14,
        ProyectoDeclinacion0 = 15,
        Salvamento0 = 16,
        SolicitudDocumentos0 = 17,
    }

    public enum Comandos
    {
        Select,
        Insert,
        InsertDet,
        Update,
        Delete,
        SelectDt,
        DeleteDt,
        SelectCombo,
        SelectCombo2,
        SelectComboCol
    }

    public enum DocumentosRtf
    {
        Preliminar,
        Declinacion,
        Convenio,
        Final,
        Salvamento,
        Documentos,
        Actualizacion
    }

}
