/*
 * Builds and saves the edit form for one job listing in one language. Page_Load reads the language
 * and Id from the request and rebuilds one rich-text editor per active listing category on every
 * request. Only on the first request does it fill the dropdowns and load stored values. Save
 * writes the JobListing row first, then the position, short-info and per-category content rows for
 * the same language. The category query is repeated in LoadControls and Save, and editor IDs carry
 * the category Id, which ties each editor to its content row.
 */
#region Using Statements
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using DotNetNuke.Common;
using DotNetNuke.Entities.Modules;
using DotNetNuke.Framework;
using DotNetNuke.Services.Exceptions;
using DotNetNuke.Security;
using DotNetNuke.Security.Roles;
using DotNetNuke.Entities.Users;
using DotNetNuke.Entities.Tabs;
using DotNetNuke.Entities.Portals;
using DotNetNuke.Common.Utilities;
using System.IO;
using DotNetNuke.UI.UserControls;
using AlteLor.Modules.RalbeVik.Components;
using AlteLor.Modules.RalbeVik.Components.Domain;
using AlteLor.Modules.RalbeVik.Components.Repository;
using AlteLor.Modules.RalbeVik.Helper;
using System.Globalization;
using DotNetNuke.Services.Localization;
#endregion
namespace AlteLor.Modules.RalbeVik
{
public partial class EditListing : RalbeVikModuleBase
{
    /// <summary>
    /// Listing Id from the query string; 0 means a new listing.
    /// </summary>
    int _id;

    /// <summary>
    /// Language the form edits; empty or "-" is replaced by the portal's DefaultLanguage setting in
    /// LoadControls.
    /// </summary>
    private string _languageCode = "";
    /// <summary>
    /// Editors created in LoadControls, recreated on each request.
    /// </summary>
    private List<TextEditor> _editors;

    public int CurrentPortalId { get; set; }
    public string Language { get; private set; }

    /// <summary>
    /// 1 when portal pop-ups are enabled, else 0.
    /// </summary>
    public int UsePopUp { get; set; }

    #region Event Handlers

    /// <summary>
    /// LoadControls runs on every request, because dynamically added editors must exist again on
    /// postback for their posted text to reach Save. FillControls and LoadData run only on the
    /// first request, so stored values do not overwrite what the user typed.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        //we need to retrieve the coockie value directly here, since the current context doenst come yet from the redirect
        HttpCookie languageCookie = Request.Cookies["language"];
        if (languageCookie != null) {
            this.Language = languageCookie.Value;
        }

        _languageCode = Request["LanguageCode"];

        // A missing or empty Id gives 0 (new listing); a non-numeric Id makes Convert.ToInt32
        // throw.
        _id = !string.IsNullOrEmpty(Request["Id"]) ? Convert.ToInt32(Request["Id"]) : 0;
        LoadControls();

        if (!IsPostBack)
        {
            FillControls();
            LoadData();
        }
    }

    protected void btnSave_Click(object sender, EventArgs e)
    {
        Save();
        // With an IsView parameter the user returns to the listing view (lid set to the same Id);
        // otherwise to the ListListings control of this module.
        Response.Redirect(!string.IsNullOrEmpty(Request["IsView"]) ? Globals.NavigateURL(this.TabId, "", "lid=" + Request["Id"]) : Globals.NavigateURL(this.TabId, "ListListings", "mid=" + this.ModuleId.ToString(CultureInfo.InvariantCulture)));
    }

    protected void btnCancel_Click(object sender, EventArgs e)
    {
        Response.Redirect(Globals.NavigateURL(this.TabId, "ListListings", "mid=" + this.ModuleId.ToString(CultureInfo.InvariantCulture)));
    }

    #endregion

    #region Helper methods
    private void FillControls()
    {
        ControlUtilities.FillJobTypes(ddlJobType, false, _languageCode, this.PortalId);
        ControlUtilities.FillJobCategories(ddlJobCategory, false, _languageCode, this.PortalId);
        ControlUtilities.FillAreaCodes(ddlAreaCode, false, _languageCode, this.PortalId);
    }

