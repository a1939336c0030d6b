// Stand-in for DotNetNuke (DNN) portal, host, user, tab and URL classes: values come from the
// example site's web.config appSettings (the host's configuration), not from DNN's database.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.Hosting;
using System.Web.UI;
using DotNetNuke.Entities.Portals;
using DotNetNuke.Entities.Tabs;

namespace DotNetNuke.Common
{
    public static class Globals
    {
        public static string NavigateURL()
        {
            return NavigateURL(PortalSettings.Current.ActiveTab.TabID, "");
        }

        public static string NavigateURL(int tabId, string controlKey, params string[] additionalParameters)
        {
            return NavigateURL(tabId, false, null, controlKey, additionalParameters);
        }

        public static string NavigateURL(int tabId, bool isSuperTab, PortalSettings settings, string controlKey, params string[] additionalParameters)
        {
            var url = "/Default.aspx?tabid=" + tabId.ToString(CultureInfo.InvariantCulture);
            if (!string.IsNullOrEmpty(controlKey))
            {
                url += "&ctl=" + controlKey;
            }
            url = additionalParameters.Where(p => !string.IsNullOrEmpty(p)).Aggregate(url, (current, p) => current + "&" + p);
            // This stub ignores isSuperTab and always gives a Default.aspx query URL, made
            // absolute only when settings with an alias are passed; DNN can give friendly URLs
            // instead.
            return settings != null && settings.PortalAlias != null ? "http://" + settings.PortalAlias.HTTPAlias + url : url;
        }

        /// <summary>Physical path of a site path (the host's ApplicationMapPath); outside a web request, the program's folder.</summary>
        public static string MapPath(string path)
        {
            var root = HostingEnvironment.ApplicationPhysicalPath ?? AppDomain.CurrentDomain.BaseDirectory;
            return Path.Combine(root, path.TrimStart('~', '/').Replace('/', Path.DirectorySeparatorChar));
        }

        internal static string Config(string name, string defaultValue)
        {
            return ConfigurationManager.AppSettings[name] ?? defaultValue;
        }
    }
}

namespace DotNetNuke.Common.Utilities
{
    public static class Null
    {
        public const int NullInteger = -1;
    }

    public static class Json
    {
        public static string Serialize<T>(T value)
        {
            return new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(value);
        }
    }

    public static class UrlUtils
    {
        public static string PopUpUrl(string url, PortalSettings portalSettings, bool onClickEvent, bool responseRedirect, int windowHeight, int windowWidth)
        {
            return PopUpUrl(url, null, portalSettings, onClickEvent, responseRedirect, windowHeight, windowWidth, true, "");
        }

        /// <summary>Script that opens the URL in a new window; it gives false, so that "return ..." stops the click.</summary>
        public static string PopUpUrl(string url, Control control, PortalSettings portalSettings, bool onClickEvent, bool responseRedirect, int windowHeight, int windowWidth, bool refresh, string closingUrl)
        {
            // This stub ignores portalSettings, so EnablePopUps has no effect here and a plain
            // browser window always opens; DNN gives its modal dialog script when pop-ups are
            // enabled and the plain URL otherwise.
            return "!window.open('" + HttpUtility.JavaScriptStringEncode(url) + "','_blank','height=" + windowHeight + ",width=" + windowWidth + "')";
        }
    }
}

namespace DotNetNuke.Entities.Portals
{
    using DotNetNuke.Common;

    public class PortalAliasInfo
    {
        public string HTTPAlias { get; set; }
    }

    public class PortalAliasController
    {
        public PortalAliasInfo GetPortalAlias(string alias, int portalId)
        {
            // In this stub, any alias comes back as found and never null; DNN gives null for an
            // alias it does not know.
            return new PortalAliasInfo { HTTPAlias = alias };
        }
    }

    public class PortalController
    {
        public static PortalSettings GetCurrentPortalSettings()
        {
            return PortalSettings.Current;
        }
    }

    public class PortalSettings
    {
        private const string ItemKey = "DotNetNuke.PortalSettings";

        public PortalSettings(int portalId)
        {
            PortalId = portalId;
            DefaultPortalAlias = Globals.Config("PortalAlias", "127.0.0.1:8080");
            HomeDirectory = Globals.Config("HomeDirectory", "/Portals/" + portalId + "/");
            LogoFile = Globals.Config("LogoFile", "");
            DefaultLanguage = Globals.Config("DefaultLanguage", "en-US");
            EnablePopUps = bool.Parse(Globals.Config("EnablePopUps", "false"));
            // UserId starts at -1 and stays apart from the signed-in user, while DNN's UserId
            // follows the current user.
            UserId = -1;
        }

