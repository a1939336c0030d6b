/*
 * Admin list of job listings for editing, narrowed by a language chosen in a drop-down. On every
 * request Page_Load reads the "language" cookie, records the current tab name and the "mid"
 * request value, then fills the language drop-down and wires the New button. Only on the first,
 * non-postback request does LoadData fetch listings for the selected language and bind them to the
 * repeater. The New button either opens the EditListing control in a popup through a client
 * onclick or, with popups off, posts back to btnNew_Click, which redirects there.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using DotNetNuke.Common;
using DotNetNuke.Common.Utilities;
using DotNetNuke.Entities.Modules;
using DotNetNuke.Entities.Portals;
using DotNetNuke.Entities.Tabs;
using DotNetNuke.Services.Exceptions;
using AlteLor.Modules.RalbeVik.Components;
using AlteLor.Modules.RalbeVik.Components.Domain;
using AlteLor.Modules.RalbeVik.Components.Repository;
using DotNetNuke.Services.Localization;
using AlteLor.Modules.RalbeVik.Helper;
using AlteLor.Modules.RalbeVik.Localizations;

#endregion Using Directives

namespace AlteLor.Modules.RalbeVik
{
    public partial class ListListings : RalbeVikModuleBase
    {
        #region Public Properties

        public String Language { get; private set; }
        public String CurrentModuleId { get; private set; }
        public String CurrentTabName { get; private set; }
        public Int32 CurrentPortalId { get; set; }

        #endregion Public Properties

        #region Page Event Handlers

        /// <summary>
        /// Handles the Page's Load event. Loads controls and data.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                HttpCookie culture = this.Request.Cookies["language"];
                if (culture != null)
                    this.Language = culture.Value;

                CurrentTabName = TabController.CurrentPage.TabName;
                CurrentModuleId = Request["mid"];

                // LoadControls runs before the IsPostBack check, so on a postback btnNew_Click is
                // attached again, which ASP.NET needs in order to raise the click event.
                LoadControls();

                if (!IsPostBack)
                {
                    LoadData();
                }
            }
            catch (Exception ex)
            {
                Exceptions.ProcessModuleLoadException(this, ex);
            }
        }

        protected void btnBack_Click(object sender, EventArgs e)
        {
            Response.Redirect(Globals.NavigateURL());
        }

        protected void btnNew_Click(object sender, EventArgs e)
        {
            // Id=0 and the drop-down's language code are passed as query parameters to the
            // EditListing control.
            var parameters = new List<string> { "Id=0", "LanguageCode=" + ddlCountryLanguage.SelectedValue };
            
            Response.Redirect(EditUrl(string.Empty, string.Empty, "EditListing", parameters.ToArray()));
        }

        #endregion Page Event Handlers

        #region Control Initialization Methods

        private void LoadControls()
        {
            ControlUtilities.FillLanguages(ddlCountryLanguage, this.PortalId);
            
            // With popups on, the click returns the popup script's result and btnNew_Click is
            // never attached; the URL carries the language selected when the controls were loaded,
            // not one picked later in the browser.
            if (PortalSettings.Current.EnablePopUps)
                btnNew.Attributes.Add("onclick", "return " + UrlUtils.PopUpUrl(
                    EditUrl(string.Empty, string.Empty, "EditListing", "Id=0", "LanguageCode=" + ddlCountryLanguage.SelectedValue),
                    PortalSettings, true, false, 600, 900));
            else
                btnNew.Click += btnNew_Click;
        }

        #endregion Control Initialization Methods

        #region Data Binding Methods

        private void LoadData()
        {
            CurrentPortalId = PortalId;

            // Listings are scoped by module id, current tab name, selected language code and
            // portal.
            var listingList = new Ajax.JobListingService().GetListingsToEdit(this.ModuleId, CurrentTabName, ddlCountryLanguage.SelectedValue, this.PortalId);

            var setting = SettingController.GetByName("DateFormat", this.PortalId);
            var dateFormat = "";
            if (setting != null)
            {
                dateFormat = setting.SettingValue;
            }

            // Every listing gets the portal id and the DateFormat setting, or an empty string when
            // that setting is missing, so each bound item carries them.
            foreach (var job in listingList)
            {
                job.CurrentPortalId = CurrentPortalId;
                job.DateFormat = dateFormat;
            }
            rptListingList.DataSource = listingList;
            
            rptListingList.DataBind();
        }
        #endregion Data Binding Methods
    }
}
