/*
 * Sends email on behalf of authorised users by unpacking a posted Mail object and calling an
 * EmailService. Both routes need the Administrators or Super Users role. The single-send route
 * uses only the first recipient in the list, and the multi-send route passes the whole list.
 */
using WaterResource.Data.Dto;
using WaterResource.Service;
using System.Collections.Generic;
using System.Net.Mail;
using System.Web;
using System.Web.Http;

namespace WaterResource.Web.Apis
{
    public class EmailController : ApiController
    {
        private EmailService _service = new EmailService();
        private AuthorizeAttribute Authorize = new AuthorizeAttribute();

        public EmailController()
        {
            Authorize.Roles = "Admin";
        }

        [Route("api/Email/send")]
        [Authorize(Roles = "Administrators, Super Users")]
        [HttpPost]
        public string SendMail(Mail mail)
        {
            // Only MailTo[0] is used, and any further addresses are ignored. An empty list throws
            // ArgumentOutOfRangeException and a null list throws NullReferenceException before the
            // service is reached; Web API reports either as a 500.
            return _service.SendMail(mail.MailFromName, mail.MailTo[0], mail.MailSubject, mail.strContent, mail.IsHTMLFormat);
        }

        [Route("api/Email/sendMulti")]
        [Authorize(Roles = "Administrators, Super Users")]
        [HttpPost]
        public string SendMultiMail(Mail mail)
        {
            return _service.SendMultiMail(mail.MailFromName, mail.MailTo, mail.MailSubject, mail.strContent, mail.IsHTMLFormat);
        }
        /// <summary>
        /// Request-body shape shared by both send actions. The default formatters fill it from JSON
        /// or form content, and a property left out of the body keeps its default value.
        /// </summary>
        public class Mail
        {
            public string MailFromName { get; set; }
            public List<string> MailTo { get; set; }
            public string MailSubject { get; set; }
            public string strContent { get; set; }
            public bool IsHTMLFormat { get; set; }
        }
    }
}
