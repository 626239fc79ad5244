/*
 * Sends mail through EmailController and reads the messages back as .eml files from a configured
 * folder, checking their subject, body and recipient headers. Received is the shared reader, and
 * each fact tags its subject and body so that only its own messages are counted.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using WaterResource.Web.Apis;
using Xunit;

namespace WaterResource.Tests
{
    public class EmailTests
    {
        /// <summary>
        /// Reads every .eml file in the folder named by the MailDir app setting, resolved under the
        /// test's base directory. It keeps only the files whose text contains the tag, so mail from
        /// other tests or earlier runs is ignored.
        /// </summary>
        private static string[] Received(string tag)
        {
            string dir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ConfigurationManager.AppSettings["MailDir"]);
            return Directory.GetFiles(dir, "*.eml").Select(File.ReadAllText).Where(x => x.Contains(tag)).ToArray();
        }

        [Fact]
        public void SendDeliversTheMailToTheMailServer()
        {
            TestUsers.SignIn("tester");
            string tag = TestUsers.Tag();
            var mail = new EmailController.Mail { MailFromName = "WaterResource", MailTo = new List<string> { "river@example.org" }, MailSubject = "Report " + tag, strContent = "Water level " + tag, IsHTMLFormat = false };
            Assert.Equal("true", new EmailController().SendMail(mail));
            string message = Assert.Single(Received(tag));
            Assert.Contains("Subject: Report " + tag, message);
            Assert.Contains("Water level " + tag, message);
            Assert.Contains("To: river@example.org", message);
        }

        [Fact]
        public void SendMultiLeavesOneMailForEachAddressAndStopsAtARefusedOne()
        {
            TestUsers.SignIn("tester");
            string tag = TestUsers.Tag();
            var mail = new EmailController.Mail { MailFromName = "WaterResource", MailTo = new List<string> { "a@example.org", "b@example.org" }, MailSubject = "Notice " + tag, strContent = "<b>" + tag + "</b>", IsHTMLFormat = true };
            // Two addresses are expected to yield two separate messages, each with its own To
            // header, rather than one message sent to both.
            Assert.Equal("true", new EmailController().SendMultiMail(mail));
            var messages = Received(tag);
            Assert.Equal(2, messages.Length);
            Assert.Contains(messages, x => x.Contains("To: a@example.org"));
            Assert.Contains(messages, x => x.Contains("To: b@example.org"));

            mail.MailTo = new List<string> { "", "c@example.org" };
            Assert.StartsWith("System.ArgumentException", new EmailController().SendMultiMail(mail));
            Assert.Equal(2, Received(tag).Length);
        }
    }
}
