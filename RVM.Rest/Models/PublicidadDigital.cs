/*
 * Picture is the only stored image. imagen is a computed view over it through Helpers: each read
 * encodes Picture and each write replaces Picture, so the text form is never stored.
 */
namespace RVM.Rest.Models
{
    public class PublicidadDigital
    {
        public string id { get; set; }
        public string maquina_id { get; set; }
        public string active { get; set; }
        public string descargada { get; set; }
        public string fecha_inicio { get; set; }
        public string fecha_fin { get; set; }
        public string posicion { get; set; }
        public int tiempo { get; set; }
        public string created_at { get; set; }
        public string updated_at { get; set; }
        public object deleted_at { get; set; }
        /// <summary>
        /// Convierte la imagen a Bitmap y de Bitmap a Base64
        /// </summary>
        public string imagen {
            get {
                // A new Helpers is created on each access, so every read encodes the image again.
                return new Helpers().ToB64Img(Picture);
            } set {
                Picture = new Helpers().ImgFromB64(value);
            }
        }
        public System.Drawing.Image Picture { get; set; }
    }
}