    private void LoadControls()
    {
        CDefault currentPage = (CDefault)this.Page;
        currentPage.Title = Localization.GetString("lblEditListing.Text", LocalResourceFile);

        // The cancel handler is attached only when pop-ups are off.
        if (!DotNetNuke.Entities.Portals.PortalSettings.Current.EnablePopUps)
        {
            btnCancel.Click += new EventHandler(btnCancel_Click);
            this.UsePopUp = 0;
        }
        else { this.UsePopUp = 1; }

        _editors = new List<TextEditor>();

        // Assumes a DefaultLanguage setting exists for the portal; GetByName returns null
        // otherwise.
        if (string.IsNullOrEmpty(_languageCode) || _languageCode == "-")
        {
            Components.Domain.Setting defaultLanguageSetting = SettingController.GetByName("DefaultLanguage", this.PortalId);
            _languageCode = defaultLanguageSetting.SettingValue;
        }

        // Active categories of this portal in the edit language, ordered by SortOrderId; Save runs
        // the same query to find the same editors.
        var categories = from c in GenericController<ListingCategory>.GetAll()
                         where (c.IsActive == true && c.PortalId == this.PortalId && c.LocalizationValue == _languageCode)
                         orderby c.SortOrderId
                         select c;

        foreach(var category in categories) { 
            TextEditor te = (TextEditor)LoadControl("~/controls/texteditor.ascx");

            HtmlGenericControl divHeader = new HtmlGenericControl("p");
            divHeader.InnerText = category.Category;

            HtmlGenericControl divSpacer = new HtmlGenericControl("p");
            divSpacer.InnerHtml = "&nbsp;";

            divHeader.Attributes.Add("class", "ItemHeader");
            phEditListing.Controls.Add(divHeader);

            // The ID embeds the category Id, for example "teListingCategory12" for category 12,
            // which LoadData parses back and Save rebuilds.
            te.ID = "teListingCategory" + category.Id.ToString(CultureInfo.InvariantCulture );
            te.Width = Unit.Percentage(100);
            te.Height = Unit.Pixel(240);
            phEditListing.Controls.Add(te);
            _editors.Add(te);

            //add spacer
            phEditListing.Controls.Add (divSpacer);
        }


    }

    /// <summary>
    /// Save is hidden while any of the three dropdowns has no items, since Save converts each
    /// SelectedValue to an int.
    /// </summary>
    private void LoadData()
    {
        this.CurrentPortalId = this.PortalId;

        if (ddlAreaCode.Items.Count == 0 || ddlJobCategory.Items.Count == 0 || ddlJobType.Items.Count == 0)
        {
            btnSave.Visible = false;
            Messages.ShowWarning(this.MessagePlaceHolder, Localization.GetString("lblMissingItems.Text", LocalResourceFile));
        }
        else { btnSave.Visible = true; }


        if (_id > 0)
        {
            hidListingId.Value = _id.ToString(CultureInfo.InvariantCulture);
            JobListing listing = GenericController<JobListing>.GetById(_id);
            txtJobListingNumber.Text = listing.JobListingNumber;

            // For an existing listing this expects position and info rows in the edit language;
            // the lookups return null when none exist.
            ListingPosition position = ListingPositionController.GetByJobListing(_id, _languageCode );
            txtListingPosition.Text = position.Position;

            ListingInfo info = ListingInfoController.GetByJobListing(_id, _languageCode);
            txtShortInfo.Text = info.InfoValue;

            ddlJobType.SelectedValue = listing.JobTypeId.ToString( CultureInfo.InvariantCulture);
            ddlJobCategory.SelectedValue = listing.JobCategoryId.ToString(CultureInfo.InvariantCulture );
            ddlAreaCode.SelectedValue = listing.AreaCodeId.ToString(CultureInfo.InvariantCulture );

            chkActive.Checked = listing.IsActive;
            chkUseInRotator.Checked = listing.UseInRotator;

            txtPublished.Text = listing.DatePostedFormatted;

            txtComment.Text = listing.Comment;

            txtExpirationDate.Text =  listing.ExpirationDateFormatted;


            foreach (TextEditor te in _editors)
            {

                // Strips the prefix from the editor ID, so "teListingCategory12" gives category
                // 12; editors without stored content stay empty.
                ListingContent content = ListingContentController.GetByJobListing(_id, Convert.ToInt32( te.ID.Replace("teListingCategory", "")), _languageCode);
                if (content != null)
                {
                    te.Text = content.ContentValue;
                }
            }

            JobListingFiles.Visible = true;

            rptFiles.DataSource = ListingFileController.GetByJobListing(_id, this.CurrentPortalId);
            rptFiles.DataBind();
        }
        else
        { 
            JobListingFiles.Visible = false;
            btnDelete.Visible = false ;
        }
  
    }

