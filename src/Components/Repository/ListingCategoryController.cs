/*
 * Checks whether listing categories exist for a portal and culture, comparing culture codes by
 * their first four characters.
 */
#region

using System.Linq;
using DotNetNuke.Entities.Portals;
using AlteLor.Modules.RalbeVik.Components.Domain;

#endregion

namespace AlteLor.Modules.RalbeVik.Components.Repository
{
    public class ListingCategoryController : GenericController<ListingCategory>
    {
        public static bool Exist(string languageCode)
        {
            return GetAll().Any(c => c.PortalId == PortalSettings.Current.PortalId && (c.LocalizationValue.Substring(0, 4) == languageCode.Substring(0, 4)));
        }

        /// <summary>
        ///     Use only when added via reader
        /// </summary>
        public static bool IsActive(string languageCode, int currentPortalId)
        {
            // True only when at least one matching category is also active. Both codes need four
            // or more characters.
            return GetAll().Any(c => c.PortalId == currentPortalId && (c.LocalizationValue.Substring(0, 4) == languageCode.Substring(0, 4)) && (c.IsActive));
        }
    }
}
