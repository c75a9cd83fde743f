/*
 * Wraps System.Net.Mail.SmtpClient around one pending MailMessage, which the setter and add calls
 * build up and Send delivers. After a successful send, the message is disposed and replaced with
 * an empty one, so recipients, subject, body, encodings and attachments don't carry over. Host,
 * port and credentials stay on the client for later sends. If sending throws, the pending message
 * is kept as it was.
 */
using System;
using System.IO;
using System.Net.Mail;
using System.Text;

namespace BELTARIA.Agent.Common.Utilities.Communication
{
    public class SmtpClient : IDisposable
    {
        private System.Net.Mail.SmtpClient smtpClient;
        private MailMessage message = new MailMessage();

        public SmtpClient()
        {
            smtpClient = new System.Net.Mail.SmtpClient();
        }

        public void SetConnection(string host)
        {
            smtpClient.Host = host;
            // With no port given, the standard SMTP port 25 is used.
            smtpClient.Port = 25;
        }

        public void SetConnection(string host, int port)
        {
            smtpClient.Host = host;
            smtpClient.Port = port;
        }

        public void SetCredentials(string userName, string password)
        {
            smtpClient.Credentials = new System.Net.NetworkCredential(userName, password);
        }

        /// <summary>
        /// Encodings are set on the current message only, so they must be set again after each
        /// Send.
        /// </summary>
        public void SetEncoding(Encoding encoding)
        {
            message.SubjectEncoding = encoding;
            message.BodyEncoding = encoding;
        }

        public void AddTo(string to)
        {
            // The string form of Add accepts a comma-separated list of addresses, whereas AddCC
            // expects a single address.
            message.To.Add(to);
        }

        public void AddCC(string cc)
        {
            message.CC.Add(new MailAddress(cc));
        }

        public void SetFrom(string from)
        {
            message.From = new MailAddress(from);
        }

        public void SetSubject(string subject)
        {
            message.Subject = subject;
        }

        public void SetBody(string body)
        {
            // Appends rather than replaces: calls with "A" and then "B" give the body "AB".
            message.Body += body;
        }

        public void AddAttachment(string fileName)
        {
            message.Attachments.Add(new Attachment(fileName));
        }

        public void AddAttachment(Stream content, string name)
        {
            message.Attachments.Add(new Attachment(content, name));
        }

        public void Send()
        {
            smtpClient.Send(message);
            message.Dispose();
            message = new MailMessage();
        }

        public void Dispose()
        {
            if (smtpClient != null)
            {
                smtpClient = null;
            }
        }
    }
}
