/*
 * Gives module controls the portal number from appSettings and the current user name from
 * HttpContext. It also shows errors as HTML-encoded labels and registers script includes.
 * GetPortalID and GetUsername need no Page, and ShowMessage returns quietly without one. The
 * script and URL helpers rely on Page or ResolveUrl.
 */
using System;
using System.Collections;
using System.Configuration;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using FentaTix.Framework;

namespace FentaTix.Web
{
    /// <summary>
    /// The base of the module controls: the portal, the user, messages and script includes.
    /// Usable without a page (e.g. new Rss().GetRSS(...)).
    /// </summary>
    public class BaseUserControl : SageUserControl
    {
        public int GetPortalID
        {
            // A missing PortalID setting gives 1; a value that is not an integer makes int.Parse
            // throw.
            get { return int.Parse(ConfigurationManager.AppSettings["PortalID"] ?? "1"); }
        }

        public string GetUsername
        {
            get
            {
                HttpContext context = HttpContext.Current;
                // Callers with no context, or with no authenticated user, get the first entry of
                // SYSTEM_USER_NOTALLOW_HTMLCOMMENT, "anonymoususer".
                if (context != null && context.User != null && context.User.Identity.IsAuthenticated)
                {
                    return context.User.Identity.Name;
                }
                return SystemSetting.SYSTEM_USER_NOTALLOW_HTMLCOMMENT[0];
            }
        }

        public void ProcessException(Exception ex)
        {
            // The trace receives the full exception with its stack, while the visitor sees only
            // ex.Message.
            System.Diagnostics.Trace.TraceError(ex.ToString());
            ShowMessage(SageMessageTitle.Exception.ToString(), ex.Message, "", SageMessageType.Error);
        }

        public void ShowMessage(string messageTitle, string message, string completeMessage, SageMessageType messageType)
        {
            if (Page == null)
            {
                return;
            }
            Label lblMessage = new Label();
            lblMessage.CssClass = "sfMessage sf" + messageType.ToString();
            // Encoding shows any markup as text. Title "Exception", message "x" and an empty
            // completeMessage give "Exception: x " with a trailing space.
            lblMessage.Text = HttpUtility.HtmlEncode(messageTitle + ": " + message + " " + completeMessage);
            // The label goes into the control with ID FentaTixMessages when FindControl finds one,
            // and otherwise into this control.
            Control messages = Page.FindControl("FentaTixMessages");
            (messages ?? this).Controls.Add(lblMessage);
        }

        public void IncludeScriptFile(ArrayList virtualPaths)
        {
            foreach (string virtualPath in virtualPaths)
            {
                string url = ResolveUrl(virtualPath);
                // The resolved URL serves as both the key and the src, so a path registered twice
                // under this type is included once.
                Page.ClientScript.RegisterClientScriptInclude(typeof(BaseUserControl), url, url);
            }
        }

        public void IncludeScriptFileInHeadSection(string url)
        {
            // Without a runat=server head, Header is null and the include is registered in the
            // form instead.
            if (Page.Header == null)
            {
                Page.ClientScript.RegisterClientScriptInclude(typeof(BaseUserControl), url, url);
                return;
            }
            HtmlGenericControl script = new HtmlGenericControl("script");
            script.Attributes["type"] = "text/javascript";
            script.Attributes["src"] = url;
            Page.Header.Controls.Add(script);
        }

        public string GetTemplateImageUrl(string imageName, bool isServerControl)
        {
            // "logo.png" gives "~/Templates/Default/images/logo.png". Server controls resolve the
            // tilde themselves, while plain markup needs the resolved URL.
            string path = "~/Templates/Default/images/" + imageName;
            return isServerControl ? path : ResolveUrl(path);
        }
    }
}
