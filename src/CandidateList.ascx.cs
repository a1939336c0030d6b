/*
 * Admin view of job candidates for the current portal. On first load it titles the page, fills the
 * job listing filter and binds every candidate of the portal to the repeater; postbacks leave
 * those controls as they were. The export button turns the selected filter into a candidate list
 * and hands it to ExcelHandling. Cancel returns to the page's default URL.
 */
using System;
using System.Linq;
using DotNetNuke.Entities.Portals;
using DotNetNuke.Services.Exceptions;
using DotNetNuke.Services.Localization;
using AlteLor.Modules.RalbeVik.Components;
using AlteLor.Modules.RalbeVik.Components.Domain;
using AlteLor.Modules.RalbeVik.Components.Repository;
using AlteLor.Modules.RalbeVik.Localizations;

namespace AlteLor.Modules.RalbeVik
{
    public partial class CandidateList : RalbeVikModuleBase
    {
        #region Properties
        public int CurrentPortalId { get; set; }
        public string Language { get; private set; }
        #endregion

        #region Events

        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                var languageCookie = Request.Cookies["language"];
                // Language picks which position text FillJobListings shows; without the cookie it
                // falls back to en-US.
                Language = languageCookie != null ? languageCookie.Value : "en-US";

                if (!IsPostBack)
                {
                    LoadControls();
                    LoadData();
                }
            }
            catch (Exception exc)
            {
                Exceptions.ProcessModuleLoadException(this, exc);
            }
        }

        protected void btnExportCandidate_Click(object sender, EventArgs e)
        {
            var fileName = Localization.GetString("lblCandidates.Text", LocalResourceFile);

            // Value 0 is the All item that FillJobListings adds first, and it selects every
            // candidate of the portal. Any other value is a listing id and filters on that listing
            // alone.
            var candidates =
                Convert.ToInt32(ddlJobListing.SelectedValue) == 0 ?
                GenericController<Candidate>.GetAll().Where(c => c.PortalId == PortalId).ToList()
                :
                GenericController<Candidate>.GetAll().Where(c => c.JobListingId == Convert.ToInt32(ddlJobListing.SelectedValue)).ToList();

            ExcelHandling.Export(Response, candidates, ExcelHandling.GetFileName(fileName));
        }
        protected void lbCancel_Click(object sender, EventArgs e)
        {
            Response.Redirect(DotNetNuke.Common.Globals.NavigateURL());
        }

        #endregion

        #region Methods

        private void LoadControls()
        {
            var page = (DotNetNuke.Framework.CDefault)Page;
            page.Title = Localization.GetString("lblCandidateAdministration.Text", LocalResourceFile);

            // Cancel is shown only when the portal does not open pages as popups.
            lbCancel.Visible = !PortalSettings.Current.EnablePopUps;
            ControlUtilities.FillJobListings(ddlJobListing, Language, PortalId);

        }

        private void LoadData()
        {
            CurrentPortalId = PortalId;

            rptCandidateList.DataSource = GenericController<Candidate>.GetAll().Where(c => c.PortalId == PortalId);
            rptCandidateList.DataBind();
        }
        #endregion
    }
}
