/*
 * Sends one HTML e-mail to all given addresses, putting a greeting with name before the supplied
 * html; the server and the sender come from environment variables with local defaults, and
 * MELTALIX_MAIL_DIR switches delivery to writing files into that folder.
 */
using Meltalix.Business;
using System;
using System.Net.Mail;

namespace Meltalix.Mailing
{
    /// <summary>
    /// wiadomość o pobranych dokumentach kadrowych; z MELTALIX_MAIL_DIR zapisywana do tego katalogu (.eml) zamiast wysyłki
    /// </summary>
    public class PodabeDokKadryMail
    {
        protected readonly ContextApp context;

        public PodabeDokKadryMail(ContextApp context)
        {
            this.context = context;
        }

        public void SendMsg(string subject, string name, string html, string[] to)
        {
            // MELTALIX_SMTP holds host or host:port, so "mail:587" gives host mail and port 587;
            // with no port, 25 is used, and a port that is not a number makes int.Parse throw
            // before anything is sent.
            string[] smtp = (Environment.GetEnvironmentVariable("MELTALIX_SMTP") ?? "localhost").Split(':');
            string katalog = Environment.GetEnvironmentVariable("MELTALIX_MAIL_DIR");
            using (MailMessage msg = new MailMessage())
            using (SmtpClient client = new SmtpClient(smtp[0], smtp.Length > 1 ? int.Parse(smtp[1]) : 25))
            {
                msg.From = new MailAddress(Environment.GetEnvironmentVariable("MELTALIX_MAIL_FROM") ?? "meltalix@localhost");
                // MailAddressCollection.Add parses each address, so a malformed one throws
                // FormatException before sending.
                foreach (string adres in to)
                    msg.To.Add(adres);
                msg.Subject = subject;
                msg.IsBodyHtml = true;
                msg.Body = "<p>Dzień dobry " + name + ",</p>" + html;
                // With a pickup directory the client writes the message there as a file and opens
                // no network connection; an empty variable keeps normal SMTP delivery.
                if (!string.IsNullOrEmpty(katalog))
                {
                    client.DeliveryMethod = SmtpDeliveryMethod.SpecifiedPickupDirectory;
                    client.PickupDirectoryLocation = katalog;
                }
                client.Send(msg);
            }
        }
    }
}
