/*
 * Looks up a user by the card given as the only argument and, when found, records 10 points for a
 * fixed machine; then prints a coupon barcode value, copies an image through a PublicidadDigital,
 * and sends a FinSesion message through a parser whose incoming messages are printed until Enter
 * is pressed.
 */
using RVM.Rest.Models;
using RVM.Rest.Services;
using System;
using System.Collections.Generic;
using System.Drawing;

namespace RVM.Rest.Example
{
    /// <summary>
    /// Uses RVM.Rest as a machine's front end does, against the local JSON service.
    /// Usage: RVM.Rest.Example.exe CARD
    /// </summary>
    class Program
    {
        static void Main(string[] args)
        {
            User user = new UserService().GetUser(args[0]);
            // A null id marks an unknown card.
            if (user.id == null)
            {
                Console.WriteLine("Tarjeta desconocida: " + args[0]);
            }
            else
            {
                Console.WriteLine("Usuario: " + user.name);
                // One timestamp fills both created_at and updated_at.
                string now = DateTime.Now.ToString("yyyy-MM-dd HH:mm");
                bool registrados = new PuntoService().SetPuntos(new InsertablePunto { maquina_id = "RVM-0001", puntos = 10, participante_id = user.id, created_at = now, updated_at = now, Active = 1, destino = PointsDestination.Acumulate.ToString() });
                Console.WriteLine((registrados ? "10 puntos registrados para " : "No se registraron los puntos de ") + user.id);
            }

            Console.WriteLine("Cupon de 12.34: " + new TicketFormat(12.34f, 1, 7).BarcodeValue);

            PublicidadDigital anuncio = new PublicidadDigital { Picture = new Bitmap(64, 48) };
            // The copy receives only imagen, so its Picture size shows whether the image survived
            // the conversion.
            PublicidadDigital copia = new PublicidadDigital { imagen = anuncio.imagen };
            Console.WriteLine("Imagen desde Base64: " + copia.Picture.Width + "x" + copia.Picture.Height);

            using (WSToEventParser parser = new WSToEventParser())
            {
                parser.ComunicationArrived += (sender, e) => Console.WriteLine("Mensaje recibido: " + e.NewMensaje.Server + " " + e.NewMensaje.InformacionAdicional);
                parser.SendComunicationMensajes(new List<Mensaje> { new Mensaje { Server = "FinSesion", InformacionAdicional = args[0] } });
                Console.WriteLine("Mensaje FinSesion enviado; Enter para terminar");
                // Waiting here keeps the parser undisposed so arriving messages still reach the
                // handler.
                Console.ReadLine();
            }
        }
    }
}
