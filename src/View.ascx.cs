/*
 * Shows one job listing, chosen by the "lid" request value, in a DotNetNuke module view. Page_Load
 * parses that id and, only on the first request, reads the "language" cookie and calls LoadData.
 * LoadData fills labels from the listing and its localized position, info, general text and
 * per-category content, binds the file list, and applies portal settings for sharing, printing,
 * recommending, guest upload and editor comments. It also stores the id and the resolved language
 * in hidden fields, so that lbPrintListing_Click can fetch the listing again on a postback and
 * stream it as a PDF.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using DotNetNuke.Common;
using DotNetNuke.Common.Utilities;
using DotNetNuke.Entities.Modules;
using DotNetNuke.Entities.Portals;
using DotNetNuke.Framework;
using DotNetNuke.Security.Permissions;
using DotNetNuke.Services.Exceptions;
using DotNetNuke.Services.Localization;
using AlteLor.Modules.RalbeVik.Components;
using AlteLor.Modules.RalbeVik.Components.Domain;
using AlteLor.Modules.RalbeVik.Components.Repository;
using AlteLor.Modules.RalbeVik.Helper;

namespace AlteLor.Modules.RalbeVik
{
    /// <summary>
    /// State is kept in private fields that LoadData fills; on a postback LoadData does not run, so
    /// those fields keep their initial values and only the hidden fields and view state carry data
    /// across.
    /// </summary>
    public class View : RalbeVikModuleBase
    {
        #region Controls

        /// <summary>
        /// Server controls from the .ascx markup; ASP.NET assigns each one to the protected field
        /// whose name matches its ID.
        /// </summary>
        protected Label lblListingPositionData;
        protected Label lblShortProfile;
        protected Label lblListingInfoData;
        protected Label lblJobNumber;
        protected Label lblJobNumberData;
        protected Label lblJobCategory;
        protected Label lblJobCategoryData;
        protected Label lblJobType;
        protected Label lblJobTypeData;
        protected Label lblArea;
        protected Label lblAreaData;
        protected Label lblPublished;
        protected Label lblPublishedData;
        protected HtmlGenericControl PrintableVersion;
        protected Image imgPrint;
        protected LinkButton lbPrintListing;
        protected HtmlGenericControl ListingViewSocialMedia;
        protected HtmlGenericControl Share;
        protected Label lblShareOn;
        protected HtmlGenericControl FacebookLink;
        protected HtmlGenericControl TwitterLink;
        protected HtmlGenericControl GooglePlusLink;
        protected HtmlGenericControl linkedIn;
        protected PlaceHolder phViewListing;
        protected Label lblGeneralInfoTab;
        protected Label lblContactTab;
        protected Label lblFilesTab;
        protected Label lblTellAFriendTab;
        protected Label lblListingGeneralData;
        protected Label lblSendInfo;
        protected Label lblName;
        protected RequiredFieldValidator valRequiredName;
        protected TextBox txtName;
        protected Label lblEmail;
        protected RequiredFieldValidator valRequiredEmail;
        protected RegularExpressionValidator valRegularExpressionEmail;
        protected TextBox txtEmail;
        protected Label lblPhone;
        protected TextBox txtPhone;
        protected HtmlGenericControl FileUpload;
        protected Label lblAttachFiles;
        protected ListBox lbFiles;
        protected Label lblMessage;
        protected TextBox txtMessage;
        protected LinkButton btnSend;
        protected Label lblFurtherInfo;
        protected Repeater rptFiles;
        protected Label lblTellAFriendInfo;
        protected Label lblYourName;
        protected RequiredFieldValidator valRequiredYourName;
        protected TextBox txtYourName;
        protected Label lblFriendEmail;
        protected RequiredFieldValidator valRequiredFriendEmail;
        protected RegularExpressionValidator valRegularExpressionFriendEmail;
        protected TextBox txtFriendEmail;
        protected Label lblMessageToFriend;
        protected TextBox txtMessageToFriend;
        protected LinkButton btnSendToFriend;
        protected HtmlGenericControl Comment;
        protected Label lblCommentHeader;
        protected ImageButton btnEdit;
        protected Label lblComment;
        protected LinkButton btnBack;
        protected PlaceHolder MessagePlaceHolder;
        protected HiddenField hidListingId;
        protected HiddenField hidLanguageCode;

        #endregion

        #region Properties

        /// <summary>
        /// Absolute link to this listing on the configured view tab; it stays empty unless the
        /// ShowSocialMedia setting is true.
        /// </summary>
        private string _url = "";

        /// <summary>
        /// Localized share note, URL-encoded only when read through ShareNoteTwitter.
        /// </summary>
        private string _shareNoteTwitter = "";

        /// <summary>
        /// Cookie language with hyphens turned into underscores, so "en-US" becomes "en_US"; empty
        /// when no language cookie was sent.
        /// </summary>
        private string _linkedInLanguageCode = "";

        /// <summary>
        /// Position text of the listing, or empty when no position exists in the cookie language or
        /// in the fallback language.
        /// </summary>
        private string _title = "";

        /// <summary>
        /// Listing id parsed from the "lid" request value; zero until Page_Load sets it.
        /// </summary>
        private int _id;

        /// <summary>
        /// Copied from PortalId at the start of LoadData, before the file list and share URL use
        /// it.
        /// </summary>
        public int CurrentPortalId { get; set; }

        /// <summary>
        /// Null when no language cookie was sent; LoadData replaces it with the DefaultLanguage
        /// setting when no position exists in the current value.
        /// </summary>
        public string Language { get; private set; }

        /// <summary>
        /// "99" when AllowToRecommend is true, "3" when it is false, and null when the setting is
        /// missing or LoadData did not run.
        /// </summary>
        public string DisabledTabIndex { get; private set; }        
        
        public string Url
        {
            get
            {
                return _url;
            }
        }

        public string Title
        {
            get
            {
                return  _title;
            }
        }

        /// <summary>
        /// Encoded on every read so the note can be placed in a query string.
        /// </summary>
        public string ShareNoteTwitter
        {
            get
            {
                return Server.UrlEncode(_shareNoteTwitter);
            }
        }

        public string LinkedInLanguageCode
        {
            get
            {
                return _linkedInLanguageCode;
            }
        }


        #endregion

        #region LoadPage

        /// <summary>
        /// Request["lid"] looks in the query string, form, cookies and server variables; "42" sets
        /// _id to 42, while a non-numeric value makes Convert.ToInt32 throw into the catch below.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                if (!string.IsNullOrEmpty(Request["lid"]))
                {
                    _id = Convert.ToInt32(Request["lid"]);
                }
                else
                {
                    // With no id, the error message is shown and nothing else is loaded.
                    Messages.ShowErrorMessage(MessagePlaceHolder,
                       Localization.GetString("ErrorMissingId.Text", LocalResourceFile));
                    return;
                }

                // On postbacks LoadData is skipped, so the added placeholder paragraphs and head
                // meta tags are not rebuilt and Language stays unset.
                if (!Page.IsPostBack)
                {
                    var languageCookie = Request.Cookies["language"];

                    if (languageCookie != null)
                    {
                        Language = languageCookie.Value;

                        _linkedInLanguageCode = Language.Replace("-", "_");
                    }

                    LoadData();
                }
            }
            catch (Exception exc)
            {
                // Any exception from parsing or loading, including bool.Parse on a malformed
                // setting, is passed to the DNN module load exception handling.
                Exceptions.ProcessModuleLoadException(this, exc);
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Runs on a postback, so it reads the id and language from the hidden fields LoadData
        /// filled rather than from _id or Language; a listing that no longer exists writes nothing.
        /// </summary>
        protected void lbPrintListing_Click(object sender, EventArgs e)
        {
            var jobListing = GenericController<JobListing>.GetById(Convert.ToInt32(hidListingId.Value));

            if (jobListing != null)
            {
                // The DateFormat setting, or an empty string when the setting is absent, is put on
                // the listing before the PDF is built.
                var dateFormat = SettingController.GetByName("DateFormat", PortalId);
                var format = "";
                if(dateFormat != null)
                {
                    format = dateFormat.SettingValue;
                }
                jobListing.DateFormat = format;

                // With a localized "JobListing.Text" of "Job" and listing number "A12", "Job_A12"
                // goes through GetFileName and ".pdf" is appended to the result.
                Response.AppendHeader("Content-Disposition", "attachment; filename=" + JobListingPdfHandling.GetFileName(Localization.GetString("JobListing.Text", LocalResourceFile) + "_" + jobListing.JobListingNumber) + ".pdf");
                Response.ContentType = "application/pdf";
                Response.BinaryWrite(JobListingPdfHandling.GetDataAsRaw(jobListing, hidLanguageCode.Value));
                // Response.End stops the request so no page HTML follows the PDF bytes.
                Response.End();
            }
        }

        #region LoadData

        /// <summary>
        ///  Method for loading data to fields.
        /// </summary>
        private void LoadData()
        {
            CurrentPortalId = PortalId;

            // A zero or negative id skips all loading, leaving the labels as the markup declares
            // them.
            if (_id > 0)
            {
                hidListingId.Value = _id.ToString(CultureInfo.InvariantCulture);

                var listing = GenericController<JobListing>.GetById(_id);
                if (listing != null)
                {
                    // If no position exists in the requested language, Language switches to the
                    // portal's DefaultLanguage and the lookup repeats; every later localized
                    // lookup and the hidden language field then use that language.
                    var listingPosition = ListingPositionController.GetByJobListing(_id, Language);
                    if(listingPosition == null)
                    {
                        Language = SettingController.GetByName("DefaultLanguage", PortalId).SettingValue;
                        listingPosition = ListingPositionController.GetByJobListing(_id, Language);
                    }

                    ((CDefault) Page).Title = listingPosition != null ? listingPosition.Position : "";
                    _title = listingPosition != null ? listingPosition.Position : "";
                    hidLanguageCode.Value = Language;

                    if (listingPosition != null)
                    {
                        lblListingPositionData.Text = listingPosition.Position;
                    }

                    // Same DateFormat handling as the print handler, set before
                    // DatePostedFormatted is read.
                    var dateFormat = SettingController.GetByName("DateFormat", PortalId);
                    var format = "";
                    if (dateFormat != null)
                    {
                        format = dateFormat.SettingValue;
                    }
                    listing.DateFormat = format;
                    lblPublishedData.Text = listing.DatePostedFormatted;

                    var listingInfo = ListingInfoController.GetByJobListing(_id, Language);

                    if (listingInfo != null)
                    {
                        lblListingInfoData.Text = listingInfo.InfoValue;
                    }

                    lblJobNumberData.Text = listing.JobListingNumber;

                    var category = GenericController<JobCategory>.GetById(listing.JobCategoryId);

                    if (category != null)
                    {
                        lblJobCategoryData.Text = category.Category;
                    }

                    var jobType = GenericController<JobType>.GetById(listing.JobTypeId);

                    if (jobType != null)
                    {
                        lblJobTypeData.Text = jobType.JobTypeValue;
                    }

                    var areaCode = GenericController<AreaCode>.GetById(listing.AreaCodeId);

                    if (areaCode != null)
                    {
                        lblAreaData.Text = areaCode.AreaCodeValue;
                    }

                    var listingGeneral = ListingGeneralController.GetByLanguage(PortalId, Language);
                    if (listingGeneral != null)
                    {
                        lblListingGeneralData.Text = listingGeneral.GeneralValue;
                    }

                    // Only active categories of this portal whose localization matches the
                    // resolved Language are used, in SortOrderId order.
                    var listingCategories = GenericController<ListingCategory>.GetAll()
                        .Where(c => c.IsActive && c.PortalId == PortalId && c.LocalizationValue == Language).OrderBy(c => c.SortOrderId);

                    // Each category adds three paragraphs to the placeholder: its name, this
                    // listing's content for it, and a spacer.
                    foreach (var listingCategory in listingCategories)
                    {
                        var listingContent = ListingContentController.GetByJobListing(_id, listingCategory.Id, Language);
                        var lblCategoryName = new HtmlGenericControl("p") { InnerText = listingCategory.Category };

                        // The content value is HTML-decoded and set as InnerHtml, so it renders as
                        // markup, while the category name goes through InnerText and is encoded.
                        var lblContent = new HtmlGenericControl("p") { InnerHtml = Server.HtmlDecode(listingContent.ContentValue) };
                        var linebreak = new HtmlGenericControl("p") { InnerHtml = "<br /><br />" };

                        lblCategoryName.Attributes.Add("class", "ListingCategoryHeader");
                        lblContent.Attributes.Add("class", "ListingContent");
                        
                        phViewListing.Controls.Add(lblCategoryName);
                        phViewListing.Controls.Add(lblContent);
                        phViewListing.Controls.Add(linebreak);
                    }

                    // Attached files are looked up by listing id and portal and bound to the
                    // repeater.
                    rptFiles.DataSource = ListingFileController.GetByJobListing(_id, CurrentPortalId);
                    rptFiles.DataBind();


                    var settingShowSocialMedia = SettingController.GetByName("ShowSocialMedia", PortalId);

                    if (settingShowSocialMedia != null)
                    {
                        // bool.Parse accepts only "True" or "False", ignoring case and surrounding
                        // whitespace; any other value throws.
                        ListingViewSocialMedia.Visible = bool.Parse(settingShowSocialMedia.SettingValue);

                        if (bool.Parse(settingShowSocialMedia.SettingValue))
                        {
                            var portalSetting = new PortalSettings(CurrentPortalId);

                            // The share URL points to the tab named by the JobListingViewTab
                            // setting, with "lid=42" for listing 42, built on the portal's default
                            // alias rather than on the alias of this request.
                            var parameters = new List<string> { "lid=" + _id.ToString(CultureInfo.InvariantCulture) };
                            var defaultPortalAlias = portalSetting.DefaultPortalAlias;
                            var aliasController = new PortalAliasController();
                            portalSetting.PortalAlias = aliasController.GetPortalAlias(defaultPortalAlias, CurrentPortalId);

                            _url = Globals.NavigateURL(Convert.ToInt32(SettingController.GetByName("JobListingViewTab", CurrentPortalId).SettingValue), false, portalSetting, "", parameters.ToArray());
                            _shareNoteTwitter = Localization.GetString("lblLookAtThisJob.Text", LocalResourceFile);

                            // Open Graph meta tags (url, type, title, description and image) are
                            // appended to the page head so shared links show the listing's
                            // details.
                            var facebookTagUrl = new HtmlGenericControl("meta");
                            facebookTagUrl.Attributes["property"] = "og:url";
                            facebookTagUrl.Attributes["content"] = _url;                            
                            Page.Header.Controls.Add(facebookTagUrl);

                            var facebookTagType = new HtmlGenericControl("meta");
                            facebookTagType.Attributes["property"] = "og:type";
                            facebookTagType.Attributes["content"] = "website";
                            Page.Header.Controls.Add(facebookTagType);

                            var facebookTagTitle= new HtmlGenericControl("meta");
                            facebookTagTitle.Attributes["property"] = "og:title";
                            facebookTagTitle.Attributes["content"] = _title;
                            Page.Header.Controls.Add(facebookTagTitle);

                            var facebookTagDescription = new HtmlGenericControl("meta");
                            facebookTagDescription.Attributes["property"] = "og:description";
                            // The description reuses the listing info text, or an empty string
                            // when there is none.
                            facebookTagDescription.Attributes["content"] = listingInfo != null ? listingInfo.InfoValue : "";
                            Page.Header.Controls.Add(facebookTagDescription);

                            var imageUrl = "";

                            // The image is the portal logo, addressed with the current request's
                            // alias and a fixed http scheme; it stays empty when that alias is
                            // null.
                            if (PortalSettings.PortalAlias != null)
                                imageUrl = string.Concat("http://", PortalSettings.PortalAlias.HTTPAlias, PortalSettings.HomeDirectory, PortalSettings.LogoFile);

                            var facebookTagImage = new HtmlGenericControl("meta");
                            facebookTagImage.Attributes["property"] = "og:image";
                            facebookTagImage.Attributes["content"] = imageUrl;
                            Page.Header.Controls.Add(facebookTagImage);
                        }
                    }

                    var settingAllowToPrintListing = SettingController.GetByName("AllowToPrintListing", PortalId);

                    if (settingAllowToPrintListing != null)
                    {
                        // Setting present hides or shows the print link; when absent, the markup's
                        // visibility is kept.
                        PrintableVersion.Visible = bool.Parse(settingAllowToPrintListing.SettingValue);
                    }

                    var settingAllowToRecommend = SettingController.GetByName("AllowToRecommend", PortalId);

                    if (settingAllowToRecommend != null)
                    {
                        // The value feeds the tell-a-friend tab index exposed to the page, e.g.
                        // true gives "99".
                        DisabledTabIndex = bool.Parse(settingAllowToRecommend.SettingValue) ? "99" : "3";

                        // The prefilled message is the greeting, a newline, the tell-a-friend
                        // text, a blank line, the position, a blank line and the absolute URL of
                        // the current request.
                        var messageTemplate = Localization.GetString("lblHello.Text", LocalResourceFile) + "\n" +
                                              Localization.GetString("lblTellAFriendMessage.Text", LocalResourceFile) +
                                              "\n\n" + (listingPosition != null ? listingPosition.Position : "") + "\n\n" + HttpContext.Current.Request.Url.AbsoluteUri;

                        txtMessageToFriend.Text = messageTemplate;
                    }

                    var settingAllowGuestFileUpload = SettingController.GetByName("AllowGuestFileUpload", PortalId);

                    if (settingAllowGuestFileUpload != null)
                    {
                        // Shows or hides the guest file upload area; a missing setting leaves it
                        // as declared.
                        FileUpload.Visible = bool.Parse(settingAllowGuestFileUpload.SettingValue);
                    }

                    var moduleController = new ModuleController();
                    // Only users allowed to edit this module's content see the comment panel and
                    // the edit button.
                    if (ModulePermissionController.CanEditModuleContent(moduleController.GetModule(ModuleId)))
                    {
                        Comment.Visible = true;

                        // The stored comment is HTML-decoded before being put into the label.
                        lblComment.Text = Server.HtmlDecode(listing.Comment);

                        // The onclick opens the EditListing control with Id and IsView=True in a
                        // popup sized 600 by 900; the "return" prefix lets the script's result
                        // decide whether the image button posts back.
                        btnEdit.Attributes.Add("onclick", "return " +
                                               UrlUtils.PopUpUrl(
                                                   EditUrl(string.Empty, string.Empty, "EditListing", "Id=" + _id.ToString(CultureInfo.InvariantCulture) + "&IsView=True"), this,
                                                   PortalSettings, true, false, 600, 900, false, string.Empty));
                    }

                }
            }


            // This message is shown after every LoadData call, outside the id and listing checks.
            Messages.ShowSuccessMessage(MessagePlaceHolder,
                Localization.GetString("MessageSentSuccessfully.Text", LocalResourceFile));
        }
        #endregion

        #endregion
    }
}
