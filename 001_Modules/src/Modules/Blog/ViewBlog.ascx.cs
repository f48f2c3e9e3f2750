/*
 * Hosts the public blog view for one module instance. During Init it registers the blog scripts
 * and reads the PC and mobile template names from the Template settings. It then links the chosen
 * template's stylesheet and stores the template path in session. Finally it loads a main control,
 * chosen by the query string, plus the right-side control into their placeholders. Each child gets
 * this module's id, so its own setting lookups use the same instance.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Collections;
using FentaTix.Web;
using FentaTix.Framework;
namespace FentaTix.Modules.Blog
{
    public class ViewBlog : BaseUserControl
    {
        protected PlaceHolder phdMainPost;
        protected PlaceHolder phdRightPane;

        BlogDataContext dbBlog = new BlogDataContext(SystemSetting.FentaTixConnectionString);
        int UserModuleID = 0;

        /// <summary>
        /// Controls are created during Init so they are rebuilt on every request before view state
        /// and postback events are processed.
        /// </summary>
        protected void Page_Init(object sender, EventArgs e)
        {
            try
            {
                InitializeJS();
                // Must come before GetTemplateName, which queries settings with UserModuleID.
                UserModuleID = int.Parse(SageUserModuleID);
                string cssPath = "~/Modules/Blog/Template/";
                string[] templateNames = GetTemplateName();
                // Mobile browsers use slot 1 and others slot 0; PCTemplate Default gives
                // ~/Modules/Blog/Template/PC/Default/css/Module.css and a session Template of
                // PC/Default. A missing template key leaves its slot null, which concatenates as
                // empty text.
                if (HttpContext.Current.Request.Browser.IsMobileDevice)
                {
                    cssPath += "Mobile/";
                    cssPath += templateNames[1] + "/";
                    Session["Template"] = "Mobile/" + templateNames[1];
                }
                else
                {
                    cssPath += "PC/";
                    cssPath += templateNames[0] + "/";
                    Session["Template"] = "PC/" + templateNames[0];
                }
                cssPath += "css/Module.css";
                SetModuleCSS(cssPath);
                
                // search takes precedence over blogid; with neither present, the post list is
                // shown.
                if (Request.QueryString["search"] != null)
                {
                    LoadControl(phdMainPost, "~/Modules/Blog/BlogControlView/SearchResult.ascx");
                }
                else if (Request.QueryString["blogid"] != null)
                {
                    LoadControl(phdMainPost, "~/Modules/Blog/ViewBlogDetail.ascx");
                }
                else
                {
                    LoadControl(phdMainPost, "~/Modules/Blog/BlogControlView/PostMain.ascx");
                }
                LoadControl(phdRightPane, "~/Modules/Blog/BlogControlView/RightSide.ascx");
            }
            catch (Exception ex)
            {
                ProcessException(ex);
            }
        }

        private void SetModuleCSS(string cssPath)
        {
            // Appends a link tag to the page's shared literal; if the page has no such literal, no
            // stylesheet is added.
            Literal ltFentaTixModuleCSSlinks = Page.FindControl("FentaTixModuleCSSlinks") as Literal;
            if (ltFentaTixModuleCSSlinks != null)
            {
                string cssLink = "<link href=\"" + Page.ResolveUrl(cssPath) + "\" rel=\"stylesheet\" type=\"text/css\" />";

                ltFentaTixModuleCSSlinks.Text += cssLink;
            }
        }

        private string[] GetTemplateName()
        {
            BlogClass objBlog = new BlogClass();

            // The returned status is not checked; only the ids left on objBlog are used.
            objBlog.GetTabStatus(GetPortalID, UserModuleID, "Template");

            string[] TemplateName = new string[2];

            var result = dbBlog.sp_BlogGetSettingKeyValueBySettingID(objBlog.PortalID, objBlog.BlogSettingID, UserModuleID);
            foreach (sp_BlogGetSettingKeyValueBySettingIDResult item in result)
            {
                string key = item.SettingKey.Trim();
                if (key != null)
                {
                    switch (key)
                    {
                        case "PCTemplate":
                            TemplateName[0] = item.SettingValue;
                            break;
                        case "MobileTemplate":
                            TemplateName[1] = item.SettingValue;
                            break;
                    }
                }

            }

            return TemplateName;
        }

        private void LoadControl(PlaceHolder ContainerControl, string controlSource)
        {
            // The child gets this control's module id string and becomes the only control in the
            // container after Clear.
            SageUserControl ctrl = Page.LoadControl(controlSource) as SageUserControl;
            ctrl.SageUserModuleID = SageUserModuleID;
            ctrl.EnableViewState = true;
            ContainerControl.Controls.Clear();
            ContainerControl.Controls.Add(ctrl);
        }

        private void InitializeJS()
        {
            // The files are passed in this list order, while swfobject.js is added to the head
            // section separately.
            ArrayList path = new ArrayList();
            path.Add("~/Modules/Blog/js/jquery.MetaData.js");
            path.Add("~/Modules/Blog/js/jquery.rating.js");
            path.Add("~/Modules/Blog/js/jquery.rating.pack.js");
            path.Add("~/Modules/Blog/js/jquery.tagcloud.min.js");
            path.Add("~/Modules/Blog/js/jquery_Easing.js");
            path.Add("~/Modules/Blog/js/Rating.js");
            IncludeScriptFile(path);
            IncludeScriptFileInHeadSection(ResolveUrl("~/Modules/Blog/js/swfobject.js"));
        }

        protected void Page_Load(object sender, EventArgs e)
        {

        }

    }
}
