/*
 * Public job-listing view for a portal, with optional area code, job category and job type filter
 * lists. On the first request only, Page_Load takes the language from the "language" cookie, then
 * LoadControls settles which language and filter sections to use and LoadData binds active,
 * unexpired listings newest first, provided the portal's default alias passes the licensing check.
 * LoadControls must run before LoadData because it may replace Language with the portal's
 * DefaultLanguage setting, and LoadData queries by Language. ModuleActions adds the module's admin
 * pages to the DNN action menu.
 */
#region Using Directives

using DotNetNuke.Common;
using DotNetNuke.Common.Utilities;
using DotNetNuke.Entities.Modules;
using DotNetNuke.Entities.Modules.Actions;
using DotNetNuke.Security;
using DotNetNuke.Services.Exceptions;
using DotNetNuke.Services.Localization;
using AlteLor.Modules.RalbeVik.Components;
using AlteLor.Modules.RalbeVik.Components.Domain;
using AlteLor.Modules.RalbeVik.Components.Repository;
using AlteLor.Modules.RalbeVik.Components.Utilities;
using AlteLor.Modules.RalbeVik.Helper;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Xml.XPath;
using DotNetNuke.Entities.Portals;
using AlteLor.Modules.RalbeVik.Localizations;

#endregion Using Directives

namespace AlteLor.Modules.RalbeVik
{
    /// <summary>
    /// Module UI logic class. Provides front-end functionality.
    /// </summary>
    public partial class Listing : RalbeVikModuleBase, IActionable
	{
        #region Public Properties
        

