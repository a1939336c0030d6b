// Stand-in for the DotNetNuke (DNN) host's page and controls: the page class CDefault that shows
// a page's modules or one module control from the manifest, the per-request portal settings, the
// label and text editor controls (not the real DNN platform).
using System;
using System.Globalization;
using System.Linq;
using System.Security.Principal;
using System.Threading;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Xml.Linq;
using DotNetNuke.Common;
using DotNetNuke.Entities.Modules;
using DotNetNuke.Entities.Portals;
using DotNetNuke.Entities.Tabs;
using DotNetNuke.Entities.Users;
using DotNetNuke.Security.Permissions;
using DotNetNuke.Services.Localization;

namespace DotNetNuke.Framework
{
    /// <summary>Sets the signed-in user, PortalSettings.Current and the culture for every request.</summary>
    public class PortalRequestModule : IHttpModule
    {
        public void Init(HttpApplication application)
        {
            application.PostAuthenticateRequest += (sender, e) => BeginRequest(((HttpApplication)sender).Context);
        }

        public void Dispose()
        {
        }

        private static void BeginRequest(HttpContext context)
        {
            // Every request is signed in as the user named by the SignedInUser setting, with no
            // login check, whereas DNN takes the user from the request's authentication.
            var userName = Globals.Config("SignedInUser", "");
            context.User = new GenericPrincipal(new GenericIdentity(userName), new string[0]);
            var user = UserController.GetUserByName(userName);
            var settings = new PortalSettings(int.Parse(Globals.Config("PortalId", "0")));
            settings.UserId = user != null ? user.UserID : -1;
            settings.PortalAlias = new PortalAliasInfo { HTTPAlias = settings.DefaultPortalAlias };
            var tabs = TabController.GetTabs();
            int tabId;
            settings.ActiveTab = (context.Request.Path.EndsWith(".aspx") && int.TryParse(context.Request.QueryString["tabid"], out tabId)
                    ? tabs.FirstOrDefault(t => t.TabID == tabId)
                    : null)
                ?? tabs.FirstOrDefault(t => t.TabID.ToString(CultureInfo.InvariantCulture) == Globals.Config("HomeTabId", ""));
            PortalSettings.Current = settings;

            var cookie = context.Request.Cookies["language"];
            var language = context.Request.QueryString["language"] ?? (cookie != null ? cookie.Value : settings.DefaultLanguage);
            Thread.CurrentThread.CurrentCulture = Thread.CurrentThread.CurrentUICulture = CultureInfo.GetCultureInfo(language);
        }
    }

    /// <summary>The DNN page: the active page's modules, or with mid and ctl that module's control from the manifest.</summary>
    public class CDefault : Page
    {
        protected PlaceHolder ContentPane;

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            var cookie = new HttpCookie("language", Thread.CurrentThread.CurrentUICulture.Name);
            Response.Cookies.Set(cookie);
            Request.Cookies.Set(cookie);

            var tab = PortalSettings.Current.ActiveTab;
            int moduleId;
            var controlKey = Request.QueryString["ctl"];
            if (!string.IsNullOrEmpty(controlKey) && int.TryParse(Request.QueryString["mid"], out moduleId))
            {
                LoadModule(new ModuleController().GetModule(moduleId), controlKey, tab.TabID);
            }
            else
            {
                // Only the one module given by the tab's ModuleID is shown, whereas DNN renders
                // every module placed on the page, each in its pane.
                LoadModule(new ModuleController().GetModule(tab.ModuleID), "", tab.TabID);
            }
        }

        private void LoadModule(ModuleInfo module, string controlKey, int tabId)
        {
            // Control sources are read from this one module's manifest file on each load, whereas
            // DNN looks up module controls in its database, where the manifest was installed.
            var controlSrc = XDocument.Load(Server.MapPath("~/DesktopModules/RalbeVik/RalbeVik.dnn"))
                .Descendants("moduleDefinition")
                .Where(d => module != null && (string)d.Element("friendlyName") == module.ModuleDefinition)
                .Descendants("moduleControl")
                .Where(c => (string)c.Element("controlKey") == controlKey)
                .Select(c => (string)c.Element("controlSrc"))
                .FirstOrDefault();
            if (controlSrc == null)
            {
                ContentPane.Controls.Add(new LiteralControl("<div class='dnnFormMessage dnnFormError'>Module control not found.</div>"));
                return;
            }

            var control = (PortalModuleBase)LoadControl("~/" + controlSrc);
            control.ID = "ctr" + module.ModuleID;
            control.ModuleId = module.ModuleID;
            control.TabId = tabId;
            var actionable = control as IActionable;
            if (actionable != null && ModulePermissionController.CanEditModuleContent(module))
            {
                ContentPane.Controls.Add(new LiteralControl("<ul class='ModuleActions'>" + string.Concat(actionable.ModuleActions.Select(a =>
                    "<li><a href='" + HttpUtility.HtmlAttributeEncode(a.Url) + "'>" + HttpUtility.HtmlEncode(a.Title) + "</a></li>")) + "</ul>"));
            }
            ContentPane.Controls.Add(control);
        }
    }
}

namespace DotNetNuke.UI.UserControls
{
    /// <summary>The host's label control (~/controls/LabelControl.ascx): the localized text of its ResourceKey, or of its ID.</summary>
    public class LabelControl : UserControl
    {
        public string ResourceKey { get; set; }
        public string ControlName { get; set; }
        public string Suffix { get; set; }
        public string Text { get; set; }

        protected override void Render(HtmlTextWriter writer)
        {
            var module = Parent;
            while (module != null && !(module is PortalModuleBase))
            {
                module = module.Parent;
            }
            var text = Text ?? (module == null ? null : Localization.GetString(ResourceKey ?? ID, ((PortalModuleBase)module).LocalResourceFile));
            var target = string.IsNullOrEmpty(ControlName) ? null : NamingContainer.FindControl(ControlName);
            // Only the label is written, whereas DNN's label control also renders the help text
            // for the key.
            writer.Write("<label class='dnnLabel'" + (target != null ? " for='" + target.ClientID + "'" : "") + ">" + HttpUtility.HtmlEncode(text + Suffix) + "</label>");
        }
    }

    /// <summary>The host's text editor (~/controls/texteditor.ascx): here a plain text area.</summary>
    public class TextEditor : UserControl
    {
        private TextBox _textBox;

        private TextBox TextBox
        {
            get
            {
                if (_textBox == null)
                {
                    _textBox = new TextBox { ID = "txtEditor", TextMode = TextBoxMode.MultiLine };
                    Controls.Add(_textBox);
                }
                return _textBox;
            }
        }

        public string Text
        {
            get { return TextBox.Text; }
            set { TextBox.Text = value; }
        }

        public Unit Width
        {
            get { return TextBox.Width; }
            set { TextBox.Width = value; }
        }

        public Unit Height
        {
            get { return TextBox.Height; }
            set { TextBox.Height = value; }
        }

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            TextBox.Rows = 8;
        }
    }
}
