/*
 * Looks up the general listing record for a portal and language, and checks whether the current
 * portal already has one whose language code matches a given code on its first four characters.
 */
using System.Linq;
using AlteLor.Modules.RalbeVik.Components.Domain;
using AlteLor.Modules.RalbeVik.Components.Repository;

using DotNetNuke.Common.Utilities;

namespace AlteLor.Modules.RalbeVik.Components.Repository
{
    public class ListingGeneralController: GenericController<ListingGeneral> 
    {
        /// <summary>
        /// SingleOrDefault gives null when nothing matches and throws if two records share the same
        /// portal and exact language code.
        /// </summary>
        public static ListingGeneral GetByLanguage(int portalId, string languageCode)
        {
            return GetAll().SingleOrDefault(c => (c.PortalId == portalId && c.LocalizationValue == languageCode)); 
        }

        /// <summary>
        /// The portal comes from the current request's settings, not a parameter. A stored code
        /// shorter than four characters, or a shorter argument, makes Substring throw.
        /// </summary>
        public static bool Exist(string languageCode)
        {
            return GetAll().Any(c => (c.PortalId == DotNetNuke.Entities.Portals.PortalSettings.Current.PortalId && (c.LocalizationValue.Substring(0, 4)) == (languageCode.Substring(0, 4))));
        }

    }

 }
