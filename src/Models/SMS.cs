/*
 * Sends a text message by posting a URL-encoded form to an SMS gateway whose address comes from
 * the AppSettings key SmsGatewayUrl, and returns the gateway's response body as a string. On any
 * failure it returns the exception message instead, so callers never see an exception from it.
 */
using System;
using System.IO;
using System.Net;
namespace SchoolManagementSystem.Models
{ 
    public class SMS
    {
        public static string SendSMS(string sMessage, string sMobiles)
        {
            string sUserName = "YOUR_SMS_USERNAME";
            string sPassword = "YOUR_SMS_PASSWORD";
            string sSenderName = "Al-Torroto";
            // Only Message and Mobiles are URL-encoded; the account fields and sender name go into
            // the body as written.
            string sData =
                      "UserName=" + sUserName +
                      "&Password=" + sPassword +
                      "&SenderName=" + sSenderName +
                      "&Message=" + WebUtility.UrlEncode(sMessage) +
                      " &Mobiles=" + WebUtility.UrlEncode(sMobiles);
            try
            {
                string url = System.Configuration.ConfigurationManager.AppSettings["SmsGatewayUrl"];
                HttpWebRequest oRequest = WebRequest.Create(url) as HttpWebRequest;
                oRequest.Method = "POST";
                oRequest.ContentType = "application/x-www-form-urlencoded";
                byte[] byteArray = System.Text.Encoding.UTF8.GetBytes(sData);
                oRequest.ContentLength = byteArray.Length;

                using (Stream oStream = oRequest.GetRequestStream())
                {
                    oStream.Write(byteArray, 0, byteArray.Length);
                }
                using (HttpWebResponse oResponse = oRequest.GetResponse() as HttpWebResponse)
                {
                    using (StreamReader sr = new StreamReader(oResponse.GetResponseStream()))
                    {
                        return sr.ReadToEnd();
                    }
                }
            }
            catch (Exception ex)
            {
                // This also covers a missing URL setting: a null address makes WebRequest.Create
                // throw, and that message is returned.
                return ex.Message;
            }
        }
    }
}
