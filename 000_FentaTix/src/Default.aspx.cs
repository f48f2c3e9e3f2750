using System;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using FentaTix.Framework;

namespace FentaTix.Web
{
    /// <summary>
    /// The program's start: shows the module control named by ?ctl= (a site path such as
    /// Modules/Blog/ViewBlog.ascx) for the user module ?usermoduleid= (1 when not given). A settings or
    /// edit control (BaseAdministrationUserControl) is shown to the admin role only; others are sent to sign in.
    /// </summary>
    public class Default : Page
    {
        protected PlaceHolder phdModule;

        protected void Page_Init(object sender, EventArgs e)
        {
            string controlPath = Request.QueryString["ctl"];
            if (string.IsNullOrEmpty(controlPath))
            {
                return;
            }
            // TrimStart lets "~/Modules/Blog/ViewBlog.ascx", "/Modules/Blog/ViewBlog.ascx" and
            // "Modules/Blog/ViewBlog.ascx" all load the same app-relative control.
            Control control = LoadControl("~/" + controlPath.TrimStart('~', '/'));
            // The role check needs the loaded control's type, so it runs after LoadControl and
            // before the control joins the page.
            if (control is BaseAdministrationUserControl && !Roles.IsUserInRole(User.Identity.Name, SystemSetting.SYSTEM_ROLES[3]))
            {
                // ReturnUrl carries the whole raw URL, ?ctl= included, so signing in leads back to
                // the same control.
                Response.Redirect(FormsAuthentication.LoginUrl + "?ReturnUrl=" + Server.UrlEncode(Request.RawUrl));
                return;
            }
            SageUserControl moduleControl = control as SageUserControl;
            if (moduleControl != null)
            {
                moduleControl.SageUserModuleID = Request.QueryString["usermoduleid"] ?? "1";
            }
            phdModule.Controls.Add(control);
        }

        /// <summary>
        /// A module that wrote its own answer and ended the response (the blog's RSS feed) may, under
        /// Mono, come back here when its catch swallows the end: then the page is not written after it.
        /// </summary>
        protected override void Render(HtmlTextWriter writer)
        {
            if (Response.ContentType == "text/html")
            {
                base.Render(writer);
            }
        }
    }
}
