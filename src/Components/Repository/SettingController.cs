/*
 * Stores named string settings per portal. GetValue and SetValue are built on GetByName, so
 * lookups always match both name and portal.
 */
using System.Linq;
using AlteLor.Modules.RalbeVik.Components.Domain;
using AlteLor.Modules.RalbeVik.Components.Repository;
using DotNetNuke.Common.Utilities;
using DotNetNuke.Entities.Portals;
using DotNetNuke.Entities.Users;
using DotNetNuke.Services.Localization;
namespace AlteLor.Modules.RalbeVik.Components.Repository
{
    using Setting = AlteLor.Modules.RalbeVik.Components.Domain.Setting;
    public class SettingController : GenericController<Setting>
    {

        /// <summary>
        /// FirstOrDefault means that if a name is stored twice for a portal, the first row returned
        /// by GetAll wins, and a missing setting gives null.
        /// </summary>
        public static Setting GetByName(string settingName, int portalId)
        {
            return GetAll().FirstOrDefault(c => c.SettingName == settingName && c.PortalId == portalId);
        }

        /// <summary>
        /// A missing setting reads as an empty string, so callers cannot tell it apart from a
        /// setting stored with an empty value.
        /// </summary>
        public static string GetValue(string settingName, int portalId)
        {
            Setting setting = GetByName(settingName, portalId);
            if (setting == null) { return ""; }

            return setting.SettingValue;
        }

        /// <summary>
        /// Updates the row if one exists for this name and portal, otherwise creates it. The lookup
        /// runs twice on an existing setting, once in Exist and again to fetch the row.
        /// </summary>
        public static void SetValue(string settingName, string settingValue, int portalId)
        {
            bool exist = Exist(settingName, portalId);

            var setting = (exist == true) ? GetByName(settingName, portalId) : new Setting();

            setting.PortalId = portalId;
            setting.SettingName = settingName;
            setting.SettingValue = settingValue;

            if (exist == true) { Update(setting); } else { Create(setting); }
        }

        /// <summary>
        /// True when GetByName finds a row for this exact name and portal.
        /// </summary>
        public static bool Exist(string settingName, int portalId)
        {
            return GetByName(settingName, portalId) == null ? false : true;
        }
    }


}
