// Stand-in for DotNetNuke (DNN) services: localization from .resx files, module load errors,
// mail through System.Net.Mail, and files and folders on disk (not the real DNN platform).
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Mail;
using System.Text;
using System.Threading;
using System.Web;
using System.Web.UI;
using System.Xml.Linq;
using DotNetNuke.Common;
using DotNetNuke.Entities.Portals;
using DotNetNuke.Security.Permissions;

namespace DotNetNuke.Services.Localization
{
    public class Localization
    {
        private static readonly ConcurrentDictionary<string, Dictionary<string, string>> Files = new ConcurrentDictionary<string, Dictionary<string, string>>();

        public static string GetString(string key, string resourceFileRoot)
        {
            return GetString(key, resourceFileRoot, Thread.CurrentThread.CurrentUICulture.Name);
        }

        /// <summary>The key's text from the culture's .resx beside the site path, else the neutral one; null when neither has it.</summary>
        public static string GetString(string key, string resourceFileRoot, string language)
        {
            if (!key.Contains("."))
            {
                key += ".Text";
            }
            var path = Globals.MapPath(resourceFileRoot.Replace(".resx", ""));
            string text = null;
            // Only the exact culture's file and the neutral one are tried here, without DNN's
            // portal-specific files or fallback language.
            if (!string.IsNullOrEmpty(language) && Read(path + "." + language + ".resx").TryGetValue(key, out text))
            {
                return text;
            }
            return Read(path + ".resx").TryGetValue(key, out text) ? text : null;
        }

        private static Dictionary<string, string> Read(string path)
        {
            return Files.GetOrAdd(path, p => !File.Exists(p)
                ? new Dictionary<string, string>()
                : XDocument.Load(p).Root.Elements("data").ToDictionary(d => (string)d.Attribute("name"), d => (string)d.Element("value")));
        }
    }
}

namespace DotNetNuke.Services.Exceptions
{
    public class Exceptions
    {
        /// <summary>Shows the error in the module's place, beside it (a view with code blocks draws no added controls).</summary>
        public static void ProcessModuleLoadException(Control ctrl, Exception exc)
        {
            // In this stub, every viewer sees the exception's own message and nothing is logged,
            // whereas DNN logs the exception to its event log.
            var message = new LiteralControl("<div class='dnnFormMessage dnnFormError'>Error: " + HttpUtility.HtmlEncode(exc.Message) + "</div>");
            if (ctrl.Parent != null)
            {
                ctrl.Parent.Controls.AddAt(ctrl.Parent.Controls.IndexOf(ctrl) + 1, message);
            }
            else
            {
                ctrl.Controls.Add(message);
            }
        }
    }
}

namespace DotNetNuke.Services.Mail
{
    public enum MailPriority
    {
        Normal,
        Low,
        High
    }

    public enum MailFormat
    {
        Text,
        Html
    }

    public class Mail
    {
        public static string SendMail(string mailFrom, string mailTo, string cc, string bcc, MailPriority priority, string subject, MailFormat bodyFormat, Encoding bodyEncoding, string body, string attachment, string smtpServer, string smtpAuthentication, string smtpUsername, string smtpPassword, bool smtpEnableSSL)
        {
            var attachments = string.IsNullOrEmpty(attachment) ? new string[0] : new[] { attachment };
            return SendMail(mailFrom, mailTo, cc, bcc, priority, subject, bodyFormat, bodyEncoding, body, attachments, smtpServer, smtpAuthentication, smtpUsername, smtpPassword, smtpEnableSSL);
        }

        /// <summary>Sends the mail with SmtpClient (the site's mailSettings, which Mono's SmtpClient doesn't read itself; a relative pickup directory is under the site); "" when sent, else the error.</summary>
        public static string SendMail(string mailFrom, string mailTo, string cc, string bcc, MailPriority priority, string subject, MailFormat bodyFormat, Encoding bodyEncoding, string body, string[] attachments, string smtpServer, string smtpAuthentication, string smtpUsername, string smtpPassword, bool smtpEnableSSL)
        {
            try
            {
                using (var message = new MailMessage(mailFrom, mailTo, subject, body))
                using (var client = new SmtpClient())
                {
                    if (!string.IsNullOrEmpty(cc))
                    {
                        message.CC.Add(cc);
                    }
                    if (!string.IsNullOrEmpty(bcc))
                    {
                        message.Bcc.Add(bcc);
                    }
                    message.Priority = (System.Net.Mail.MailPriority)Enum.Parse(typeof(System.Net.Mail.MailPriority), priority.ToString());
                    message.IsBodyHtml = bodyFormat == MailFormat.Html;
                    message.BodyEncoding = bodyEncoding;
                    message.SubjectEncoding = bodyEncoding;
                    foreach (var path in attachments.Where(a => !string.IsNullOrEmpty(a)))
                    {
                        message.Attachments.Add(new Attachment(path));
                    }
                    var smtp = System.Configuration.ConfigurationManager.GetSection("system.net/mailSettings/smtp") as System.Net.Configuration.SmtpSection;
                    if (smtp != null && smtp.DeliveryMethod == SmtpDeliveryMethod.SpecifiedPickupDirectory)
                    {
                        client.DeliveryMethod = SmtpDeliveryMethod.SpecifiedPickupDirectory;
                        var pickup = smtp.SpecifiedPickupDirectory.PickupDirectoryLocation;
                        client.PickupDirectoryLocation = Path.IsPathRooted(pickup) ? pickup : Globals.MapPath(pickup);
                        Directory.CreateDirectory(client.PickupDirectoryLocation);
                    }
                    else if (!string.IsNullOrEmpty(smtpServer))
                    {
                        var server = smtpServer.Split(':');
                        client.Host = server[0];
                        client.Port = server.Length > 1 ? int.Parse(server[1]) : 25;
                        client.EnableSsl = smtpEnableSSL;
                        // Only "1" sets credentials here, and any other value sends without them;
                        // DNN's NTLM setting "2", which uses the default credentials, has no
                        // effect in this stub.
                        if (smtpAuthentication == "1" && !string.IsNullOrEmpty(smtpUsername))
                        {
                            client.Credentials = new NetworkCredential(smtpUsername, smtpPassword);
                        }
                    }
                    client.Send(message);
                }
                return "";
            }
            catch (Exception exc)
            {
                return exc.Message;
            }
        }
    }
}