        public string Language { get; private set; }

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
				// On postbacks none of this runs, so the cookie is not read and Language stays
				// unset for that request.
				if (!IsPostBack)
				{
                    HttpCookie culture = this.Request.Cookies["language"];
                    if (culture != null)
                        this.Language = culture.Value;

					LoadControls();
					LoadData();
				}
			}
			catch (Exception ex)
			{
				Exceptions.ProcessModuleLoadException(this, ex);
			}
		}

		#endregion Page Event Handlers

        #region Control Initialization Methods

        private void LoadControls()
        {
            // Fallback rule: if none of the three lookup lists has entries in the cookie language,
            // or no active listing of this portal exists in it, the DefaultLanguage setting
            // replaces Language. Example: area codes exist for the cookie language but no active
            // listing does, so the default language is used.
            if (!(AreaCodeController.Exist(Language) || JobCategoryController.Exist(Language) || JobTypeController.Exist(Language)) || 
                JobListingController.GetAll(this.Language, this.PortalId).Where(c=>c.IsActive && c.PortalId == this.PortalId).Count() == 0)
            {
                Components.Domain.Setting setting = SettingController.GetByName("DefaultLanguage", this.PortalId);

                // With no DefaultLanguage setting, an error is shown and the method returns before
                // the filter sections are set up; Page_Load still calls LoadData afterwards with
                // the unchanged Language.
                if (setting == null)
                {
                    Messages.ShowErrorMessage(MessagePlaceHolder, Localization.GetString("ErrorMissingSettings.Text",
                                                                                            this.LocalResourceFile));
                    return;
                }
                else
                {
                    Language = setting.SettingValue;
                }
            }

            Components.Domain.Setting settingAreaCode = SettingController.GetByName("ActivateAreaCodeSearch", this.PortalId);
            Components.Domain.Setting settingJobCategory = SettingController.GetByName("ActivateJobCategorySearch", this.PortalId);
            Components.Domain.Setting settingJobType = SettingController.GetByName("ActivateJobTypeSearch", this.PortalId);
            
            // Each Activate*Search setting, when present, must hold text bool.Parse accepts, such
            // as "True" or "false"; anything else throws and Page_Load's catch reports it. A
            // missing setting leaves the section's visibility as declared in the markup.
            if (settingAreaCode != null)
            {
                AreaCode.Visible = bool.Parse(settingAreaCode.SettingValue);
            }

            if (settingJobCategory != null)
            {
                JobCategory.Visible = bool.Parse(settingJobCategory.SettingValue);   
            }

            if (settingJobType != null)
            {
                JobType.Visible = bool.Parse(settingJobType.SettingValue);
            }

            // Only visible sections are filled, each in the resolved Language; when all three are
            // off, the whole filter pane is hidden below.
            if (AreaCode.Visible)
            {
                ControlUtilities.FillAreaCodes(chklAreaCode, true, this.Language);
            }

            if (JobCategory.Visible)
            {
                ControlUtilities.FillJobCategories(chklJobCategory, true, this.Language);
            }

            if (JobType.Visible)
            {
                ControlUtilities.FillJobTypes(chklJobType, true, this.Language);
            }

            if (!AreaCode.Visible && !JobCategory.Visible && !JobType.Visible)
            {
                FilterPane.Visible = false;
            }
        }

        #endregion Control Initialization Methods

        #region Data Binding Methods

        private void LoadData()
        {
            CurrentPortalId = PortalId;

            var _setting = PortalController.GetCurrentPortalSettings();
            // The license check is keyed by the portal's default alias; on failure only a warning
            // is shown and the repeater stays unbound.
            if (Licensing.IsLicensed(_setting.DefaultPortalAlias))
            {
                // A listing with no expiration date is kept; one expiring today is still shown
                // because the test is DateTime.Today <= ExpirationDate, while one that expired
                // yesterday is dropped.
                IEnumerable<JobListing> listingList = JobListingController.GetAll(this.Language, this.PortalId).Where(
                    c=> c.IsActive && c.PortalId == this.PortalId
                          && (c.ExpirationDate == null || (c.ExpirationDate.HasValue && DateTime.Today <= c.ExpirationDate)));
                // The sequence stays deferred, so the filter and sort are evaluated again by the
                // foreach below and again by DataBind.
                listingList = listingList.OrderByDescending(c => c.DatePosted);

                // The DateFormat setting falls back to an empty string when missing.
                var settingDateFormat = SettingController.GetByName("DateFormat", PortalId);
                var dateFormat = "";
                if (settingDateFormat != null)
                {
                    dateFormat = settingDateFormat.SettingValue;
                }

                foreach (var job in listingList)
                {
                    job.DateFormat = dateFormat;
                    job.CurrentPortalId = CurrentPortalId;
                }
                rptListingList.DataSource = listingList;
            
                rptListingList.DataBind();
            }
            else
            {
                Messages.ShowWarning(MessagePlaceHolder, Localization.GetString("NeedLicense.Text", this.LocalResourceFile));
            }
        }

        #endregion Data Binding Methods

        #region Optional Interfaces

		/// <summary>
		/// Gets the module actions.
		/// </summary>
		/// <value>
		/// The module actions.
		/// </value>
		public ModuleActionCollection ModuleActions
		{
			// Builds five entries, each opening a module control through EditUrl with its key and
			// a label from the local resource file, restricted to users with Edit access.
			get
			{
				var actions = new ModuleActionCollection
					{
						{
							GetNextActionID(), Localization.GetString("BasicSettings", LocalResourceFile), "", "", "",
							EditUrl("Settings"),
							false, SecurityAccessLevel.Edit, true, false
						},
                        {
							GetNextActionID(), Localization.GetString("ListingSettings", LocalResourceFile), "", "", "",
							EditUrl("ListingSettings"),
							false, SecurityAccessLevel.Edit, true, false
						},
                        {
							GetNextActionID(), Localization.GetString("EditListings", LocalResourceFile), "", "", "",
							EditUrl("ListListings"),
							false, SecurityAccessLevel.Edit, true, false
						},
                        {
							GetNextActionID(), Localization.GetString("CandidateList", LocalResourceFile), "", "", "",
							EditUrl("CandidateList"),
							false, SecurityAccessLevel.Edit, true, false
						},
                        {
							GetNextActionID(), Localization.GetString("License", LocalResourceFile), "", "", "",
							EditUrl("License"),
							false, SecurityAccessLevel.Edit, true, false
						}
					};

				return actions;
			}
		}

		#endregion Optional Interfaces

	}
}
