/*
 * Maps a row of the AlteLor_JL_ListingFile table that ties a stored file to a job listing. For
 * grids it renders a delete icon, a file-type icon and a link that opens the file in a new window.
 * File details come from FileHandling using the numeric id parsed from FileUrl.
 */
using System;
using System.Globalization;
using System.Web;
using DotNetNuke.ComponentModel.DataAnnotations;
using DotNetNuke.Services.Localization;
using AlteLor.Modules.RalbeVik.Components.Repository;
using AlteLor.Modules.RalbeVik.Localizations;

namespace AlteLor.Modules.RalbeVik.Components.Domain
{
    [TableName("AlteLor_JL_ListingFile")]
    [PrimaryKey("Id")]
    public class ListingFile : DomainObject
    {
        private bool _isDeleteButton;
        private string _deleteButton;

        [IgnoreColumn]
        public string DeleteButton
        {
            get
            {
                // Cached like the edit icons elsewhere; the setter pins any value.
                if (_isDeleteButton || !String.IsNullOrEmpty(_deleteButton)) return _deleteButton;

                _deleteButton =
                    "<img id='listingFileDelete_" + Id.ToString(CultureInfo.InvariantCulture) +
                    "' src='/DesktopModules/RalbeVik/Images/Icons/delete.png' title='" +
                    Localization.GetString("Delete.Text", MiscLocalization.ResourceFile) + "' alt='" +
                    Localization.GetString("Delete.Text", MiscLocalization.ResourceFile) + "' />";

                return _deleteButton;
            }
            set
            {
                _isDeleteButton = true;
                _deleteButton = value;
            }
        }

        [IgnoreColumn]
        public string FileTypeImage
        {
            get
            {
                return "<img id='listingFileIcon_" + Id.ToString(CultureInfo.InvariantCulture) + "' src='/DesktopModules/RalbeVik/Images/Icons/FileTypes/" +
                       FileTypeIconName + "' />";
            }
        }

        [IgnoreColumn]
        public string FileTypeIconName
        {
            // FileUrl is expected as FileID= followed by an id, so FileID=57 yields 57. That id
            // gives the file name, then its extension, then the icon file name. A FileUrl in any
            // other form makes Convert.ToInt32 throw.
            get { return FileHandling.GetFileTypeIcon(FileHandling.GetFileExtension(FileHandling.GetFileName(Convert.ToInt32(FileUrl.Replace("FileID=", ""))))); } 
        }

        [IgnoreColumn]
        public int CurrentPortalId { get; set; }
        [IgnoreColumn]
        public string FileNameWithLink
        {
            get
            {
                // The href points under /Portals/, then CurrentPortalId, then the hflJobListing
                // folder, and ends with the stored file's encoded name. The visible text is the
                // encoded FileName property. CurrentPortalId must be set first, or the path uses
                // portal 0.
                return "<a style='color: #333333!important;' href='/Portals/" + CurrentPortalId.ToString(CultureInfo.InvariantCulture) +
                       "/hflJobListing/" + HttpUtility.HtmlEncode(FileHandling.GetFileName(Convert.ToInt32(FileUrl.Replace("FileID=", "")))) +
                       "' target='_blank'>" + HttpUtility.HtmlEncode(FileName) + "</a>";
            }
        }

        public int JobListingId { get; set; }

        public String FileName { get; set; }

        public String FileUrl { get; set; }
    }
}
