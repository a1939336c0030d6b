/*
 * Sends a plain-text UTF-8 mail from the host address using the host's SMTP settings, optionally
 * attaching stored files. A failure reported by the mail call is turned into an exception.
 */
using System;
using System.Linq;
using DotNetNuke.Entities.Host;
using DotNetNuke.Services.Localization;
using DotNetNuke.Services.Mail;
using AlteLor.Modules.RalbeVik.Components.Domain;
using AlteLor.Modules.RalbeVik.Localizations;

namespace AlteLor.Modules.RalbeVik.Components
{
    public class EmailHandling
    {
        public static void SendEmail(String sendToAddress, String ccAddress, String bccAddress, String subject, String mailBody, String files)
        {
            string error;
            // files lists file ids separated by pipes, with or without a trailing pipe. For
            // example, 12|34| becomes 12|34 and then the ids 12 and 34, and each id is mapped to
            // its physical path as an attachment.
            if (files != "")
            {
                String allLinkedFiles = files.TrimEnd('|');
                
                string[] fileIds = allLinkedFiles.Split('|');
                    
                string[] attachmentFiles = fileIds.Select(fileId => FileHandling.GetPhysicalPath(Convert.ToInt32(fileId))).ToArray();

                error = Mail.SendMail(Host.HostEmail, sendToAddress, ccAddress, bccAddress, MailPriority.Normal, subject, MailFormat.Text, System.Text.Encoding.UTF8, mailBody, attachmentFiles,
                      Host.SMTPServer, "1", Host.SMTPUsername, Host.SMTPPassword, Host.EnableSMTPSSL);
            }
            else
            {
                error = Mail.SendMail(Host.HostEmail, sendToAddress, ccAddress, bccAddress, MailPriority.Normal, subject, MailFormat.Text, System.Text.Encoding.UTF8, mailBody, "",
                      Host.SMTPServer, "1", Host.SMTPUsername, Host.SMTPPassword, Host.EnableSMTPSSL);
            }

            // A non-empty string returned by Mail.SendMail is treated as an error and raised as an
            // SmtpException carrying that text.
            if (!String.IsNullOrEmpty(error))
            {
                throw new System.Net.Mail.SmtpException(error);
            }
        }
    }
}
