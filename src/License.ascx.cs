/*
 * Module view that reads the portal's default alias, shows it and checks whether a licence record
 * exists for it. It then shows localized licensed or unlicensed status, and when unlicensed it
 * adds a warning asking for a licence. Any exception during the load goes to DNN's module error
 * handling instead of escaping the page.
 */
using System;
using System.Web.UI.WebControls;
using DotNetNuke.Services.Exceptions;
using DotNetNuke.Services.Localization;
using AlteLor.Modules.RalbeVik.Components.Utilities;
using AlteLor.Modules.RalbeVik.Helper;

namespace AlteLor.Modules.RalbeVik
{
    /// <summary>
    /// Shows whether the portal's default alias is licensed.
    /// </summary>
    public class License : RalbeVikModuleBase
    {
        #region Controls

        protected Label lblDomainData;
        protected Label lblStatusData;
        protected PlaceHolder MessagePlaceHolder;

        #endregion

        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                // Only the default alias is checked, so a site reached through another alias still
                // shows the default alias's status.
                var domain = PortalSettings.DefaultPortalAlias;
                lblDomainData.Text = domain;

                if (Licensing.IsLicensed(domain))
                {
                    lblStatusData.Text = Localization.GetString("Licensed.Text", LocalResourceFile);
                }
                else
                {
                    lblStatusData.Text = Localization.GetString("NotLicensed.Text", LocalResourceFile);
                    Messages.ShowWarning(MessagePlaceHolder, Localization.GetString("NeedLicense.Text", LocalResourceFile));
                }
            }
            catch (Exception exc)
            {
                Exceptions.ProcessModuleLoadException(this, exc);
            }
        }
    }
}
