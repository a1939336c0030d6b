/*
 * Links files to job listings and removes them. Save records an existing stored file, identified
 * by its file id, as a ListingFile row whose FileUrl has the form "FileID=<id>". Delete parses the
 * id back out of that text to remove the stored file and then the row. DeleteTempFile removes a
 * file that was never attached, for the current portal.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Web;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.ComponentModel;
using AlteLor.Modules.RalbeVik.Components;
using AlteLor.Modules.RalbeVik.Components.Domain;
using AlteLor.Modules.RalbeVik.Components.Repository;
using AlteLor.Modules.RalbeVik.Localizations;
using DotNetNuke.Entities.Portals;
using DotNetNuke.Entities.Users;
using DotNetNuke.Services.Localization;

namespace AlteLor.Modules.RalbeVik.Ajax
{
    /// <summary>
    /// Summary description for ListingFileService
    /// </summary>
    [WebService(Namespace = "http://tempuri.org/")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    [ToolboxItem(false)]
    [System.Web.Script.Services.ScriptService]
    public class ListingFileService : System.Web.Services.WebService
    {
        /// <summary>
        /// The file is already stored under fileId; fileId 42 is recorded as "FileID=42", formatted
        /// with the invariant culture so the text is plain digits that Delete can parse.
        /// </summary>
        [WebMethod]
        public ListingFile Save(int jobListingId,
                       int fileId,
                       string fileName,string languageCode,int currentPortalId)
        {
            try
            {
                UserInfo objUser = UserController.GetUserByName(User.Identity.Name);
                int userId = objUser.UserID;

                //Save to Listing File
                var listingFile = new ListingFile
                {
                    JobListingId = jobListingId,
                    //replace back tilde `  to '
                    FileName = fileName.Replace("`", "'"),
                    FileUrl = "FileID=" + fileId.ToString(CultureInfo.InvariantCulture),
                    CreatedByUserId = userId,
                    LastModifiedByUserId = userId
                };

                GenericController<ListingFile>.Create(listingFile);

                // CurrentPortalId is set only on the returned object, after the row has been
                // created.
                listingFile.CurrentPortalId = currentPortalId;
                listingFile.DeleteButton = listingFile.DeleteButton.Replace("title='Delete'", "title='" + Localization.GetString("Delete.Text", MiscLocalization.ResourceFile, languageCode) + "'");
                return listingFile;
            }
            catch (Exception)
            {
                return null;
            }
        }

        [WebMethod]
        public void Delete(int listingFileId)
        {
            var listingFile = GenericController<ListingFile>.GetById(listingFileId);

            ////delete uploaded file from database and hard drive
            if (listingFile != null)
            {
                // Strips the "FileID=" prefix written by Save: "FileID=42" gives 42. The stored
                // file is deleted before its ListingFile row.
                FileHandling.DeleteFile(Convert.ToInt32(listingFile.FileUrl.Replace("FileID=", "")));
                GenericController<ListingFile>.Delete(listingFile);

            }
        }

        [WebMethod]
        public void DeleteTempFile(int fileId)
        {
            // The portal comes from the current request's portal settings, not from a parameter.
            FileHandling.DeleteUnattachedFile(fileId, PortalSettings.Current.PortalId);
        }
    }
}
