// Stand-in for DotNetNuke (DNN) module classes: PortalModuleBase, module actions, module and
// permission controllers, and the security helpers the module calls (not the real DNN platform).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web.UI;
using System.Web.UI.WebControls;
using DotNetNuke.Common;
using DotNetNuke.Entities.Modules.Actions;
using DotNetNuke.Entities.Portals;
using DotNetNuke.Entities.Tabs;
using DotNetNuke.Entities.Users;
using DotNetNuke.Security;
using DotNetNuke.Services.Localization;

namespace DotNetNuke.Security
{
    public enum SecurityAccessLevel
    {
        View = 0,
        Edit = 1
    }

    public class PortalSecurity
    {
        public enum FilterFlag
        {
            NoScripting = 2
        }

        private static readonly Regex Scripts = new Regex(
            @"<script[^>]*>.*?</script\s*>|<script[^>]*/?>|\son\w+\s*=\s*(""[^""]*""|'[^']*'|[^\s>]+)|javascript\s*:",
            RegexOptions.IgnoreCase | RegexOptions.Singleline);

        /// <summary>With NoScripting, removes script elements, event handler attributes and javascript: links.</summary>
        public string InputFilter(string userInput, FilterFlag filterType)
        {
            // This stub ignores filterType and always strips scripting, while DNN applies
            // whichever filter flags are passed.
            return userInput == null ? null : Scripts.Replace(userInput, "");
        }
    }
}

namespace DotNetNuke.Security.Permissions
{
    using DotNetNuke.Entities.Modules;

    public class ModulePermissionController
    {
        public static bool CanEditModuleContent(ModuleInfo module)
        {
            var user = UserController.GetCurrentUserInfo();
            // In this stub, any signed-in user marked as editor may edit any module; DNN instead
            // checks the module's edit permissions against the user's roles.
            return module != null && user != null && user.IsEditor;
        }
    }

    public class PermissionInfo
    {
        public int PermissionID { get; set; }
        public string PermissionCode { get; set; }
        public string PermissionKey { get; set; }
    }

    public class FolderPermissionInfo : PermissionInfo
    {
        public int FolderID { get; set; }
        public int RoleID { get; set; }
        public int UserID { get; set; }
        public bool AllowAccess { get; set; }
    }

    public class FolderPermissionCollection : List<FolderPermissionInfo>
    {
    }

    public class PermissionController
    {
        private static readonly PermissionInfo[] Permissions =
        {
            new PermissionInfo { PermissionID = 1, PermissionCode = "SYSTEM_FOLDER", PermissionKey = "READ" },
            new PermissionInfo { PermissionID = 2, PermissionCode = "SYSTEM_FOLDER", PermissionKey = "WRITE" }
        };

        public ArrayList GetPermissionByCodeAndKey(string permissionCode, string permissionKey)
        {
            // Only these two fixed folder permissions exist here; DNN reads permission definitions
            // from its database.
            return new ArrayList(Permissions.Where(p => p.PermissionCode == permissionCode && p.PermissionKey == permissionKey).ToList());
        }
    }
}

namespace DotNetNuke.Security.Roles
{
    public class RoleInfo
    {
        public int RoleID { get; set; }
        public string RoleName { get; set; }
    }

    public class RoleController
    {
        private static readonly string[] Roles = { "Administrators", "Registered Users", "Subscribers" };

        public RoleInfo GetRoleByName(int portalId, string roleName)
        {
            // This stub ignores portalId, and a role's id is its place in the fixed list, so
            // Administrators gets 0; DNN looks the role up among the portal's roles and gives its
            // stored id.
            var index = Array.IndexOf(Roles, roleName);
            return index < 0 ? null : new RoleInfo { RoleID = index, RoleName = roleName };
        }
    }
}

