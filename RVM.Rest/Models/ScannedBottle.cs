/*
 * Result holder whose fields start at 0, 0 and ScannedClasification.NotValid until assigned.
 * ToString shows Puntos and Clasification but omits MultiploContador, e.g. "Puntos: 0
 * Clasification: " followed by the classification's string form.
 */
namespace RVM.Rest.Models
{
   public class ScannedBottle
    {
        private float puntos = 0 ;
        public float Puntos { get => puntos; set => puntos = value; }

        private float multiploContador = 0;
        public float MultiploContador { get => multiploContador; set => multiploContador = value; }

        private ScannedClasification clasification = ScannedClasification.NotValid;
        public ScannedClasification Clasification { get => clasification; set => clasification = value; }

        public override string ToString()
        {
            return string.Format("Puntos: {0} Clasification: {1}", Puntos, Clasification.ToString());
        }
    }
}
