/*
 * Builds an HTML email by placing a caller's message between a fixed header and footer. The school
 * image is embedded under the content id my_image, and the message goes to one recipient through
 * the SendGrid web API.
 */
using System.Net.Configuration;
using System.Web;

namespace SchoolManagementSystem.Models
{
    public class Email
    {
        /// <summary>
        /// The header markup ends inside an open paragraph, so the message lands in that paragraph
        /// and foot must supply the closing tag.
        /// </summary>
        string head= "<div><div style=\"width:100%;padding:5% 10%;background-color:#f6f6f6\">"+
  "  <div style=\"width:20%;float:left\">"+
    "    <img class=\"CToWUd\" src='cid:my_image' alt='Al-Torroto'>"+
  "  </div>"+
  "  <div style=\"width:80%;padding-left:15px;padding-right:15px;min-height:100px\">"+
    "<h1>Al Torroto International School</h1>"+
  "</div>"+
  "  <div style=\"width:75%;border:1px solid black;background-color:white;border-radius:4px;margin-bottom:5px;padding:2%;"+
  "min-height:200px\">"+
    "    <p style=\"font-size:1.2em\">";
        /// <summary>
        /// Closes the paragraph opened by head, then adds contact details, a login button and a
        /// help box before closing the outer divs.
        /// </summary>
        string foot="</p>"+
   "   <p style=\"width:80%\">"+
    "    </p><div>Regards,</div>"+
    "    <div>Al-Torroto International School.</div>"+
   "   <div>Office: 000 - 0000000 - 0000001 / Fax: 000 - 0000002</div>"+
    "    <div>Example District, Example City.</div>"+
    "    <div><a href=\"http://school.example/\" target=\"_blank\">http://school.example/</a></div>"+
    "    <p></p>"+
    "    <div style=\"margin-bottom:20px;width:95%\">"+
      "      <a style=\"background-color:#cc3366;color:white;font-size:2em;padding:0.5em;text-decoration:none;"+
      "margin-left:60%\" href=\"https://school.example/login\" target=\"_blank\">Login</a>"+
    "    </div>"+
  "  </div>"+
  "  <div style=\"margin-top:5%;width:75%;text-align:center;border-top:3px dotted #ccc;padding:15px;"+
  "border-bottom:3px dotted #ccc\">"+
    "    If you need help,"+
    "    contact us at <span style=\"color:#e68dab\"><a href=\"mailto:ask@school.example\" target=\"_blank\">ask@school.example</a>"+
    "</span> or call at"+
    "    <span style=\"color:#e68dab\">000 - 0000000</span>"+
  "  </div>"+
"</div>"+
"</div>";

        internal void SendEmail(string message,string email,string subject)
        {
            var myMessage = new SendGrid.SendGridMessage();
            myMessage.AddTo(email);
            myMessage.From = new System.Net.Mail.MailAddress("noreply@school.example", "Admin");
            myMessage.Subject = subject;
            // The message becomes part of the markup as it stands, with no encoding, so any HTML
            // it contains is rendered.
            myMessage.Html = head + message + foot;
            // This content id matches the cid:my_image source in head, which is how the image
            // shows inline.
            myMessage.EmbedImage("~/Content/Al_Torroto.png", "my_image");
            var api = new SendGrid.Web("SENDGRID_API_KEY");
            // The returned task is not awaited, so the method returns while delivery may still be
            // in progress.
            api.DeliverAsync(myMessage);
        }
    }
}
