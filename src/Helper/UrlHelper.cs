/*
 * Builds URLs to a module control on the current request's active page and can wrap one in pop-up
 * script. Each call reads PortalSettings.Current, so the request's settings and active tab must
 * already be set.
 */
using System.Collections.Generic;
using System.Globalization;
using DotNetNuke.Common;
using DotNetNuke.Common.Utilities;
using DotNetNuke.Entities.Portals;

namespace AlteLor.Modules.RalbeVik.Helper
{
    /// <summary>
    /// Module control URLs outside a control (web services), for the portal's active page.
    /// </summary>
    public class UrlHelper
    {
        public string EditUrl(string keyName, string keyValue, string controlKey, params string[] parameters)
        {
            var allParameters = new List<string>();
            if (!string.IsNullOrEmpty(keyName))
            {
                allParameters.Add(keyName + "=" + keyValue);
            }
            allParameters.AddRange(parameters);

            return Globals.NavigateURL(PortalSettings.Current.ActiveTab.TabID, controlKey, allParameters.ToArray());
        }

        public string GetPopupLink(int moduleId, string controlKey, int id, int height, int width)
        {
            // For example, id 12 in module 5 gives the parameters Id=12 then mid=5 after the
            // control key. The mid is passed here because EditUrl adds none by itself.
            var url = EditUrl("Id", id.ToString(CultureInfo.InvariantCulture), controlKey, "mid=" + moduleId.ToString(CultureInfo.InvariantCulture));

            return UrlUtils.PopUpUrl(url, PortalSettings.Current, true, false, height, width);
        }
    }
}
