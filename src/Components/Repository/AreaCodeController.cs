/*
 * Answers area code lookups for a DotNetNuke portal and a language, and turns matching codes into
 * list items for a web control. The Exist overloads compare the first four characters of the
 * culture code. GetArrayList compares only the first two, and falls back to the portal's
 * DefaultLanguage setting when nothing matches.
 */
#region

using System.Collections;
using System.Globalization;
using System.Linq;
using System.Web.UI.WebControls;
using DotNetNuke.Entities.Portals;
using AlteLor.Modules.RalbeVik.Components.Domain;

#endregion

namespace AlteLor.Modules.RalbeVik.Components.Repository
{
    public class AreaCodeController : GenericController<AreaCode>
    {
        public static bool Exist(string languageCode)
        {
            // Both codes need at least four characters, or Substring throws. "en-US" and "en-GB"
            // do not match here, since "en-U" differs from "en-G".
            return GetAll().Any(c => c.PortalId == PortalSettings.Current.PortalId && (c.LocalizationValue.Substring(0, 4) == languageCode.Substring(0, 4)));
        }

        /// <summary>
        ///     Use only when added via reader
        /// </summary>
        public static bool Exist(string languageCode, int currentPortalId)
        {
            return GetAll().Any(c => c.PortalId == currentPortalId && (c.LocalizationValue.Substring(0, 4) == languageCode.Substring(0, 4)));
        }

        public static ArrayList GetArrayList(string languageCode)
        {
            var areaCodesArrayList = new ArrayList();
            // Only the two-letter language is compared, so "de-AT" finds codes stored as "de-DE".
            var areaCodes =
                GetAll().Where(c => (c.PortalId == PortalSettings.Current.PortalId) && (c.LocalizationValue.Substring(0, 2) == languageCode.Substring(0, 2)));

            // If nothing is configured for the culture, fall back to the default language
            if (!areaCodes.Any())
            {
                var defaultLanguage = SettingController.GetByName("DefaultLanguage", PortalSettings.Current.PortalId).SettingValue.Substring(0, 2);
                areaCodes =
                    GetAll().Where(c => (c.PortalId == PortalSettings.Current.PortalId) && (c.LocalizationValue.Substring(0, 2) == defaultLanguage));
            }

            foreach (var areaCode in areaCodes)
            {
                // The item's value is the Id formatted in invariant culture, and its text is the
                // code with a leading space.
                areaCodesArrayList.Add(new ListItem(" " + areaCode.AreaCodeValue, areaCode.Id.ToString(CultureInfo.InvariantCulture)));
            }

            return areaCodesArrayList;
        }
    }
}
