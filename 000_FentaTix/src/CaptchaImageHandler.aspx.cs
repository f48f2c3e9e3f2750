/*
 * Builds a 160 by 50 PNG captcha and sends it as the entire response. It fills a light background,
 * draws eight random silver lines as noise, writes the session text in dark blue, and streams the
 * bytes. random.Next(160) and random.Next(50) keep every line end inside the bitmap.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Web.UI;

namespace FentaTix.Web
{
    /// <summary>
    /// Draws the captcha code kept in Session["CaptchaImageText"] as a PNG image.
    /// </summary>
    public class CaptchaImageHandler : Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // A missing session value, or one that is not a string, gives an image with no text.
            string text = Session["CaptchaImageText"] as string ?? string.Empty;
            Random random = new Random();
            using (Bitmap bitmap = new Bitmap(160, 50))
            using (Graphics graphics = Graphics.FromImage(bitmap))
            using (Font font = new Font(FontFamily.GenericSansSerif, 24, FontStyle.Bold, GraphicsUnit.Pixel))
            using (System.IO.MemoryStream image = new System.IO.MemoryStream())
            {
                graphics.Clear(Color.WhiteSmoke);
                for (int i = 0; i < 8; i++)
                {
                    graphics.DrawLine(Pens.Silver, random.Next(160), random.Next(50), random.Next(160), random.Next(50));
                }
                graphics.DrawString(text, font, Brushes.DarkBlue, 10, 10);
                bitmap.Save(image, ImageFormat.Png);
                Response.Clear();
                Response.ContentType = "image/png";
                Response.BinaryWrite(image.ToArray());
                // End stops the page once the bytes are written, so nothing else is appended to
                // the image.
                Response.End();
            }
        }
    }
}