namespace DotNetNuke.Services.FileSystem
{
    public interface IFolderInfo
    {
        int FolderID { get; }
        int PortalID { get; }
        string FolderPath { get; }
        string PhysicalPath { get; }
        FolderPermissionCollection FolderPermissions { get; }
    }

    public interface IFileInfo
    {
        int FileId { get; }
        int FolderId { get; }
        string FileName { get; }
        string PhysicalPath { get; }
    }

    public class FolderInfo : IFolderInfo
    {
        public int FolderID { get; set; }
        public int PortalID { get; set; }
        public string FolderPath { get; set; }
        public string PhysicalPath { get; set; }
        public FolderPermissionCollection FolderPermissions { get; set; }
    }

    public class FileInfo : IFileInfo
    {
        public int FileId { get; set; }
        public int FolderId { get; set; }
        public string FileName { get; set; }
        public string PhysicalPath { get; set; }
    }

    /// <summary>Folders under the portal's home directory, with records kept in memory.</summary>
    public class FolderManager
    {
        private static readonly List<FolderInfo> Folders = new List<FolderInfo>();

        public static readonly FolderManager Instance = new FolderManager();

        public IFolderInfo GetFolder(int portalId, string folderPath)
        {
            lock (Folders)
            {
                return Folders.FirstOrDefault(f => f.PortalID == portalId && f.FolderPath == folderPath);
            }
        }

        public IFolderInfo AddFolder(int portalId, string folderPath)
        {
            var folder = new FolderInfo
            {
                PortalID = portalId,
                FolderPath = folderPath,
                PhysicalPath = Path.Combine(Globals.MapPath(new PortalSettings(portalId).HomeDirectory), folderPath),
                FolderPermissions = new FolderPermissionCollection()
            };
            Directory.CreateDirectory(folder.PhysicalPath);
            lock (Folders)
            {
                folder.FolderID = Folders.Count + 1;
                Folders.Add(folder);
            }
            return folder;
        }

        public void SetFolderPermission(IFolderInfo folder, int permissionId, int roleId)
        {
            // In this stub, only the folder object's in-memory list gets the entry and nothing is
            // stored, unlike DNN, which saves the permission.
            folder.FolderPermissions.Add(new FolderPermissionInfo { FolderID = folder.FolderID, PermissionID = permissionId, RoleID = roleId, AllowAccess = true });
        }
    }

    /// <summary>Files on disk in their folder, with records (id, name, path) kept in memory.</summary>
    public class FileManager
    {
        private static readonly List<FileInfo> Files = new List<FileInfo>();
        private static int _identity;

        public static readonly FileManager Instance = new FileManager();

        public IFileInfo AddFile(IFolderInfo folder, string fileName, Stream fileContent)
        {
            var file = new FileInfo { FolderId = folder.FolderID, FileName = fileName, PhysicalPath = Path.Combine(folder.PhysicalPath, fileName) };
            using (var output = File.Create(file.PhysicalPath))
            {
                fileContent.CopyTo(output);
            }
            lock (Files)
            {
                Files.RemoveAll(f => f.PhysicalPath == file.PhysicalPath);
                file.FileId = ++_identity;
                Files.Add(file);
            }
            return file;
        }

        public IFileInfo GetFile(int fileId)
        {
            lock (Files)
            {
                return Files.FirstOrDefault(f => f.FileId == fileId);
            }
        }

        public IFileInfo GetFile(IFolderInfo folder, string fileName)
        {
            lock (Files)
            {
                return folder == null ? null : Files.FirstOrDefault(f => f.FolderId == folder.FolderID && f.FileName == fileName);
            }
        }

        public void DeleteFile(IFileInfo file)
        {
            File.Delete(file.PhysicalPath);
            lock (Files)
            {
                Files.RemoveAll(f => f.FileId == file.FileId);
            }
        }
    }
}
