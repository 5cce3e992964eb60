/*
 * Plain property bag with no logic; Active is a string while updated_allowed and Suspender are
 * ints, although Maquina declares Suspender as a string. TicketNumber and Tienda are ints, the
 * same types the TicketFormat constructor takes.
 */
namespace RVM.Rest.Models
{
    public class Config
    {
        public string ID { get; set; }
        public string NumeroEconomico { get; set; }
        public string Latitud { get; set; }
        public string Longitud { get; set; }
        public float EnvasesDepositados { get; set; }
        public float EnvasesDonados { get; set; }
        public string Active { get; set; }
        public string rtf { get; set; }
        public int TicketNumber { get; set; }
        public int Tienda { get; set; }

        public int updated_allowed { get; set; }
        public int Suspender { get; set; }

        public string capacidad_total { get; set; }

    }
}
