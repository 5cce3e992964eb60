using RVM.Rest.Models;
using RVM.Rest.Services;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading;
using Xunit;

namespace RVM.Tests
{
    /// <summary>
    /// Uses the library's own classes as its callers do, against the local stand-in.
    /// </summary>
    public class LibraryTests : StandIns
    {
        [Fact]
        public void AUserIsLookedUpByCard()
        {
            UserService service = new UserService();

            // An unknown card such as 4242 gives back a User whose id is null rather than a null
            // reference; with a null reference, reading id here would throw.
            Assert.Equal("Ana Torres", service.GetUser("1001").name);
            Assert.Null(service.GetUser("4242").id);
        }

        [Fact]
        public void PointsAreRecorded()
        {
            Assert.True(new PuntoService().SetPuntos(new InsertablePunto { maquina_id = "RVM-0001", puntos = 10, participante_id = "u1", Active = 1 }));

            var punto = Rows(Local, "puntos").Last();
            Assert.Equal(10f, (float)punto["puntos"]);
            Assert.Equal("u1", (string)punto["participante_id"]);
            Assert.NotNull((string)punto["id"]);
        }

        [Fact]
        public void TheParserRaisesTheFirstRowOfEachKnownMessageAndDeletesTheRows()
        {
            // The handler may run off the test thread while the test sleeps, so the list is locked
            // on both sides.
            List<Mensaje> arrived = new List<Mensaje>();
            using (WSToEventParser parser = new WSToEventParser())
            {
                parser.ComunicationArrived += (sender, e) => { lock (arrived) arrived.Add(e.NewMensaje); };
                // Waits at most 50 × 100 ms, five seconds, stopping early once the comunicacion
                // table is empty; leaving the using block then disposes the parser.
                for (int i = 0; i < 50 && Rows(Local, "comunicacion").Count > 0; i++)
                {
                    Thread.Sleep(100);
                }
            }

            Assert.Empty(Rows(Local, "comunicacion"));
            lock (arrived)
            {
                // Exactly these two events must arrive, in this order, each shown as Server and
                // InformacionAdicional joined by a space.
                Assert.Equal(new[] { "InicioSesion 1001", "BotellaAceptada 7501055300075" },
                    arrived.Select(m => m.Server + " " + m.InformacionAdicional).ToArray());
            }
        }

        [Fact]
        public void AFailedInsertIsReportedToTheCaller()
        {
            Local.Tables.Remove("puntos");
            Local.Tables.Remove("users");
            UserService service = new UserService();

            Assert.False(new PuntoService().SetPuntos(new InsertablePunto { maquina_id = "RVM-0001", puntos = 10, participante_id = "u1", Active = 1 }));
            Assert.False(service.InsertUser(new User { id = "u5" }));
            Assert.False(service.InsertUserList(new List<User> { new User { id = "u6" } }));
        }

        [Fact]
        public void AThrowingHandlerDoesNotStopThePolling()
        {
            int calls = 0;
            using (WSToEventParser parser = new WSToEventParser())
            {
                parser.ComunicationArrived += (sender, e) => { if (Interlocked.Increment(ref calls) == 1) throw new InvalidOperationException(); };
                for (int i = 0; i < 50 && Rows(Local, "comunicacion").Count > 0; i++)
                {
                    Thread.Sleep(100);
                }
            }

            Assert.Empty(Rows(Local, "comunicacion"));
        }

        [Fact]
        public void MessagesAreSentByTheirServerName()
        {
            // Disposing first and waiting 300 ms lets any running poll finish, so the row sent
            // below is not consumed; SendComunicationMensajes still works on the disposed parser.
            WSToEventParser parser = new WSToEventParser();
            parser.Dispose();
            Thread.Sleep(300);
            Local.Tables["comunicacion"].Clear();

            parser.SendComunicationMensajes(new List<Mensaje> {
                new Mensaje { Server = "FinSesion", InformacionAdicional = "1001" },
                new Mensaje { Server = "NoExiste", InformacionAdicional = "1002" }
            });

            // Only FinSesion is written, as FK_Mensaje 3 with FK_Sentido 2; the unknown name
            // NoExiste adds no row.
            var row = Assert.Single(Rows(Local, "comunicacion"));
            Assert.Equal("3", (string)row["FK_Mensaje"]);
            Assert.Equal("2", (string)row["FK_Sentido"]);
            Assert.Equal("1001", (string)row["InformacionAdicional"]);
        }

        [Fact]
        public void TheCouponBarcodeHas26DigitsEndingWithTheCents()
        {
            // 12.34 becomes 1234 cents, written as the five digits 01234 at the end of the 26.
            string barcode = new TicketFormat(12.34f, 1, 7).BarcodeValue;

            Assert.Matches("^[0-9]{26}$", barcode);
            Assert.EndsWith("01234", barcode);
        }

        [Fact]
        public void TheCouponPartsKeepTheirFixedWidths()
        {
            // Each part keeps only its rightmost digits: 1000 gives 100000 cents, cut to 00000,
            // while 12345 gives 2345 and 123456 gives 3456. The code therefore stays 26 digits
            // long.
            TicketFormat ticket = new TicketFormat(1000f, 12345, 123456);

            Assert.Equal("00000", ticket.Importe);
            Assert.Equal("2345", ticket.Secuencial);
            Assert.Equal("3456", ticket.CodigoTienda);
            Assert.Equal(26, ticket.BarcodeValue.Length);
        }

        [Fact]
        public void AnAdvertImageTravelsAsBase64()
        {
            PublicidadDigital anuncio = new PublicidadDigital { Picture = new Bitmap(64, 48) };

            // Only the imagen string is copied, so the size checks show that it alone carries the
            // whole 64 × 48 picture.
            PublicidadDigital copia = new PublicidadDigital { imagen = anuncio.imagen };

            Assert.Equal(64, copia.Picture.Width);
            Assert.Equal(48, copia.Picture.Height);
        }
    }
}
