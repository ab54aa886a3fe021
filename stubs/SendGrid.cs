// Stand-in for SendGrid's old v6 client (SendGrid.SendGridMessage, SendGrid.Web), which is not
// served; only the members Models/Email.cs calls. It delivers for real through
// System.Net.Mail.SmtpClient, which Web.config's system.net/mailSettings points at a pickup folder
// under App_Data (one .eml file a message; a relative folder is taken from the site's root). The embedded image goes in as an inline attachment
// under its content id, since Mono's SmtpClient drops LinkedResources when it writes to a folder.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Net.Configuration;
using System.Net.Mail;
using System.Net.Mime;
using System.Threading.Tasks;
using System.Web.Hosting;

namespace SendGrid
{
    public class SendGridMessage
    {
        internal readonly List<string> To = new List<string>();
        internal readonly Dictionary<string, string> Images = new Dictionary<string, string>();

        public MailAddress From { get; set; }
        public string Subject { get; set; }
        public string Html { get; set; }

        public void AddTo(string address)
        {
            To.Add(address);
        }

        /// <summary>Attaches the file at the site's "~/" path under the content id cid.</summary>
        public void EmbedImage(string path, string cid)
        {
            Images[cid] = HostingEnvironment.MapPath(path);
        }
    }

    public class Web
    {
        public Web(string apiKey)
        {
        }

        /// <summary>Sends now; a failure is carried by the returned task, not thrown.</summary>
        public Task DeliverAsync(SendGridMessage message)
        {
            try
            {
                using (var mail = new MailMessage())
                using (var client = new SmtpClient())
                {
                    // Mono's SmtpClient does not read system.net/mailSettings itself.
                    var settings = (SmtpSection)ConfigurationManager.GetSection("system.net/mailSettings/smtp");
                    client.DeliveryMethod = settings.DeliveryMethod;
                    client.PickupDirectoryLocation = settings.SpecifiedPickupDirectory.PickupDirectoryLocation;
                    if (client.DeliveryMethod == SmtpDeliveryMethod.SpecifiedPickupDirectory && !Path.IsPathRooted(client.PickupDirectoryLocation))
                        client.PickupDirectoryLocation = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, client.PickupDirectoryLocation);
                    if (client.DeliveryMethod == SmtpDeliveryMethod.SpecifiedPickupDirectory)
                        Directory.CreateDirectory(client.PickupDirectoryLocation);
                    mail.From = message.From;
                    message.To.ForEach(mail.To.Add);
                    mail.Subject = message.Subject;
                    mail.Body = message.Html;
                    mail.IsBodyHtml = true;
                    foreach (var image in message.Images)
                    {
                        var attachment = new Attachment(image.Value, "image/png");
                        attachment.ContentId = image.Key;
                        attachment.ContentDisposition.Inline = true;
                        attachment.ContentDisposition.DispositionType = DispositionTypeNames.Inline;
                        mail.Attachments.Add(attachment);
                    }
                    client.Send(mail);
                }
                return Task.FromResult(0);
            }
            catch (System.Exception e)
            {
                var failed = new TaskCompletionSource<int>();
                failed.SetException(e);
                return failed.Task;
            }
        }
    }
}
