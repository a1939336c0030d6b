/*
 * Stores, looks up and deletes uploaded files in one named folder of a DNN portal through the
 * FolderManager and FileManager singletons, and offers string helpers for file names and file type
 * icons. AddFile creates the folder on first use through CreateBaseFolder, saves the stream, then
 * finds the new file again by name to return its id. Every lookup by name goes through the same
 * folder constant. DeleteUnattachedFile links files to listing and candidate records by matching a
 * "FileID=<id>" url, then removes an unlinked file by name.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Web;
using System.Xml;
using DotNetNuke.Security.Permissions;
using DotNetNuke.Security.Roles;
using DotNetNuke.Services.FileSystem;
using AlteLor.Modules.RalbeVik.Components.Domain;
using AlteLor.Modules.RalbeVik.Components.Repository;

namespace AlteLor.Modules.RalbeVik.Components
{
    public class FileHandling
    {
        /// <summary>
        /// Folder name that is looked up, and created if absent, in each portal; every name-based
        /// lookup in this class goes through it.
        /// </summary>
        private const string Folder = "hflJobListing";

        /// <summary>
        /// Returns the stored file's id, or 0 when the lookup by name after saving finds nothing.
        /// </summary>
        public static int AddFile(string uploadedFileName, Stream uploadedFileStream, bool createNewName, int currentPortalId)
        {
            var folder = FolderManager.Instance.GetFolder(currentPortalId, Folder);
            string nameWithExtension;

            if (createNewName)
            {
                // A fresh GUID keeps generated names unique, so repeated uploads under one name
                // don't collide; only the uploaded extension is kept, e.g. "cv.pdf" becomes
                // "<guid>.pdf".
                nameWithExtension = Guid.NewGuid() + "." + GetFileExtension(uploadedFileName);
            }
            else
            {
                nameWithExtension = uploadedFileName;
            }

            // The folder is created on first use and then fetched again, because the add call
            // below needs the folder object.
            if (folder == null)
            {
                CreateBaseFolder(currentPortalId);
                folder = FolderManager.Instance.GetFolder(currentPortalId, Folder);
            }

            FileManager.Instance.AddFile(folder, nameWithExtension, uploadedFileStream);
            // The id does not come from the add call; the file is found again by its name in the
            // same folder.
            return GetFileId(nameWithExtension, currentPortalId);
        }

        public static void DeleteFile(string fileName, int currentPortalId)
        {
            var folder = FolderManager.Instance.GetFolder(currentPortalId, Folder);
            var file = FileManager.Instance.GetFile(folder, fileName);

            if (file != null)
            {
                FileManager.Instance.DeleteFile(file);
            }
        }

        public static void DeleteFile(int fileId)
        {
            var file = FileManager.Instance.GetFile(fileId);

            if (file != null)
            {
                FileManager.Instance.DeleteFile(file);
            }
        }

        /// <summary>
        /// Deletes an uploaded file of the portal's folder that no listing or candidate holds.
        /// </summary>
        public static void DeleteUnattachedFile(int fileId, int currentPortalId)
        {
            var fileUrl = "FileID=" + fileId.ToString(CultureInfo.InvariantCulture);

            // A file counts as attached when any listing or candidate record holds the url
            // "FileID=<id>", and each call reads both full record sets.
            if (!GenericController<ListingFile>.GetAll().Any(c => c.FileUrl == fileUrl) && !GenericController<CandidateFile>.GetAll().Any(c => c.FileUrl == fileUrl))
            {
                // Deletion works by name within the portal folder, so the id is first mapped to
                // its file name.
                DeleteFile(GetFileName(fileId), currentPortalId);
            }
        }

        public static void CreateBaseFolder(int currentPortalId)
        {
            var folder = FolderManager.Instance.GetFolder(currentPortalId, Folder);

            if (folder == null)
            {
                var newFolder = FolderManager.Instance.AddFolder(currentPortalId, Folder);
                // The physical directory is created together with the folder record so that files
                // can be written to disk.
                Directory.CreateDirectory(newFolder.PhysicalPath);

                FolderManager.Instance.SetFolderPermission(newFolder, 1, 1);

                var permissionController = new PermissionController();
                // Single throws unless exactly one permission matches this code and key.
                var folderWritePermission = permissionController.GetPermissionByCodeAndKey("SYSTEM_FOLDER", "WRITE").Cast<PermissionInfo>().Single();

                var roleController = new RoleController();
                var role = roleController.GetRoleByName(newFolder.PortalID, "Registered Users");

                var folderPermissions = newFolder.FolderPermissions;
                // This entry applies the write permission to the "Registered Users" role with
                // AllowAccess false and binds it to no single user. It is added to the new
                // folder's permission collection.
                var folderPermission = new FolderPermissionInfo
                {
                    FolderID = newFolder.FolderID,
                    PermissionID = folderWritePermission.PermissionID,
                    RoleID = role.RoleID,
                    UserID = DotNetNuke.Common.Utilities.Null.NullInteger,
                    PermissionKey = folderWritePermission.PermissionKey,
                    AllowAccess = false
                };

                folderPermissions.Add(folderPermission);
            }
        }

        public static int GetFileId(string fileName, int currentPortalId)
        {
            var folder = FolderManager.Instance.GetFolder(currentPortalId, Folder);
            var file = FileManager.Instance.GetFile(folder, fileName);

            if (file == null)
            {
                // A result of 0 means that no file of that name exists in the folder.
                return 0;
            }

            return file.FileId;
        }

        public static string GetFileTypeIcon(string fileExtension)
        {
            if (!string.IsNullOrEmpty(fileExtension))
            {
                XmlDocument document = new XmlDocument();
                document.XmlResolver = null;
                // The file type list is read from disk on every call, and mapping its path needs a
                // current HTTP request.
                document.Load(HttpContext.Current.Server.MapPath("~/DesktopModules/RalbeVik/FileType/FileType.xml"));

                XmlNodeList fileTypes = document.SelectNodes("FileTypes/FileType");

                if (fileTypes != null)
                {
                    // The extension is lowercased and then compared exactly with each Extension
                    // attribute, so "PDF" matches an entry for "pdf", but entries written in
                    // capitals never match.
                    var filteredFileTypes = fileTypes.Cast<XmlElement>().Where(fileType => fileExtension.ToLower() == fileType.GetAttribute("Extension"));

                    foreach (XmlElement filteredFileType in filteredFileTypes)
                    {
                        // The first matching entry wins, and any later entries for the same
                        // extension are ignored.
                        return filteredFileType.GetAttribute("Icon");
                    }
                }

                // This fallback icon is used for an extension with no entry; an empty extension
                // returns "" instead.
                return "file_icon.png";
            }

            return "";
        }

        public static string GetFileExtension(string fileName)
        {
            if (!string.IsNullOrEmpty(fileName))
            {
                // Path.GetExtension keeps the dot and takes only the last part: "cv.final.pdf"
                // gives ".pdf", which Substring turns into "pdf".
                string fileExtension = Path.GetExtension(fileName);
                if (string.IsNullOrEmpty(fileExtension))
                {
                    return "";
                }
                return fileExtension.Substring(1);
            }

            // Null or empty input returns null, while a name without an extension returns "".
            return null;
        }

        public static string GetFileNameWithoutExtension(string fileName)
        {
            if (!string.IsNullOrEmpty(fileName))
            {
                string fileExtension = Path.GetExtension(fileName);
                if (string.IsNullOrEmpty(fileExtension))
                {
                    return fileName;
                }
                // Removes the dotted extension wherever it occurs in the name, e.g. "report.pdf"
                // becomes "report".
                return fileName.Replace("." + fileExtension.Substring(1), "");
            }

            return null;
        }

        public static string GetFileName(int fileId)
        {
            var file = FileManager.Instance.GetFile(fileId);

            if (file == null)
            {
                // An id with no matching file returns an empty name.
                return "";
            }

            return file.FileName;
        }

        public static string GetPhysicalPath(int fileId)
        {
            var file = FileManager.Instance.GetFile(fileId);

            if (file == null)
            {
                // An id with no matching file returns an empty path.
                return "";
            }

            return file.PhysicalPath;
        }
    }
}
