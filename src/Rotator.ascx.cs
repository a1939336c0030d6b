/*
 * Renders a portal's job listings as an HTML slider list, built from stored portal settings. On
 * the first request Page_Load calls LoadData, which reads five settings. It then picks either the
 * newest rotator-flagged listings or a random sample of active, unexpired ones, and writes each
 * listing as literal markup into RotatorPlaceHolder, with a link to the configured view page.
 * ModuleActions offers a Settings entry that opens RotatorSetting, whose saved values this control
 * reads.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using DotNetNuke.Common.Utilities;
using DotNetNuke.Security;
using DotNetNuke.Services.Exceptions;
using DotNetNuke.Services.Localization;
using AlteLor.Modules.RalbeVik.Components;
using AlteLor.Modules.RalbeVik.Components.Domain;
using AlteLor.Modules.RalbeVik.Components.Repository;
using AlteLor.Modules.RalbeVik.Helper;

namespace AlteLor.Modules.RalbeVik
{
    public partial class Rotator : RalbeVikModuleBase, DotNetNuke.Entities.Modules.IActionable
    {
        public string Language { get; private set; }

        /// <summary>
        /// Only LoadData assigns this, from RotatorDelay or 5000 when unset, so it stays 0 on
        /// postbacks.
        /// </summary>
        public int Delay { get; private set; }

        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                // The literals added by LoadData are not recreated on postback, so a postback
                // leaves the placeholder empty.
                if (!IsPostBack)
                {
                    var languageCookie = Request.Cookies["language"];
                    if (languageCookie != null)
                    {
                        Language = languageCookie.Value;
                    }

                    LoadData();
                }
            }
            catch (Exception exc)
            {
                // Any exception, such as a FormatException from a non-numeric stored setting in
                // LoadData, goes to DNN's module-load exception handling instead of escaping.
                Exceptions.ProcessModuleLoadException(this, exc);
            }
        }

        private void LoadData()
        {
            var rotatorJobListingViewTab = SettingController.GetByName("RotatorJobListingViewTab", PortalId);
            var delay = SettingController.GetByName("RotatorDelay", PortalId);
            var numberOfRotatorItems = SettingController.GetByName("NumberOfRotatorItems", PortalId);
            var rotatorSelectionMethod = SettingController.GetByName("RotatorSelectionMethod", PortalId);
            var rotatorLinkText = SettingController.GetByName("RotatorLinkText", PortalId);
            // The view tab is the only setting without a fallback: when it is missing, an error is
            // shown and nothing is rendered.
            if (rotatorJobListingViewTab == null)
            {
                Messages.ShowErrorMessage(MessagePlaceHolder, Localization.GetString("ErrorMissingSettings.Text", LocalResourceFile));
                return;
            }

            // These fallbacks match what RotatorSetting saves for blank input: delay 5000, two
            // items, method "R" and the localized sample link text.
            Delay = delay != null ? Convert.ToInt32(delay.SettingValue) : 5000;
            var numberOfItems = numberOfRotatorItems != null ? Convert.ToInt32(numberOfRotatorItems.SettingValue) : 2;
            var method = rotatorSelectionMethod != null ? rotatorSelectionMethod.SettingValue : "R";
            var linkText = rotatorLinkText != null ? rotatorLinkText.SettingValue : Localization.GetString("lblLinkTextSample.Text", LocalResourceFile);

            // get list items
            List<JobListing> items;
            // Any value other than "S" takes the random branch. "S" keeps only UseInRotator
            // listings, newest first; with 2 items and five flagged listings, the two latest
            // Created dates win. A listing with no expiration date always passes, and one expiring
            // today passes because Today <= ExpirationDate.
            if (method == "S")
            {
                items =
                    GenericController<JobListing>.GetAll()
                        .Where(c => c.UseInRotator && c.IsActive && c.PortalId == PortalId && (c.ExpirationDate.HasValue == false || (c.ExpirationDate.HasValue && DateTime.Today <= c.ExpirationDate)))
                        .OrderByDescending(c => c.Created)
                        .Take(numberOfItems)
                        .ToList();
            }
            else
            {
                // Ordering by a fresh random number per element shuffles this portal's active,
                // unexpired listings, flagged or not; Take keeps numberOfItems, or fewer if fewer
                // exist.
                var random = new Random();
                items =
                    GenericController<JobListing>.GetAll()
                        .Where(c => c.IsActive && c.PortalId == PortalId && (c.ExpirationDate.HasValue == false || (c.ExpirationDate.HasValue && DateTime.Today <= c.ExpirationDate)))
                        .OrderBy(c => random.Next())
                        .Take(numberOfItems)
                        .ToList();
            }

            // output
            var portalSecurity = new PortalSecurity();
            var encodedLinkText = HttpUtility.HtmlEncode(linkText);
            RotatorPlaceHolder.Controls.Add(new LiteralControl("<div id='slider'><ul>"));
            foreach (var item in items)
            {
                item.CurrentPortalId = PortalId;

                // With invariant culture, id 42 becomes "lid=42", which NavigateURL appends for
                // the tab stored in RotatorJobListingViewTab.
                var parameters = new List<string> { "lid=" + item.Id.ToString(CultureInfo.InvariantCulture) };
                var url = DotNetNuke.Common.Globals.NavigateURL(Convert.ToInt32(rotatorJobListingViewTab.SettingValue), "", parameters.ToArray());

                RotatorPlaceHolder.Controls.Add(new LiteralControl("<li>"));
                RotatorPlaceHolder.Controls.Add(new LiteralControl("<div class='RotatorPosition'>" + HttpUtility.HtmlEncode(item.Position) + "</div>"));
                // Unlike the other fields, Info is not HTML-encoded but passed through
                // PortalSecurity.InputFilter with NoScripting.
                RotatorPlaceHolder.Controls.Add(new LiteralControl("<div class='RotatorInfo'>" + portalSecurity.InputFilter(item.Info, PortalSecurity.FilterFlag.NoScripting) + "</div>"));
                RotatorPlaceHolder.Controls.Add(new LiteralControl("<div class='RotatorAdditional'>" + Localization.GetString("lblArea.Text", LocalResourceFile) + " " + HttpUtility.HtmlEncode(item.AreaCode) + "</div>"));
                RotatorPlaceHolder.Controls.Add(new LiteralControl("<div class='RotatorAdditional'>" + Localization.GetString("lblJobCategory.Text", LocalResourceFile) + " " + HttpUtility.HtmlEncode(item.JobCategory) + "</div>"));
                RotatorPlaceHolder.Controls.Add(new LiteralControl("<div class='RotatorLink'><a href='" + HttpUtility.HtmlAttributeEncode(url) + "'>" + encodedLinkText + "</a></div>"));
                RotatorPlaceHolder.Controls.Add(new LiteralControl("</li>"));
            }

            RotatorPlaceHolder.Controls.Add(new LiteralControl("</ul></div>"));
        }

        #region DNN Actions

        /// <summary>
        /// Adds one Settings action that opens RotatorSetting via EditUrl and requires Edit access.
        /// </summary>
        public DotNetNuke.Entities.Modules.Actions.ModuleActionCollection ModuleActions
        {
            get
            {
                var actions = new DotNetNuke.Entities.Modules.Actions.ModuleActionCollection();
                actions.Add(
                    GetNextActionID(),
                    Localization.GetString("Settings", LocalResourceFile),
                    String.Empty,
                    String.Empty,
                    String.Empty,
                    EditUrl("RotatorSetting"),
                    false,
                    DotNetNuke.Security.SecurityAccessLevel.Edit,
                    true,
                    false);

                return actions;
            }
        }

        #endregion
    }
}
