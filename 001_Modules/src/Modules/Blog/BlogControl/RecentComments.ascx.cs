using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Linq;
using System.Data.Linq;
using FentaTix.Web;

namespace FentaTix.Modules.Blog.BlogControl
{
    public partial class RecentComments : BaseUserControl
    {
        #region Member Variables
        BlogDataContext dbBlog = new BlogDataContext(SystemSetting.FentaTixConnectionString);
        int recentCommentDays = 1;
        int numberofComments = 1;
        int userModuleID = 0;
        bool isRecentCommentDisplayed = false;
        #endregion

        #region Properties
        public int UserModuleID
        {
            get { return userModuleID; }
            set { userModuleID = value; }
        }
        #endregion
        #region Events
        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                InitializeControls();
            }
            catch (Exception ex)
            {
                base.ProcessException(ex);
            }
        }
        #endregion
        #region Methods
        public void InitializeControls()
        {
            InitializeRecentComment();
            InitializeComment();
            if (isRecentCommentDisplayed)
            BindRecentCommentGrid();
        }
        private void InitializeComment()
        {
            bool tabstatus = false;
            BlogClass blog = new BlogClass();
            tabstatus = blog.GetTabStatus(GetPortalID, UserModuleID, "Comment");
            if (tabstatus)
            {
                InitializeCommentControl(blog.PortalID, blog.BlogSettingID);
                isRecentCommentDisplayed = true;
            }
            else
            {
                isRecentCommentDisplayed = false;
                this.pnlRecentComment.Visible = false;
            }
        }
        private void InitializeCommentControl(int portalId, int blogSettingId)
        {
            try
            {
                ISingleResult<sp_BlogGetSettingKeyValueBySettingIDResult> keyValue = dbBlog.sp_BlogGetSettingKeyValueBySettingID(portalId, blogSettingId, UserModuleID);
                foreach (sp_BlogGetSettingKeyValueBySettingIDResult k in keyValue)
                {
                    var data = k.SettingKey.Trim();
                    switch (data)
                    {
                        case "DisplayComment":
                            if ((string)k.SettingValue=="No")
                            {
                                this.pnlRecentComment.Visible = false;
                                isRecentCommentDisplayed = false;
                            }
                            break;
                        default:
                            break;
                    }
                }                              
            }
            catch (Exception ex)
            {
                base.ProcessException(ex);
            }
        }
        private void InitializeRecentComment()
        {
            bool tabstatus = false;
            BlogClass blog = new BlogClass();
            tabstatus = blog.GetTabStatus(GetPortalID, UserModuleID, "RecentComment");
            if (tabstatus)
            {
                InitializeRecentComment(blog.PortalID, blog.BlogSettingID);
                isRecentCommentDisplayed = true;
            }
            else
                this.pnlRecentComment.Visible = false;
        }
        private void InitializeRecentComment(int portalId, int blogSettingId)
        {
            try
            {
                ISingleResult<sp_BlogGetSettingKeyValueBySettingIDResult> keyValue = dbBlog.sp_BlogGetSettingKeyValueBySettingID(portalId, blogSettingId, UserModuleID);
                foreach (sp_BlogGetSettingKeyValueBySettingIDResult k in keyValue)
                {
                    var data = k.SettingKey.Trim();
                    switch (data)
                    {
                        case "NumberOfRecentComment":
                            numberofComments = int.Parse(k.SettingValue);
                            break;
                        case "RecentCommentTitle":
                            hdnRecentComment.Value = k.SettingValue;
                            break;
                        case "RecentCommentsAssumptionDays":
                            recentCommentDays = int.Parse(k.SettingValue);
                            break;
                        case "ShowRecentComment":
                            if ((string)k.SettingValue == "No")
                            {
                                isRecentCommentDisplayed = false;
                                this.pnlRecentComment.Visible = false;
                            }
                            break;
                        default:
                            break;
                    }
                }                
            }
            catch (Exception ex)
            {
                base.ProcessException(ex);
            }
        }
        private void BindRecentCommentGrid()
        {
            DateTime dt = new DateTime();
            dt = DateTime.Now;
            TimeSpan ts = new TimeSpan(recentCommentDays + 1, 0, 0, 0);
            dt = dt.Subtract(ts);
            gdvRecentComment.DataSource = dbBlog.sp_BlogPostGetRecentComments(GetPortalID,UserModuleID,numberofComments,dt);
            gdvRecentComment.DataBind();
        }
        #endregion



        protected void gdvRecentComment_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            string readMoreText = string.Empty;
            BlogClass blg = new BlogClass();
            FentaTix.Web.Common.SEO.SEOHelper seo = new Web.Common.SEO.SEOHelper ();
            readMoreText = blg.GetReadMoreName(UserModuleID);
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                int BlogPostID = int.Parse(gdvRecentComment.DataKeys[e.Row.RowIndex].Value.ToString());
                HiddenField blogPostCommentId = e.Row.FindControl("hdfBlogPostCommentID") as HiddenField;
                HyperLink lblDescription = (HyperLink)e.Row.FindControl("hlkComments");
                lblDescription.Text = seo.RemoveUnwantedHTMLTAG(lblDescription.Text.Trim());
                if (lblDescription.Text.Length >= 100)
                    lblDescription.Text = lblDescription.Text.Substring(0, 100) + "...";
                if (Session["BasePage"] != null)
                {
                    lblDescription.NavigateUrl = blg.SetArticleUrl(BlogPostID, Session["BasePage"].ToString());
                    lblDescription.NavigateUrl = lblDescription.NavigateUrl +"#"+ blogPostCommentId.Value;
                }
                else
                {
                    BlogClass blg2 = new BlogClass();
                    string url2 = blg2.BaseUrl(Request.RawUrl);
                    if (url2.Contains("?"))
                    {
                        url2 += "&blogid=" + BlogPostID;
                    }
                    else
                    {
                        url2 += "?blogid=" + BlogPostID;
                    }
                    url2 =url2+ "#" + blogPostCommentId.Value;
                    lblDescription.NavigateUrl = url2;
                }
            }
        }
    }
}
