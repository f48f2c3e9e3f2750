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
            foreach (string to in sendTo.Split(new char[] { ',', ';' }, System.StringSplitOptions.RemoveEmptyEntries))
            {
                message.To.Add(to.Trim());
            }
            message.Subject = subject;
            message.Body = body;
            message.IsBodyHtml = true;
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
                client.Send(message);
            }
        }
    }
}
