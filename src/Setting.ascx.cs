/*
 * Edits the module's base portal settings: default language, job listing view tab, search and
 * display toggles, contact details, upload and candidate storage options, and the date format. On
 * the first request the language and tab drop-downs are filled, then each field takes its stored
 * value only when that key exists, so absent keys leave the control's own defaults in place.
 * Submit writes every field back under its key and redirects to the page's default view; cancel
 * only redirects.
 */
using System;
using System.Globalization;
using System.Web.UI.WebControls;
using DotNetNuke.Services.Exceptions;
using DotNetNuke.Services.Localization;
using AlteLor.Modules.RalbeVik.Components;
using AlteLor.Modules.RalbeVik.Components.Repository;

namespace AlteLor.Modules.RalbeVik
{
    public partial class Setting : RalbeVikModuleBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                if (!IsPostBack)
                {
                    // The drop-downs are filled first because LoadData assigns SelectedValue,
                    // which must match an existing item.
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
            // Save runs before the redirect, so the new values are stored before the page reloads.
            Response.Redirect(DotNetNuke.Common.Globals.NavigateURL());
        }

        protected void btnCancel_Click(object sender, EventArgs e)
        {
            Response.Redirect(DotNetNuke.Common.Globals.NavigateURL());
        }

        #region private methods

        private void LoadControls()
        {
            var dnnPage = (DotNetNuke.Framework.CDefault)Page;
            // Cast to DNN's default page so the browser title can be set; any other host page
            // throws and is handled in Page_Load.
            dnnPage.Title = Localization.GetString("lblBaseSettings.Text", LocalResourceFile);

            ControlUtilities.FillLanguageInfo(ddlLanguage);
            // The tab list is built relative to the current TabId.
            ControlUtilities.FillTabs(ddlTabsForJobListingView, TabId);
        }

        private void LoadData()
        {
            // display
            if (SettingController.Exist("DefaultLanguage", PortalId))
            {
                ddlLanguage.SelectedValue = SettingController.GetValue("DefaultLanguage", PortalId);
            }

            // This key is JobListingViewTab, separate from the RotatorJobListingViewTab key the
            // Rotator control reads.
            if (SettingController.Exist("JobListingViewTab", PortalId))
            {
                ddlTabsForJobListingView.SelectedValue = SettingController.GetValue("JobListingViewTab", PortalId);
            }

            if (SettingController.Exist("ActivateAreaCodeSearch", PortalId))
            {
                // Boolean keys are read with bool.Parse, which accepts the "True"/"False" text
                // Save writes, in any letter case. Any other stored text throws a FormatException,
                // and the load falls through to ProcessModuleLoadException.
                chkActivateAreaCodeSearch.Checked = bool.Parse(SettingController.GetValue("ActivateAreaCodeSearch", PortalId));
            }

            if (SettingController.Exist("ActivateJobCategorySearch", PortalId))
            {
                chkActivateJobCategorySearch.Checked = bool.Parse(SettingController.GetValue("ActivateJobCategorySearch", PortalId));
            }

            if (SettingController.Exist("ActivateJobTypeSearch", PortalId))
            {
                chkActivateJobTypeSearch.Checked = bool.Parse(SettingController.GetValue("ActivateJobTypeSearch", PortalId));
            }

            if (SettingController.Exist("ShowSocialMedia", PortalId))
            {
                chkShowSocialMedia.Checked = bool.Parse(SettingController.GetValue("ShowSocialMedia", PortalId));
            }

            if (SettingController.Exist("AllowToPrintListing", PortalId))
            {
                chkAllowToPrintListing.Checked = bool.Parse(SettingController.GetValue("AllowToPrintListing", PortalId));
            }

            if (SettingController.Exist("AllowToRecommend", PortalId))
            {
                chkAllowToRecommend.Checked = bool.Parse(SettingController.GetValue("AllowToRecommend", PortalId));
            }

            if (SettingController.Exist("SendEmailTo", PortalId))
            {
                txtSendEmailTo.Text = SettingController.GetValue("SendEmailTo", PortalId);
            }

            if (SettingController.Exist("CompanyName", PortalId))
            {
                txtCompanyName.Text = SettingController.GetValue("CompanyName", PortalId);
            }

            if (SettingController.Exist("Address", PortalId))
            {
                txtAddress.Text = SettingController.GetValue("Address", PortalId);
            }

            if (SettingController.Exist("Phone", PortalId))
            {
                txtPhone.Text = SettingController.GetValue("Phone", PortalId);
            }

            // The stored key is AllowGuestFileUpload while the checkbox is chkAllowToUploadFile;
            // LoadData and Save both use this pairing.
            if (SettingController.Exist("AllowGuestFileUpload", PortalId))
            {
                chkAllowToUploadFile.Checked = bool.Parse(SettingController.GetValue("AllowGuestFileUpload", PortalId));
            }

            if (SettingController.Exist("SaveCandidatesToDatabase", PortalId))
            {
                chkSaveCandidatesToDatabase.Checked = bool.Parse(SettingController.GetValue("SaveCandidatesToDatabase", PortalId));
            }

            // The date format is shown and saved as free text; nothing here checks that it is a
            // valid format string.
            if (SettingController.Exist("DateFormat", PortalId))
            {
                txtDateFormat.Text = SettingController.GetValue("DateFormat", PortalId);
            }
        }

        /// <summary>
        /// All fifteen keys go to SetValue on every save, changed or not, and text boxes are passed
        /// as typed, including empty ones.
        /// </summary>
        private void Save()
        {
            SettingController.SetValue("DefaultLanguage", ddlLanguage.SelectedValue, PortalId);
            SettingController.SetValue("JobListingViewTab", ddlTabsForJobListingView.SelectedValue, PortalId);
            // Invariant culture yields "True" or "False", the forms bool.Parse reads back in
            // LoadData.
            SettingController.SetValue("ActivateAreaCodeSearch", chkActivateAreaCodeSearch.Checked.ToString(CultureInfo.InvariantCulture), PortalId);
            SettingController.SetValue("ActivateJobCategorySearch", chkActivateJobCategorySearch.Checked.ToString(CultureInfo.InvariantCulture), PortalId);
            SettingController.SetValue("ActivateJobTypeSearch", chkActivateJobTypeSearch.Checked.ToString(CultureInfo.InvariantCulture), PortalId);
            SettingController.SetValue("ShowSocialMedia", chkShowSocialMedia.Checked.ToString(CultureInfo.InvariantCulture), PortalId);
            SettingController.SetValue("AllowToPrintListing", chkAllowToPrintListing.Checked.ToString(CultureInfo.InvariantCulture), PortalId);
            SettingController.SetValue("AllowToRecommend", chkAllowToRecommend.Checked.ToString(CultureInfo.InvariantCulture), PortalId);
            SettingController.SetValue("SendEmailTo", txtSendEmailTo.Text, PortalId);
            SettingController.SetValue("CompanyName", txtCompanyName.Text, PortalId);
            SettingController.SetValue("Address", txtAddress.Text, PortalId);
            SettingController.SetValue("Phone", txtPhone.Text, PortalId);
            SettingController.SetValue("AllowGuestFileUpload", chkAllowToUploadFile.Checked.ToString(CultureInfo.InvariantCulture), PortalId);
            SettingController.SetValue("SaveCandidatesToDatabase", chkSaveCandidatesToDatabase.Checked.ToString(CultureInfo.InvariantCulture), PortalId);
            SettingController.SetValue("DateFormat", txtDateFormat.Text, PortalId);
        }

        #endregion
    }
}
