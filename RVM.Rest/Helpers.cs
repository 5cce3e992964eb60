using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Net;

namespace RVM.Rest
{
    /// <summary>
    /// Connection check against the remote JSON service and the Base64 form of advert images.
    /// </summary>
    public class Helpers
    {
        /// <summary>
        /// True when the remote service answers a GET at its base address; any error gives false.
        /// </summary>
        public static bool CheckForInternetConnection()
        {
            try
            {
                using (WebClient wc = new WebClient())
                {
                    wc.DownloadString(Configs.Remote);
                    return true;
                }
            }
            catch (Exception ex)
            {
                return false;
            }
        }

        public string ToB64Img(Image image)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                new Bitmap(image).Save(ms, ImageFormat.Png);
                return Convert.ToBase64String(ms.ToArray());
            }
        }

        /// <summary>
        /// The stream stays open because the image reads from it for as long as it lives.
        /// </summary>
        public Image ImgFromB64(string b64)
        {
            return Image.FromStream(new MemoryStream(Convert.FromBase64String(b64)));
        }
    }
}
