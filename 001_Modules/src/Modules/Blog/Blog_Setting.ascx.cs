/*
 * Hosts the blog settings tabs and, on the first request only, decides which tabs show and which
 * starts active. ShowHideTab first gives every child settings control the module ID. It hides the
 * master tab when BlogMasterSetting1.MasterSettingStatus returns false. If the portal has a main
 * setting, it asks each child to set up its own panel and hides any tab whose panel the child left
 * hidden. Otherwise every tab but the master one is hidden.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using FentaTix.Web;
using FentaTix.Common;
using AjaxControlToolkit;

namespace FentaTix.Modules.Blog
{
    public partial class Blog_Setting : BaseAdministrationUserControl
    {
        BlogDataContext dbBlog = new BlogDataContext(SystemSetting.FentaTixConnectionString);
        private int UserModuleID=0;
        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                if (!IsPostBack)
                {
                    ShowHideTab();
                }
            }
            catch (Exception ex)
            {
                ProcessException(ex);
            }

        }
        /// <summary>
        /// True when any returned row carries the current portal ID; an empty result gives false.
        /// </summary>
        private bool CheckMainSetting()
        {
            bool blnStatus = false; 
            var lstSetting = dbBlog.sp_BlogSettingGetAllByPortalID(GetPortalID);
            foreach (var item in lstSetting)
            {
                if (item.PortalID == GetPortalID)
                {
                    blnStatus = true;
                }
            }
            return blnStatus;
            
        }
        public void ShowHideTab()
        {
            
            UserModuleID = int.Parse(SageUserModuleID);
            // Each child gets the module ID before any of its methods is called below.
            GeneralSetting1.SageUserModuleID = UserModuleID.ToString();
            BloggerSetting1.SageUserModuleID = UserModuleID.ToString();
            PostSetting1.SageUserModuleID = UserModuleID.ToString();
            CommentSetting1.SageUserModuleID = UserModuleID.ToString();
            Archive1.SageUserModuleID = UserModuleID.ToString();
            RssSetting1.SageUserModuleID = UserModuleID.ToString();
            bool isAdmin=BlogMasterSetting1.MasterSettingStatus();
            if (!isAdmin)
            {
                TabMainSetting.Visible = false;
                TabSetting.ActiveTabIndex = 1;

            }
            if (CheckMainSetting())
            {
                GeneralSetting1.ShowHidePanes(UserModuleID);
                // The child's panel is found by ID and cast to Panel. A missing ID gives null, and
                // the Visible check then throws, which Page_Load hands to ProcessException.
                Panel pnlGeneral = (Panel)GeneralSetting1.FindControl("pnlGeneralMain");
                if (!pnlGeneral.Visible)
                {
                    TabGeneral.Visible = false;
                    TabSetting.ActiveTabIndex = 1;
                    if (TabSetting.ActiveTabIndex == 3)
                        TabSetting.ActiveTabIndex = 4;

                }
                Archive1.getAccordionStatus();
                Panel pnlArchive = (Panel)Archive1.FindControl("pnlArchive");
                if (!pnlArchive.Visible)
                {
                    TabArchive.Visible = false;
                }
                PostSetting1.ShowHidePanes();
                Panel pnlPostSetting = (Panel)PostSetting1.FindControl("pnlMainPost");
                if (!pnlPostSetting.Visible)
                {
                    TabPost.Visible = false;
                    // A hidden tab moves the active index one step on only when it was the active
                    // one, so these checks chain in order. Example: with the master tab hidden the
                    // index is 1; if the post tab is hidden it becomes 2, and if the comment tab
                    // is hidden too it becomes 3.
                    if (TabSetting.ActiveTabIndex == 1)
                        TabSetting.ActiveTabIndex = 2;
                }
                CommentSetting1.ShowHidePanes();
                Panel pnlComment = (Panel)CommentSetting1.FindControl("pnlMainComment");
                if (!pnlComment.Visible)
                {
                    TabComment.Visible = false;
                    if (TabSetting.ActiveTabIndex == 2)
                        TabSetting.ActiveTabIndex = 3;
                }
                BloggerSetting1.ShowHidePanes();
                Panel pnlBlogger = (Panel)BloggerSetting1.FindControl("pnlBlog");
                if (!pnlBlogger.Visible)
                {
                    TabBlogger.Visible = false;
                    if (TabSetting.ActiveTabIndex == 4)
                        TabSetting.ActiveTabIndex = 5;
                }
                RssSetting1.GetTabStatus();
                Panel pnlRss = (Panel)RssSetting1.FindControl("pnlRssSetting");
                if (!pnlRss.Visible)
                {
                    TabRss.Visible = false;
                }

            }
            else
            {
                // With no main setting for the portal, every settings tab except the master one is
                // hidden.
                TabGeneral.Visible = false;
                TabPost.Visible = false;
                TabArchive.Visible = false;
                TabBlogger.Visible = false;
                TabComment.Visible = false;
                TabRss.Visible = false;
            }

        }
    }
}
