/*
 * Settings page for the module's lookup data: languages, listing categories, job types, job
 * categories, area codes and per-language general information. Page_Load sets Language from the
 * "language" cookie on every request, defaulting to "en-US", then on the first request only fills
 * the language drop-downs, hides the update and delete buttons, and binds each lookup list
 * filtered to this portal. LoadControls must run before LoadData, because the general-info text is
 * looked up by the language selected in a drop-down that LoadControls fills, and is stored in a
 * hidden field.
 */
#region Using Directives

using System;
using System.Linq;
using DotNetNuke.Common;
using DotNetNuke.Common.Utilities;
using DotNetNuke.Entities.Portals;
using DotNetNuke.Framework;
using DotNetNuke.Services.Exceptions;
using DotNetNuke.Services.Localization;
using AlteLor.Modules.RalbeVik.Components;
using AlteLor.Modules.RalbeVik.Components.Repository;
using AlteLor.Modules.RalbeVik.Components.Domain;
using AlteLor.Modules.RalbeVik.Helper;
using AlteLor.Modules.RalbeVik.Localizations;

#endregion Using Directives

namespace AlteLor.Modules.RalbeVik
{
    public partial class ListingSetting : RalbeVikModuleBase
    {
        #region Public Properties

        public Int32 CurrentPortalId { get; set; }

        public String Language { get; private set; }

        public string TextEditorIframeId { get; private set; }
 
        #endregion Public Properties

        #region Page Event Handlers

        /// <summary>
        /// Handles the Page's Load event. Loads controls and data.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                var culture = Request.Cookies["language"];
                // Unlike the listing views, a missing cookie falls back to a fixed "en-US" instead
                // of a portal setting.
                Language = culture != null ? culture.Value : "en-US";
                
                if (!IsPostBack)
                {
                    LoadControls();
                    LoadData();
                }
            }
            catch (Exception ex)
            {
                Exceptions.ProcessModuleLoadException(this, ex);
            }
        }

        protected void lbCancel_Click(object sender, EventArgs e)
        {
                Response.Redirect(Globals.NavigateURL());
        }

        #endregion Page Event Handlers

        #region Control Initialization Methods

        private void LoadControls()
        {
            // The cast requires the host page to be DNN's CDefault; any other page type throws
            // InvalidCastException, which Page_Load's catch reports.
            CDefault page = (CDefault)Page;
            page.Title = Localization.GetString("lblListingSettings.Text", LocalResourceFile);

            ControlUtilities.FillLanguageInfo(ddlLanguage);
            ControlUtilities.FillLanguages(ddlListingCategoryLanguage, this.PortalId);
            ControlUtilities.FillLanguages(ddlJobTypeLanguage, this.PortalId);
            ControlUtilities.FillLanguages(ddlJobCategoryLanguage, this.PortalId);
            ControlUtilities.FillLanguages(ddlAreaCodeLanguage, this.PortalId);
            ControlUtilities.FillLanguages(ddlListingGeneralLanguage, this.PortalId);

            // These buttons are hidden through CSS visibility rather than Visible=false, so they
            // stay in the rendered HTML and can still post back; Visible=false would leave them
            // out of the page.
            btnUpdateLanguage.Attributes.Add("style", "visibility: hidden");
            btnDeleteLanguage.Attributes.Add("style", "visibility: hidden");
            btnUpdateListingCategory.Attributes.Add("style", "visibility: hidden");
            btnDeleteListingCategory.Attributes.Add("style", "visibility: hidden");
            btnUpdateJobType.Attributes.Add("style", "visibility: hidden");
            btnDeleteJobType.Attributes.Add("style", "visibility: hidden");
            btnUpdateJobCategory.Attributes.Add("style", "visibility: hidden");
            btnDeleteJobCategory.Attributes.Add("style", "visibility: hidden");
            btnUpdateAreaCode.Attributes.Add("style", "visibility: hidden");
            btnDeleteAreaCode.Attributes.Add("style", "visibility: hidden");

            // The Cancel link is shown only when popups are disabled.
            lbCancel.Visible = !this.PortalSettings.EnablePopUps;

            Messages.ShowSuccessMessage(this.MessagePlaceHolder, Localization.GetString("lblSavedSuccessfully.Text", this.LocalResourceFile));
        }

        #endregion Control Initialization Methods

        #region Data Binding Methods

        private void LoadData()
        {
            CurrentPortalId = PortalId;

            //languages
            rptLanguageList.DataSource = LanguageController.GetAll().Where(c => c.PortalId == this.PortalId);
            rptLanguageList.DataBind();

            //listing category
            rptListingCategoryList.DataSource = ListingCategoryController.GetAll().Where(c => c.IsActive && c.PortalId == this.PortalId);
            rptListingCategoryList.DataBind();

            //job type
            rptJobTypeList.DataSource = JobTypeController.GetAll().Where(c => c.PortalId == this.PortalId);
            rptJobTypeList.DataBind();

            //job category
            rptJobCategoryList.DataSource = JobCategoryController.GetAll().Where(c => c.PortalId == this.PortalId);
            rptJobCategoryList.DataBind();

            //area code
            rptAreaCodeList.DataSource = AreaCodeController.GetAll().Where(c => c.PortalId == this.PortalId);
            rptAreaCodeList.DataBind();

            // Uses whatever language is selected in the general-info drop-down right after
            // LoadControls filled it; when no record exists, the hidden field keeps its current
            // value.
            var listingGeneral = ListingGeneralController.GetByLanguage(this.PortalId, this.ddlListingGeneralLanguage.SelectedValue);
            if (listingGeneral != null)
                hidGeneralInfo.Value = listingGeneral.GeneralValue;
        }

        #endregion Data Binding Methods

    }
}
