/*
 * Represents one row of the AlteLor_JL_JobListing table through DNN's data annotations, and adds
 * unmapped properties that turn the row into display text for module pages. Localized text such as
 * position and info is fetched from repository controllers keyed by Id and LocalizationValue.
 * LocalizationValue falls back to the portal's DefaultLanguage setting, so CurrentPortalId, and
 * CurrentModuleId for edit links, must be assigned before those properties are read. EditButton,
 * CopyButton, Active and ListingItem are built on first read and cached in backing fields, and
 * assigning one through its setter pins that value. JobType, JobCategory and AreaCode query the
 * repository on every read.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Web;
using DotNetNuke.ComponentModel.DataAnnotations;
using DotNetNuke.Entities.Portals;
using DotNetNuke.Security;
using DotNetNuke.Services.Localization;
using AlteLor.Modules.RalbeVik.Components.Repository;
using AlteLor.Modules.RalbeVik.Helper;
using AlteLor.Modules.RalbeVik.Localizations;

namespace AlteLor.Modules.RalbeVik.Components.Domain
{
    [PrimaryKey("Id")]
    [TableName("AlteLor_JL_JobListing")]
    public class JobListing : DomainObject
    {
        /// <summary>
        /// Each cached display string pairs a flag with its field. The flag records that a caller
        /// assigned the value, so an assigned value, even null or empty, is returned as it is and
        /// never rebuilt.
        /// </summary>
        private bool _isEditButton;
        private string _editButton;
        
        private bool _isCopyButton;
        private string _copyButton;

        private bool _isActiveMessage;
        private string _activeMessage;

        /// <summary>
        /// Holds a language code set by a caller or, once read, the portal default; null or empty
        /// means not yet resolved.
        /// </summary>
        private string _localizationValue;

        private string _listingItem;
        private bool _isListingItem;

        [IgnoreColumn]
        public string EditButton
        {
            get
            {
                // A non-empty cached value is reused. If an earlier build ended in one of the
                // catch blocks below, the field holds an empty string, so the markup is rebuilt
                // and the link lookup retried on the next read.
                if (_isEditButton || !String.IsNullOrEmpty(_editButton)) return _editButton;

                UrlHelper urlHelper = new UrlHelper();
                
                PortalSettings currentPortalSetting = new PortalSettings(CurrentPortalId);
                // With portal pop-ups enabled, the onclick runs the script returned by
                // UrlHelper.GetPopupLink for the EditListing control. Otherwise it sends the whole
                // window to the edit URL.
                if (currentPortalSetting.EnablePopUps)
                {
                    try
                    {
                        _editButton =
                            "<img id='jobListingEdit_" + Id.ToString(CultureInfo.InvariantCulture) +
                            "' src='/DesktopModules/RalbeVik/Images/Icons/edit.png' title='" +
                            Localization.GetString("Edit.Text", MiscLocalization.ResourceFile) + "' alt='" +
                            Localization.GetString("Edit.Text", MiscLocalization.ResourceFile) + "' onclick=\"return " +
                            urlHelper.GetPopupLink(CurrentModuleId, "EditListing", Id, 600, 900) + "\" />";
                    }
                    catch (Exception)
                    {
                        // Any failure while building the link leaves the button empty, so the row
                        // still renders.
                        _editButton = "";
                    }
                }
                else
                {
                    // Query parameters for the full-page edit link. With Id 42, module 380 and
                    // language en-US they read Id=42, mid=380 and LanguageCode=en-US. Reading
                    // LocalizationValue here may load the portal default.
                    List<string> parameters = new List<string>
                                                  {
                                                      "Id=" + Id.ToString(CultureInfo.InvariantCulture),
                                                      "mid=" + CurrentModuleId.ToString(CultureInfo.InvariantCulture),
                                                      "LanguageCode=" + LocalizationValue
                                                  };

                    try
                    {
                        _editButton =
                            "<img id='jobListingEdit_" + Id.ToString(CultureInfo.InvariantCulture) +
                            "' src='/DesktopModules/RalbeVik/Images/Icons/edit.png' title='" +
                            Localization.GetString("Edit.Text", MiscLocalization.ResourceFile) + "' alt='" +
                            Localization.GetString("Edit.Text", MiscLocalization.ResourceFile) +
                            "' onclick=\"window.location.href='" +
                            urlHelper.EditUrl(String.Empty, String.Empty, "EditListing",
                                              parameters.ToArray()) + "';\" />";
                    }
                    catch (Exception)
                    {
                        _editButton = "";
                    }
                }

                return _editButton;
            }
            set
            {
                _isEditButton = true;
                _editButton = value;
            }
        }

        [IgnoreColumn]
        public string CopyButton
        {
            get
            {
                // Same caching rule as EditButton. The copy icon has no click handler, and its
                // only per-row value is the element id jobListingCopy_ followed by Id.
                if (_isCopyButton || !String.IsNullOrEmpty(_copyButton)) return _copyButton;

                _copyButton =
                            "<img id='jobListingCopy_" + Id.ToString(CultureInfo.InvariantCulture) +
                            "' src='/DesktopModules/RalbeVik/Images/Icons/copy.png' title='" +
                            Localization.GetString("Copy.Text", MiscLocalization.ResourceFile) + "' alt='" +
                            Localization.GetString("Copy.Text", MiscLocalization.ResourceFile) + "' />";

                return _copyButton;
            }
            set
            {
                _isCopyButton = true;
                _copyButton = value;
            }
        }

        [IgnoreColumn]
        public string Active
        {
            get
            {
                if (_isActiveMessage || !String.IsNullOrEmpty(_activeMessage)) return _activeMessage;
                
                // Localized Yes or No text from the shared resource file, chosen by IsActive.
                _activeMessage = IsActive ? Localization.GetString("Yes.Text", MiscLocalization.ResourceFile) : Localization.GetString("No.Text", MiscLocalization.ResourceFile);

                return _activeMessage;
            }
            set
            {
                _isActiveMessage = true;
                _activeMessage = value;
            }
        }

        [IgnoreColumn]
        public string ListingItem
        {
            get
            {
                // Builds the summary block for listing views: a linked position title, the info
                // text, area code, job category and posting date, each in its own div with a CSS
                // class. It is cached like the other rendered strings.
                if (_isListingItem || !String.IsNullOrEmpty(_listingItem)) return _listingItem;

                PortalSettings currentPortalSetting = new PortalSettings(CurrentPortalId);

                // Both lookups use the current LocalizationValue. When no row exists for that
                // language the result is null, and the block shows empty text in its place.
                ListingPosition listingPosition = ListingPositionController.GetByJobListing(Id, LocalizationValue);
                ListingInfo listingInfo = ListingInfoController.GetByJobListing(Id, LocalizationValue);

                // An id of zero or below means none was chosen, so the repository lookup in
                // AreaCode or JobCategory is skipped and the field stays blank.
                string areaCode = AreaCodeId > 0 ? AreaCode : "";
                string jobCategory = JobCategoryId > 0 ? JobCategory :"";

                List<string> parameters = new List<string>
                                              {
                                                  "lid=" + Id.ToString(CultureInfo.InvariantCulture)
                                              };

                // The portal settings built from the id are given the portal's default alias, and
                // NavigateURL receives these settings to build the link.
                currentPortalSetting.PortalAlias = new PortalAliasController().GetPortalAlias(currentPortalSetting.DefaultPortalAlias, CurrentPortalId);
                string tabUrl;
                try
                {
                    // The target page id comes from the JobListingViewTab setting, and lid carries
                    // this listing's Id. If the value is not an integer, or any exception occurs
                    // while reading the setting or building the URL, tabUrl stays empty and the
                    // title links to an empty href.
                    tabUrl =
                        DotNetNuke.Common.Globals.NavigateURL(
                            Convert.ToInt32(
                                SettingController.GetByName("JobListingViewTab", CurrentPortalId).SettingValue),
                            false,
                            currentPortalSetting,
                            "",
                            parameters.ToArray());
                }
                catch (Exception)
                {
                    tabUrl = "";
                }

                // Position, area code, category and URL are HTML-encoded. The info text is passed
                // through PortalSecurity.InputFilter with NoScripting instead of being encoded.
                // Localized labels and the formatted date are inserted as they are.
                _listingItem = "<div class='ListingPosition'><a href='" + HttpUtility.HtmlEncode(tabUrl) + "'>" +
                               (listingPosition != null ? HttpUtility.HtmlEncode(listingPosition.Position) : "") +
                               "</a></div>\r\n" +
                               "                           <div class='ListingInfo'><span>" +
                               (listingInfo != null
                                    ? new PortalSecurity().InputFilter(listingInfo.InfoValue ?? "", PortalSecurity.FilterFlag.NoScripting)
                                    : "") +
                               "</span></div>\r\n" +
                               "                           <div class='AreaCode'><span>" +
                               Localization.GetString("Area.Text", MiscLocalization.ResourceFile) +
                               "</span> <span class='ListingData'>" + HttpUtility.HtmlEncode(areaCode) + "</span></div>\r\n" +
                               "                           <div class='JobCategory'><span>" +
                               Localization.GetString("JobCategory.Text", MiscLocalization.ResourceFile) +
                               "</span> <span class='ListingData'>" + HttpUtility.HtmlEncode(jobCategory) + "</span></div>\r\n" +
                               "                           <hr/><div class='Posted'><span>" +
                               Localization.GetString("Published.Text", MiscLocalization.ResourceFile) + "</span> <span>" +
                               DatePostedFormatted + "</span></div>";

                return _listingItem;
            }
            set
            {
                _isListingItem = true;
                _listingItem = value;
            }
        }

        [IgnoreColumn]
        public int CurrentModuleId { get; set; }
        [IgnoreColumn]
        public int CurrentPortalId { get; set; }

        [IgnoreColumn]
        public string LocalizationValue
        {
            get
            {
                // Resolved lazily. The first read while empty loads the DefaultLanguage setting
                // for CurrentPortalId and stores it, and later reads and every lookup that depends
                // on it reuse that code until a caller assigns another.
                if (String.IsNullOrEmpty(_localizationValue))
                {
                    Setting defaultLanguageSetting = SettingController.GetByName("DefaultLanguage",
                                                                                 CurrentPortalId);
                    _localizationValue = defaultLanguageSetting.SettingValue;
                }
                return _localizationValue;
            }
            set
            {
                _localizationValue = value;
            }
        }

        [IgnoreColumn]
        public string Position
        {
            get
            {
                // Queried on every read, unlike the cached ListingItem. Returns an empty string
                // when no position exists for this language.
                ListingPosition position = ListingPositionController.GetByJobListing(Id, LocalizationValue);

                return position == null ? "" : position.Position;
            }
        }
        
        [IgnoreColumn]
        public string PositionLink
        {
            get {
                // Builds the same listing-view link as ListingItem, with the same empty-href
                // fallback, but wraps only the encoded position title and is rebuilt on every
                // read.
                PortalSettings currentPortalSetting = new PortalSettings(CurrentPortalId);
                List<string> parameters = new List<string>
                                              {
                                                  "lid=" + Id.ToString(CultureInfo.InvariantCulture)
                                              };
                
                currentPortalSetting.PortalAlias = new PortalAliasController().GetPortalAlias(currentPortalSetting.DefaultPortalAlias, CurrentPortalId);
                string tabUrl;
                try
                {
                    tabUrl =
                        DotNetNuke.Common.Globals.NavigateURL(
                            Convert.ToInt32(
                                SettingController.GetByName("JobListingViewTab", CurrentPortalId).SettingValue),
                            false,
                            currentPortalSetting,
                            "",
                            parameters.ToArray());
                }
                catch (Exception)
                {
                    tabUrl = "";
                }


                return "<a href='"+HttpUtility.HtmlEncode(tabUrl)+"'>" + HttpUtility.HtmlEncode(Position) + "</a>"; 
            }
        }

        [IgnoreColumn]
        public string Info
        {
            get
            {
                ListingInfo info = ListingInfoController.GetByJobListing(Id, LocalizationValue);

                return info == null ? "" : info.InfoValue;
            }
        }

        [IgnoreColumn]
        public string JobType
        {
            get
            {
                // Unlike Position and Info, JobType, JobCategory and AreaCode ignore
                // LocalizationValue and are fetched by id alone on each read; an unknown id gives
                // an empty string.
                JobType jobType = GenericController<JobType>.GetById(JobTypeId);

                return jobType == null ? "" : jobType.JobTypeValue;
            }
        }

        [IgnoreColumn]
        public string JobCategory
        {
            get
            {
                JobCategory category = GenericController<JobCategory>.GetById(JobCategoryId);

                return category == null ? "" : category.Category;
            }
        }

        [IgnoreColumn]
        public string AreaCode
        {
            get
            {
                AreaCode areaCode = GenericController<AreaCode>.GetById(AreaCodeId);

                return areaCode == null ? "" : areaCode.AreaCodeValue;
            }
        }

        [IgnoreColumn]
        public string DatePostedFormatted
        {
            get { 
                // Without a DateFormat, the current culture's short date pattern {0:d} is used.
                // Otherwise the format is wrapped into a composite string, so dd.MM.yyyy becomes
                // {0:dd.MM.yyyy} and prints day, month and four-digit year separated by dots. A
                // null DatePosted gives an empty string in both cases.
                if (String.IsNullOrEmpty(DateFormat))
                    return DatePosted == null ? "" : String.Format("{0:d}", DatePosted.Value);

                String dateToFormat = "{0:" + DateFormat + "}";

                return DatePosted == null ? "" : String.Format(dateToFormat, DatePosted.Value); 
            }
        }

        [IgnoreColumn]
        public string ExpirationDateFormatted
        {
            get
            {
                // Same formatting rule as DatePostedFormatted, applied to ExpirationDate.
                if (String.IsNullOrEmpty(DateFormat))
                    return ExpirationDate == null ? "" : String.Format("{0:d}", ExpirationDate.Value);

                String dateToFormat = "{0:" + DateFormat + "}";

                return ExpirationDate == null ? "" : String.Format(dateToFormat, ExpirationDate.Value);
            }
        }

        /// <summary>
        /// Optional .NET date format string used by both formatted date properties; it is not
        /// stored in the table.
        /// </summary>
        [IgnoreColumn]
        public string DateFormat { get; set; }

        /// <summary>
        /// The properties below have no IgnoreColumn attribute and map to columns of the table.
        /// </summary>
        public int PortalId { get; set; }
        
        public String JobListingNumber { get; set; }

        public DateTime? DatePosted { get; set; }
        
        public int JobTypeId { get; set; }
        
        public int JobCategoryId { get; set; }
        
        public int AreaCodeId { get; set; }
        
        public bool IsActive { get; set; }
        
        public bool UseInRotator { get; set; }
        
        public String Comment { get; set; }

        public DateTime? ExpirationDate { get; set; }
    }
}