    /// <summary>
    /// The listing is written before its child rows, which take listing.Id from it after Create or
    /// Update.
    /// </summary>
    private void Save()
    {
        JobListing listing = (_id > 0 ? GenericController<JobListing>.GetById(_id) : new JobListing());
        // Refuses to edit a listing whose PortalId differs from the current portal.
        if (_id > 0 && listing.PortalId != this.PortalId) { throw new InvalidOperationException("The listing belongs to another portal."); }
        
        listing.PortalId = this.PortalId;
        listing.JobListingNumber = txtJobListingNumber.Text;
        listing.JobTypeId = Convert.ToInt32(ddlJobType.SelectedValue);
        listing.JobCategoryId = Convert.ToInt32(ddlJobCategory.SelectedValue);
        listing.AreaCodeId = Convert.ToInt32(ddlAreaCode.SelectedValue);
        listing.UseInRotator = chkUseInRotator.Checked;

        //if the record is not active and active is get set to true then we are going to expore the job
        if (listing.IsActive == false && listing.DatePosted == null && chkActive.Checked == true)
        {
            listing.DatePosted = DateTime.Now;
        }

        listing.IsActive = chkActive.Checked;
        listing.Comment = txtComment.Text;

        // Convert.ToDateTime parses with the current culture and throws on text it cannot read.
        if (!string.IsNullOrEmpty(txtPublished.Text)) { listing.DatePosted = Convert.ToDateTime(txtPublished.Text); }

        if (!string.IsNullOrEmpty(txtExpirationDate.Text))
        {
            listing.ExpirationDate = Convert.ToDateTime(txtExpirationDate.Text);
        }
        else { listing.ExpirationDate = null; } //allow the user to set the record to never expire


        if (_id > 0) {GenericController<JobListing>.Update(listing);} else {GenericController<JobListing>.Create(listing);}

        // For an existing listing this expects a position row in the edit language to update; a
        // new listing gets a fresh row.
        ListingPosition lp = (_id > 0 ? ListingPositionController.GetByJobListing(_id, _languageCode) : new ListingPosition());

        lp.JobListingId = listing.Id;
        lp.LocalizationValue = _languageCode;
        lp.Position = txtListingPosition.Text;

        if (_id > 0) { GenericController<ListingPosition>.Update(lp); } else { GenericController<ListingPosition>.Create(lp); } 


        ListingInfo li = (_id > 0 ? ListingInfoController.GetByJobListing(_id, _languageCode) : new ListingInfo());

        li.JobListingId = listing.Id;
        li.LocalizationValue = _languageCode;
        li.InfoValue = txtShortInfo.Text;

        if (_id > 0) { GenericController<ListingInfo>.Update(li); } else { GenericController<ListingInfo>.Create(li); }




        var categories = from c in GenericController<ListingCategory>.GetAll()
                         where (c.IsActive == true && c.PortalId == this.PortalId && c.LocalizationValue == _languageCode)
                         orderby c.SortOrderId
                         select c;

        foreach (var category in categories)
        {
            // Looks up each editor by the ID LoadControls gave it; a category with no matching
            // editor is skipped.
            TextEditor te = (TextEditor)this.FindControl("teListingCategory" + category.Id.ToString(CultureInfo.InvariantCulture));

            if (te != null)
            {
                // Reuses the stored content row for this category and language, or starts a new
                // one.
                ListingContent lc = ListingContentController.GetByJobListing(_id, category.Id, _languageCode) ?? new ListingContent();

                lc.JobListingId = listing.Id;
                lc.ListingCategoryId = category.Id;
                lc.LocalizationValue = _languageCode;
                lc.ContentValue = te.Text;

                // A row whose Created is later than DateTime.MinValue is treated as stored and
                // updated; otherwise it is created.
                if (lc.Created > DateTime.MinValue) { GenericController<ListingContent>.Update(lc); } else { GenericController<ListingContent>.Create(lc); }
            }
        }
    }

    /// <summary>
    /// Removes only the JobListing row for _id.
    /// </summary>
    private void Delete()
    {
        JobListing listing = GenericController<JobListing>.GetById(_id);
        GenericController<JobListing>.Delete(listing);
    }
    #endregion
}
}
