/*
 * Answers job type lookups for a DotNetNuke portal and a language, and turns matching types into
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
    public class JobTypeController : GenericController<JobType>
    {
        public static bool Exist(string languageCode)
        {
            // Both codes need four or more characters, or Substring throws. "en-U" from "en-US"
            // does not match "en-G" from "en-GB".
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
            var jobTypesArrayList = new ArrayList();
            // Only the language letters are compared, so "es-MX" finds types stored as "es-ES".
            var jobTypes =
                GetAll().Where(c => (c.PortalId == PortalSettings.Current.PortalId) && (c.LocalizationValue.Substring(0, 2) == languageCode.Substring(0, 2)));

            // If nothing is configured for the culture, fall back to the default language
            if (!jobTypes.Any())
            {
                var defaultLanguage = SettingController.GetByName("DefaultLanguage", PortalSettings.Current.PortalId).SettingValue.Substring(0, 2);
                jobTypes =
                    GetAll().Where(c => (c.PortalId == PortalSettings.Current.PortalId) && (c.LocalizationValue.Substring(0, 2) == defaultLanguage));
            }

            foreach (var jobType in jobTypes)
            {
                // Each item shows the type value with a leading space and carries the Id in
                // invariant culture.
                jobTypesArrayList.Add(new ListItem(" " + jobType.JobTypeValue, jobType.Id.ToString(CultureInfo.InvariantCulture)));
            }

            return jobTypesArrayList;
        }
    }
}