        /// <summary>The settings of this request; the site sets them for every request.</summary>
        public static PortalSettings Current
        {
            get { return HttpContext.Current == null ? null : (PortalSettings)HttpContext.Current.Items[ItemKey]; }
            set { HttpContext.Current.Items[ItemKey] = value; }
        }

        public int PortalId { get; private set; }
        public int UserId { get; set; }
        public bool EnablePopUps { get; set; }
        public string DefaultPortalAlias { get; private set; }
        public PortalAliasInfo PortalAlias { get; set; }
        public string HomeDirectory { get; private set; }
        public string LogoFile { get; private set; }
        public string DefaultLanguage { get; private set; }
        public TabInfo ActiveTab { get; set; }
    }
}

namespace DotNetNuke.Entities.Tabs
{
    using DotNetNuke.Common;

    public class TabInfo
    {
        public int TabID { get; set; }
        public string TabName { get; set; }
        public string IndentedTabName { get { return TabName; } }
        /// <summary>The module on this page: its id and its definition's friendly name in the manifest.</summary>
        public int ModuleID { get; set; }
        public string ModuleDefinition { get; set; }
    }

    public class TabController
    {
        public static TabInfo CurrentPage
        {
            get { return PortalSettings.Current.ActiveTab; }
        }

        /// <summary>The portal's pages, from the site's "Tabs" setting: id|name|module id|module definition, separated by ';'.</summary>
        public static List<TabInfo> GetTabs()
        {
            return Globals.Config("Tabs", "").Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(t => t.Split('|'))
                .Select(t => new TabInfo { TabID = int.Parse(t[0]), TabName = t[1], ModuleID = int.Parse(t[2]), ModuleDefinition = t[3] })
                .ToList();
        }

        public static List<TabInfo> GetPortalTabs(int portalId, int excludeTabId, bool includeNoneSpecified, bool includeHidden, bool includeDeleted, bool includeURL)
        {
            // This stub ignores portalId and the hidden, deleted and URL flags, whereas DNN
            // filters the pages by them.
            var tabs = GetTabs().Where(t => t.TabID != excludeTabId).ToList();
            if (includeNoneSpecified)
            {
                tabs.Insert(0, new TabInfo { TabID = -1, TabName = "<None Specified>" });
            }
            return tabs;
        }
    }
}

namespace DotNetNuke.Entities.Host
{
    using DotNetNuke.Common;

    public static class Host
    {
        public static string HostEmail { get { return Globals.Config("HostEmail", ""); } }
        public static string SMTPServer { get { return Globals.Config("SMTPServer", ""); } }
        public static string SMTPUsername { get { return Globals.Config("SMTPUsername", ""); } }
        public static string SMTPPassword { get { return Globals.Config("SMTPPassword", ""); } }
        public static bool EnableSMTPSSL { get { return bool.Parse(Globals.Config("EnableSMTPSSL", "false")); } }
    }
}

namespace DotNetNuke.Entities.Users
{
    using DotNetNuke.Common;

    public class UserInfo
    {
        public int UserID { get; set; }
        public string Username { get; set; }
        public bool IsEditor { get; set; }
    }

    public class UserController
    {
        /// <summary>A user of the site's "Users" setting: name|id|editor, separated by ';'; null when there is none.</summary>
        public static UserInfo GetUserByName(string userName)
        {
            return Globals.Config("Users", "").Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(u => u.Split('|'))
                .Where(u => u[0] == userName)
                .Select(u => new UserInfo { Username = u[0], UserID = int.Parse(u[1]), IsEditor = u.Length > 2 && u[2] == "editor" })
                .FirstOrDefault();
        }

        /// <summary>The signed-in user (the sign-in stand-in: the site's "SignedInUser" setting); null for a visitor.</summary>
        public static UserInfo GetCurrentUserInfo()
        {
            var name = HttpContext.Current != null && HttpContext.Current.User != null ? HttpContext.Current.User.Identity.Name : "";
            // A visitor gives null in this stub; DNN gives an empty UserInfo with UserID -1
            // instead.
            return string.IsNullOrEmpty(name) ? null : GetUserByName(name);
        }
    }
}
