/*
 * Sends plain-text or HTML email over SMTP with SSL, taking the host and port from the application
 * settings and sending one message per recipient. SendMail returns the string "true" on success or
 * the exception's text on any failure. SendMultiMail passes on that same convention and stops at
 * the first failure.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Mail;

namespace WaterResource.Service
{
    public class EmailService
    {
        /// <summary>
        /// Returns the result for the last recipient tried. An empty list returns an empty string,
        /// and the first failure stops the loop and returns its error text.
        /// </summary>
        public string SendMultiMail(string strMailFrom, List<string> MailsTo, string strMailSubject, string strContent, bool IsHTMLFormat)
        {
            string msg = "";
            foreach (string item in MailsTo)
            {
                msg = SendMail(strMailFrom, item, strMailSubject, strContent, IsHTMLFormat);
                if (msg != "true")
                {
                    break;
                }
            }
            return msg;
        }
        public string SendMail(string strMailFrom, string strMailTo, string strMailSubject, string strContent, bool IsHTMLFormat)
        {
            try
            {
                // The sender's address is fixed here. strMailFrom only sets the display name shown
                // next to it.
                MailAddress fromAddress = new MailAddress("sender@mailer.example", strMailFrom);
                MailAddress toAddress = new MailAddress(strMailTo);
                const string pass_pt = "<APP_PASSWORD>"; //App passwords
                string strBody = strContent;
                var smtp = new SmtpClient
                {
                    Host = System.Configuration.ConfigurationManager.AppSettings["SmtpHost"],
                    Port = Convert.ToInt32(System.Configuration.ConfigurationManager.AppSettings["SmtpPort"]),
                    EnableSsl = true,
                    DeliveryMethod = SmtpDeliveryMethod.Network,
                    UseDefaultCredentials = false,
                    Credentials = new NetworkCredential(fromAddress.Address, pass_pt)
                };
                using (var message = new MailMessage(fromAddress, toAddress)
                {
                    Subject = strMailSubject,
                    Body = strBody
                })
                {
                    if (IsHTMLFormat)
                    {
                        message.IsBodyHtml = true;
                        // In HTML mode the subject becomes the page title and the content is
                        // inserted unchanged into the body, so strContent must already be valid
                        // HTML.
                        message.Body = string.Format("<html><head><title>{0}</title></head><body>{1}</body></html>", strMailSubject, strContent);
                    }
                    else
                    {
                        message.IsBodyHtml = false;
                        message.Body = (strContent);
                    }
                    smtp.Send(message);
                }
                return "true";
            }
            catch (Exception ex)
            {
                // Any failure is reported as text rather than thrown, including a malformed
                // recipient address, a bad port setting or an SMTP error.
                return ex.ToString();
            }
        }
    }
}