namespace DotNetNuke.Entities.Modules.Actions
{
    public class ModuleAction
    {
        public int ID { get; set; }
        public string Title { get; set; }
        public string Url { get; set; }
        public SecurityAccessLevel Secure { get; set; }
        public bool Visible { get; set; }
        public bool NewWindow { get; set; }
    }

    public class ModuleActionCollection : List<ModuleAction>
    {
        public ModuleAction Add(int id, string title, string cmdName, string cmdArg, string icon, string url, bool useActionEvent, SecurityAccessLevel secure, bool visible, bool newWindow)
        {
            // This stub drops cmdName, cmdArg, icon and useActionEvent, while DNN keeps them on
            // the action.
            var action = new ModuleAction { ID = id, Title = title, Url = url, Secure = secure, Visible = visible, NewWindow = newWindow };
            Add(action);
            return action;
        }
    }
}

namespace DotNetNuke.Entities.Modules
{
    public interface IActionable
    {
        ModuleActionCollection ModuleActions { get; }
    }

    public class ModuleInfo
    {
        public int ModuleID { get; set; }
        public int TabID { get; set; }
        public string ModuleDefinition { get; set; }
    }

    public class ModuleController
    {
        public ModuleInfo GetModule(int moduleId)
        {
            return TabController.GetTabs().Where(t => t.ModuleID == moduleId)
                .Select(t => new ModuleInfo { ModuleID = t.ModuleID, TabID = t.TabID, ModuleDefinition = t.ModuleDefinition })
                .FirstOrDefault();
        }
    }

    /// <summary>A module's user control: the page sets PortalId, TabId and ModuleId when it loads it.</summary>
    public class PortalModuleBase : UserControl
    {
        private int _nextActionId;

        public int PortalId { get { return PortalSettings.PortalId; } }
        public int TabId { get; set; }
        public int ModuleId { get; set; }

        public PortalSettings PortalSettings
        {
            get { return PortalSettings.Current; }
        }

        public string LocalResourceFile
        {
            get { return TemplateSourceDirectory + "/App_LocalResources/" + Path.GetFileName(AppRelativeVirtualPath); }
        }

        public int GetNextActionID()
        {
            return ++_nextActionId;
        }

        public string EditUrl(string controlKey)
        {
            return EditUrl("", "", controlKey);
        }

        public string EditUrl(string keyName, string keyValue, string controlKey, params string[] additionalParameters)
        {
            var parameters = new List<string> { "mid=" + ModuleId.ToString(CultureInfo.InvariantCulture) };
            if (!string.IsNullOrEmpty(keyName))
            {
                parameters.Add(keyName + "=" + keyValue);
            }
            parameters.AddRange(additionalParameters);
            return Globals.NavigateURL(TabId, controlKey, parameters.ToArray());
        }

        /// <summary>Applies the resourcekey attributes of the view's controls, as DNN does.</summary>
        protected override void OnPreRender(EventArgs e)
        {
            Localize(this);
            base.OnPreRender(e);
        }

        private void Localize(Control parent)
        {
            foreach (Control control in parent.Controls)
            {
                var webControl = control as WebControl;
                var key = webControl != null ? webControl.Attributes["resourcekey"] : null;
                if (key != null)
                {
                    webControl.Attributes.Remove("resourcekey");
                    var text = Localization.GetString(key, LocalResourceFile);
                    var validator = control as BaseValidator;
                    if (validator != null)
                    {
                        validator.ErrorMessage = Localization.GetString(key + ".ErrorMessage", LocalResourceFile) ?? validator.ErrorMessage;
                    }
                    else if (text != null && control is ITextControl)
                    {
                        ((ITextControl)control).Text = text;
                    }
                    else if (text != null && control is IButtonControl)
                    {
                        ((IButtonControl)control).Text = text;
                    }
                    else if (text != null && control is HyperLink)
                    {
                        ((HyperLink)control).Text = text;
                    }
                }
                if (!(control is PortalModuleBase))
                {
                    Localize(control);
                }
            }
        }
    }
}
