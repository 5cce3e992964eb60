/*
 * Turns records polled from ComunicacionService into .NET events and sends outgoing messages the
 * other way. A 200 ms timer fetches pending records and keeps the earliest one per FK_Mensaje. It
 * pairs that record with the catalog entry of the same ID, loaded once from MensajeService, and
 * raises ComunicationArrived with a copy carrying the record's InformacionAdicional. It then
 * deletes every fetched record. SendComunicationMensajes uses the same catalog, matched by Server,
 * to build rows for ComunicacionService.SetMensajes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Timers;

using RVM.Rest.Models;

namespace RVM.Rest.Services
{
    /// <summary>
    /// Event payload holding a fresh Mensaje built for each raised event, so handlers can change it
    /// without touching the catalog.
    /// </summary>
    public class ComunicationArriverArgs : EventArgs
    {
        public Mensaje NewMensaje;
    }

    public class WSToEventParser : IDisposable
    {
        private ComunicacionService cs;

        double LOOP_TIME_MS = 200;

        Timer LoopTimer;
        /// <summary>
        /// Set while a tick is processing; ticks that find it set return at once, so slow service
        /// calls skip ticks rather than overlap.
        /// </summary>
        bool WORKING_SEMAPHORE;

        List<Mensaje> mensajesArray;

        public event EventHandler<ComunicationArriverArgs> ComunicationArrived;

        private bool DEBUG = true;

        public WSToEventParser()
        {
            WORKING_SEMAPHORE = false;
            cs = new ComunicacionService();

            LoopTimer = new Timer();
            LoopTimer.Interval = LOOP_TIME_MS;
            // The catalog is loaded before the handler is attached and the timer started, so the
            // first tick already has it.
            SetMensajesArray();
            LoopTimer.Elapsed += LoopTimer_Elapsed;
            LoopTimer.Start();
        }

        private void LoopTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // The lock covers only the test-and-set of the flag, because System.Timers.Timer
            // raises Elapsed on thread-pool threads and ticks can run concurrently.
            lock (LoopTimer)
            {
                if (WORKING_SEMAPHORE)
                {
                    return;
                }

                WORKING_SEMAPHORE = true;
            }

            try
            {
                var currentComMsgs = cs.GetComunicacionMensajes();
                //Vamos a devolver solo el primer msg de cada FK_Mensaje, para evitar duplicados
                currentComMsgs.Sort((x, y) => x.Timestamp.CompareTo(y.Timestamp));

                // GroupBy keeps groups in order of first appearance, and the list is sorted
                // ascending, so First is the earliest record per FK_Mensaje. E.g. A at 10:00, B at
                // 10:01 and A at 10:02 raise A at 10:00 and B at 10:01. List.Sort is not stable,
                // so on equal Timestamps either record may win.
                var onlyFirstMsgs = currentComMsgs.GroupBy(x => x.FK_Mensaje).Select(x => x.First()).ToList();

                //Checamos cada unos de los mensajes dentro de esta tabla. 
                foreach (var m in onlyFirstMsgs)
                {
                    //Si el mensaje es compatible con alguno del diccionario, entonces dispara el evento
                    foreach (var msg in mensajesArray)
                    {
                        // A record whose FK_Mensaje matches no catalog ID raises nothing but is
                        // still deleted below; a catalog with repeated IDs raises once per entry.
                        if (m.FK_Mensaje == msg.ID)
                        {
                            Mensaje outputMessage = new Mensaje {
                                Active = msg.Active,
                                Client = msg.Client,
                                descargada = msg.descargada,
                                Descripcion = msg.Descripcion,
                                FK_Sentido = msg.FK_Sentido,
                                ID = msg.ID,
                                id_maquina = msg.id_maquina,
                                Server = msg.Server,
                                InformacionAdicional  = m.InformacionAdicional
                            };
                            // Handlers run synchronously on the timer thread. If one throws, the
                            // delete below is skipped, and the same records are fetched and raised
                            // again on a later tick.
                            SendEvent(outputMessage);
                        }
                    }
                }

                if (currentComMsgs.Count>0)
                {
                    // Deletes every fetched record, including later duplicates and unmatched ones,
                    // not only those raised.
                    cs.DeleteComunicacionMensajes(currentComMsgs);
                }
            }
            finally
            {
                WORKING_SEMAPHORE = false;
            }
        }

        private void SendEvent(Mensaje newMsg)
        {

            // DEBUG starts true and is not changed in this class, so every raised message is
            // logged to the console.
            if (DEBUG)
            {
                Console.WriteLine("WSParser   Hora:"+ DateTime.Now.ToString("HH:mm:ss")+" Mensaje:" + newMsg.Server + " IA: "+newMsg.InformacionAdicional);
            }

            ComunicationArriverArgs args = new ComunicationArriverArgs();
            args.NewMensaje = newMsg;
            OnComunicationArrived(args);

        }

        protected virtual void OnComunicationArrived(ComunicationArriverArgs e)
        {
            EventHandler<ComunicationArriverArgs> handler = ComunicationArrived;
            handler?.Invoke(this, e);
        }

        private void SetMensajesArray()
        {
            mensajesArray = new MensajeService().GetMensajes();
        }

        public void Dispose()
        {
            LoopTimer.Stop();
            LoopTimer.Dispose();
        }

        /// <summary>
        /// Matches by Server rather than by ID. An outgoing message with no catalog entry of the
        /// same Server is dropped, and one matching several entries yields one row each. Only
        /// InformacionAdicional is taken from the caller's message, and SetMensajes is called even
        /// when nothing matched.
        /// </summary>
        public void SendComunicationMensajes(List<Mensaje> outputMessages)
        {
            //Necesito encontrar los IDs de los mensajes que me están llegando y agregarles
            //la información adicional, antes de mandarlos a la tabla Mensajes
            List<Mensaje> msgsToSend = new List<Mensaje>();
            foreach (var outMsg in outputMessages)
            {
                foreach (var singleMsg in mensajesArray)
                {
                    if (outMsg.Server == singleMsg.Server)
                    {
                        var msgToSend = new Mensaje {
                            Active = singleMsg.Active,
                            Client = singleMsg.Client,
                            descargada = singleMsg.descargada,
                            Descripcion = singleMsg.Descripcion,
                            FK_Sentido = singleMsg.FK_Sentido,
                            ID = singleMsg.ID,
                            id_maquina = singleMsg.id_maquina,
                            Server = singleMsg.Server
                        };
                        msgToSend.InformacionAdicional = outMsg.InformacionAdicional;
                        msgsToSend.Add(msgToSend);
                    }
                }
            }

            cs.SetMensajes(msgsToSend);
        }
    }
}
