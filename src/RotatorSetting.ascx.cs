/*
 * Edits the five portal settings read by the Rotator control. On the first request it fills the
 * selection-method and tab drop-downs, then shows the stored values, with the same defaults
 * Rotator falls back to. Submit saves every field and redirects to the page's default view, while
 * cancel only redirects.
 */
using System;
using System.Web.UI.WebControls;
using DotNetNuke.Services.Exceptions;
using DotNetNuke.Services.Localization;
using AlteLor.Modules.RalbeVik.Components;
using AlteLor.Modules.RalbeVik.Components.Repository;

namespace AlteLor.Modules.RalbeVik
{
    public partial class RotatorSetting : RalbeVikModuleBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                if (!IsPostBack)
                {
                    // The lists must be filled before LoadData sets SelectedValue, since assigning
                    // a value that is not among the items throws.
                    LoadControls();
                    LoadData();
                }
            }
            catch (Exception exc)
            {
                Exceptions.ProcessModuleLoadException(this, exc);
            }
        }

        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            Save();
            Response.Redirect(DotNetNuke.Common.Globals.NavigateURL());
        }

        protected void btnCancel_Click(object sender, EventArgs e)
        {
            Response.Redirect(DotNetNuke.Common.Globals.NavigateURL());
        }

        #region private methods

        private void LoadControls()
        {
            // The cast expects DNN's default page as host; any other page type throws, and the
            // catch below reports it.
            var dnnPage = (DotNetNuke.Framework.CDefault)Page;
            dnnPage.Title = Localization.GetString("lblSettings.Text", LocalResourceFile);

            ControlUtilities.FillRotatorSelectionMethod(ddlRotatorItems);
            ControlUtilities.FillTabs(ddlTabsForJobListingView, TabId);
        }

        private void LoadData()
        {
            // display
            if (SettingController.Exist("RotatorSelectionMethod", PortalId))
            {
                ddlRotatorItems.SelectedValue = SettingController.GetValue("RotatorSelectionMethod", PortalId);
            }

            if (SettingController.Exist("RotatorJobListingViewTab", PortalId))
            {
                ddlTabsForJobListingView.SelectedValue = SettingController.GetValue("RotatorJobListingViewTab", PortalId);
            }

            if (SettingController.Exist("RotatorDelay", PortalId))
            {
                txtDelay.Text = SettingController.GetValue("RotatorDelay", PortalId);
            }

            if (SettingController.Exist("NumberOfRotatorItems", PortalId))
            {
                txtNumberOfItems.Text = SettingController.GetValue("NumberOfRotatorItems", PortalId);
            }

            if (SettingController.Exist("RotatorLinkText", PortalId))
            {
                txtLinkText.Text = SettingController.GetValue("RotatorLinkText", PortalId);
            }

            // Defaults are applied after loading, so they also replace stored values that are
            // empty, for example an empty link text shows the localized sample again.
            if (string.IsNullOrEmpty(txtDelay.Text))
            {
                txtDelay.Text = "5000";
            }

            if (string.IsNullOrEmpty(txtNumberOfItems.Text))
            {
                txtNumberOfItems.Text = "2";
            }

            if (string.IsNullOrEmpty(txtLinkText.Text))
            {
                txtLinkText.Text = Localization.GetString("lblLinkTextSample.Text", LocalResourceFile);
            }
        }

        private void Save()
        {
            SettingController.SetValue("RotatorSelectionMethod", ddlRotatorItems.SelectedValue, PortalId);
            SettingController.SetValue("RotatorJobListingViewTab", ddlTabsForJobListingView.SelectedValue, PortalId);
            // A blank delay or item count is saved as "5000" or "2"; any other text is stored as
            // typed and later reaches Convert.ToInt32 when Rotator loads.
            SettingController.SetValue("RotatorDelay", !string.IsNullOrEmpty(txtDelay.Text) ? txtDelay.Text : "5000", PortalId);
            SettingController.SetValue("NumberOfRotatorItems", !string.IsNullOrEmpty(txtNumberOfItems.Text) ? txtNumberOfItems.Text : "2", PortalId);
            SettingController.SetValue("RotatorLinkText", txtLinkText.Text, PortalId);
        }

        #endregion
    }
}
