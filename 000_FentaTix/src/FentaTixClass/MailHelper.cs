/*
 * Builds one HTML mail from a comma- or semicolon-separated recipient list, plus optional cc and
 * bcc, and sends it through an SmtpClient. When web.config names a pickup directory, that delivery
 * method and folder are copied onto the client explicitly before sending.
 */
using System.Configuration;
using System.Net.Configuration;
using System.Net.Mail;

namespace FentaTix.FentaTixClass.MessageManagement
{
    /// <summary>
    /// Sends mail through web.config's mailSettings (here a pickup folder).
    /// </summary>
    public static class MailHelper
    {
        public static void SendMailNoAttachment(string from, string sendTo, string subject, string body, string cc, string bcc)
        {
            MailMessage message = new MailMessage();
            message.From = new MailAddress(from);
            // "a; b," yields two recipients, a and b: empty pieces are dropped and each piece is
            // trimmed before it is added.
            foreach (string to in sendTo.Split(new char[] { ',', ';' }, System.StringSplitOptions.RemoveEmptyEntries))
            {
                message.To.Add(to.Trim());
            }
            message.Subject = subject;
            message.Body = body;
            message.IsBodyHtml = true;
            // Null or empty cc and bcc are skipped; any other value goes to Add as one unsplit
            // string.
            if (!string.IsNullOrEmpty(cc))
            {
                message.CC.Add(cc);
            }
            if (!string.IsNullOrEmpty(bcc))
            {
                message.Bcc.Add(bcc);
            }
            using (SmtpClient client = new SmtpClient())
            {
                // Mono's SmtpClient does not take the delivery method from the configuration.
                SmtpSection smtp = (SmtpSection)ConfigurationManager.GetSection("system.net/mailSettings/smtp");
                // Only the pickup-directory case is copied; for any other configured method the
                // client keeps whatever its constructor set.
                if (smtp != null && smtp.DeliveryMethod == SmtpDeliveryMethod.SpecifiedPickupDirectory)
                {
                    client.DeliveryMethod = smtp.DeliveryMethod;
                    client.PickupDirectoryLocation = smtp.SpecifiedPickupDirectory.PickupDirectoryLocation;
                }
                client.Send(message);
            }
        }
    }
}
