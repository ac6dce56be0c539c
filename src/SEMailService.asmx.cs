/*
 * Exposes SOAP methods that send HTML email over SMTP. The public overloads read the SMTP server,
 * user and password from appSettings and then call a full-parameter method. SendMail1 takes a
 * second private path that also attaches files, and each file must resolve inside the ReportCenter
 * folder beside the site's bin directory. On both paths, missing required data or a send failure
 * ends in an exception, so true is returned only after a successful send.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Services;
using System.Net;
using System.Net.Mail;
using System.Configuration;
using System.IO;
using System.Reflection;

namespace SE
{
    [WebService(Namespace = "http://tempuri.org/")]
    [WebServiceBinding(ConformsTo = WsiProfiles.None)]
    [System.ComponentModel.ToolboxItem(false)]
    public class MailService : System.Web.Services.WebService
    {
        /// <summary>
        /// The sender, To list, SMTP server, user ID and password must be non-empty strings. CC may
        /// be "", which splits into one empty part and adds no CC.
        /// </summary>
        [WebMethod]
        public bool SendMail(string From, string FromName, string To, string CC, string Subject, string Body, string SmtpServer, string SmtpUserID, string Password)
        {
            if (From == "" || To == "" ||SmtpServer==""||SmtpUserID==""||Password=="")
                throw new Exception("Can't send the Email.Because there have not enough data.");

            SmtpClient mailclient = new SmtpClient(SmtpServer);
            mailclient.DeliveryMethod = SmtpDeliveryMethod.Network;
            mailclient.Credentials = new NetworkCredential(SmtpUserID, Password);

            MailMessage mailmessage = new MailMessage();
            mailmessage.From = new MailAddress(From, FromName);
            // To and CC take semicolon-separated addresses. Empty parts such as the one after a
            // trailing ";" are skipped. A malformed address makes MailAddress throw before
            // anything is sent.
            foreach (string address in To.Split(';'))
            {
                if (address != "" && address != null)
                    mailmessage.To.Add(new MailAddress(address));
            }
            foreach (string address in CC.Split(';'))
            {
                if (address != "" && address != null)
                    mailmessage.CC.Add(new MailAddress(address));
            }
            mailmessage.Subject = Subject;
            mailmessage.Body = Body;
            mailmessage.IsBodyHtml = true;

            try
            {
                mailclient.Send(mailmessage);
            }
            catch (Exception ex)
            {
                // The failure is rethrown as a plain Exception that carries only the original
                // message, which becomes the SOAP fault text.
                throw new Exception(ex.Message);
            }
            finally
            {
                // Disposing in finally releases the message and the SMTP connection whether the
                // send succeeds or throws.
                mailmessage.Dispose();
                mailclient.Dispose();
            }
            return true;
        }
        /// <summary>
        /// SOAP needs a distinct operation name for each overload, so each one gets its own
        /// MessageName.
        /// </summary>
        [WebMethod(MessageName = "SendMailNoCC")]
        public bool SendMail(string From, string FromName, string To, string Subject, string Body)
        {
            string SmtpServer = ConfigurationManager.AppSettings["SMTPServer"];
            string SmtpUserID = ConfigurationManager.AppSettings["SMTPUserID"];
            string Password = ConfigurationManager.AppSettings["SMTPPassword"];
            return SendMail(From, FromName, To, "", Subject, Body, SmtpServer, SmtpUserID, Password);
        }
        [WebMethod(MessageName = "SendMailCC")]
        public bool SendMail(string From, string FromName, string To, string CC, string Subject, string Body)
        {
            string SmtpServer = ConfigurationManager.AppSettings["SMTPServer"];
            string SmtpUserID = ConfigurationManager.AppSettings["SMTPUserID"];
            string Password = ConfigurationManager.AppSettings["SMTPPassword"];
            return SendMail(From, FromName, To, CC, Subject, Body, SmtpServer, SmtpUserID, Password);
        }

        /// <summary>
        /// Sends without CC but with attachments. AttachmentUrl holds semicolon-separated file
        /// paths, and an empty string adds none.
        /// </summary>
        [WebMethod]
        public bool SendMail1(string From, string FromName, string To, string Subject, string Body, string AttachmentUrl)
        {
            string SmtpServer = ConfigurationManager.AppSettings["SMTPServer"];
            string SmtpUserID = ConfigurationManager.AppSettings["SMTPUserID"];
            string Password = ConfigurationManager.AppSettings["SMTPPassword"];
            return SendMail(From, FromName, To, "", Subject, Body, SmtpServer, SmtpUserID, Password, AttachmentUrl);
        }

        /// <summary>
        /// Builds the message in the same way as the public nine-argument SendMail, then validates
        /// and attaches each file before sending.
        /// </summary>
        private bool SendMail(string From, string FromName, string To, string CC, string Subject, string Body, string SmtpServer, string SmtpUserID, string Password, string AttachmentUrl)
        {
            if (From == "" || To == "" || SmtpServer == "" || SmtpUserID == "" || Password == "")
                throw new Exception("Can't send the Email.Because there have not enough data.");

            SmtpClient mailclient = new SmtpClient(SmtpServer);
            mailclient.DeliveryMethod = SmtpDeliveryMethod.Network;
            mailclient.Credentials = new NetworkCredential(SmtpUserID, Password);

            MailMessage mailmessage = new MailMessage();
            mailmessage.From = new MailAddress(From, FromName);
            foreach (string address in To.Split(';'))
            {
                if (address != "" && address != null)
                    mailmessage.To.Add(new MailAddress(address));
            }
            foreach (string address in CC.Split(';'))
            {
                if (address != "" && address != null)
                    mailmessage.CC.Add(new MailAddress(address));
            }
            mailmessage.Subject = Subject;
            mailmessage.Body = Body;
            mailmessage.IsBodyHtml = true;

            //add attachment
            // Only files in the ReportCenter folder, where AutoSendEmail exports the report files
            // (the site root found the same way, from this assembly's path), are attached.
            string reportFolder = new Uri(Assembly.GetExecutingAssembly().CodeBase).LocalPath;
            // Two GetDirectoryName calls go up from the assembly file to the site root. For
            // example, C:\site\bin\SE.dll becomes C:\site, and then C:\site\ReportCenter\.
            reportFolder = Path.GetDirectoryName(Path.GetDirectoryName(reportFolder)) + Path.DirectorySeparatorChar + "ReportCenter" + Path.DirectorySeparatorChar;
            string[] attachmentArray = AttachmentUrl.Split(';');
            // The attachments are kept in a separate list so the finally block can dispose each
            // one and release its open file handle.
            List<Attachment> attachmentObjList = new List<Attachment>();
            foreach (string attachmentUrl in attachmentArray)
            {
                if (!string.IsNullOrEmpty(attachmentUrl))
                {
                    // GetFullPath normalises separators and ".." segments before the
                    // case-insensitive prefix test, so a path like ReportCenter\..\x is rejected.
                    // A relative path resolves against the process's current directory.
                    if (!Path.GetFullPath(attachmentUrl.Replace('\\', Path.DirectorySeparatorChar)).StartsWith(reportFolder, StringComparison.OrdinalIgnoreCase))
                        throw new Exception("Can't send the Email.Because the attachment is not in the report folder.");
                    Attachment at = new Attachment(attachmentUrl);
                    attachmentObjList.Add(at);
                    mailmessage.Attachments.Add(at);
                }
            }

            try
            {
                mailclient.Send(mailmessage);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            finally
            {
                //remove attachment
                foreach (Attachment at in attachmentObjList)
                {
                    at.Dispose();
                }
                mailmessage.Dispose();
                mailclient.Dispose();
            }
            return true;
        }
    }
}
