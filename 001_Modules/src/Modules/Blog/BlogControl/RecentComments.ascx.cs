/*
 * Shows a grid of recent blog comments for one user module and hides the panel when blog settings
 * turn the feature off. On each load the recent-comment settings are read first (count, title, day
 * window), then the comment settings, and only then is the grid bound with the values those steps
 * left in the shared fields. Each row's binding trims the comment text and builds a link to the
 * post with an anchor for the comment. Both setting reads call the same stored procedure with the
 * same arguments.
 */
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
        /// <summary>
        /// One data context serves every query of this control instance; the day window and comment
        /// count default to 1 until a setting overrides them.
        /// </summary>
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
        /// <summary>
        /// Runs on every request, postbacks included, so settings are reread and the grid rebound
        /// each time; any exception is passed to ProcessException instead of breaking the page.
        /// </summary>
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
        /// <summary>
        /// The order matters: InitializeComment runs second and assigns the display flag in both of
        /// its branches, so whether the grid is bound follows the Comment tab status. Either step
        /// can still hide the panel.
        /// </summary>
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
            // PortalID and BlogSettingID are read from this same BlogClass instance after
            // GetTabStatus, so the call has to come first.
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
        /// <summary>
        /// Only the DisplayComment key is acted on, and only the exact value "No" hides the panel;
        /// other keys and values are ignored.
        /// </summary>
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
                            if (k.SettingValue=="No")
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
            // When the RecentComment tab is off, the panel is hidden, but the flag is left for
            // InitializeComment to decide.
            tabstatus = blog.GetTabStatus(GetPortalID, UserModuleID, "RecentComment");
            if (tabstatus)
            {
                InitializeRecentComment(blog.PortalID, blog.BlogSettingID);
                isRecentCommentDisplayed = true;
            }
            else
                this.pnlRecentComment.Visible = false;
        }
        /// <summary>
        /// If a numeric setting is not a valid integer, int.Parse throws, the catch ends the loop,
        /// and later keys keep their defaults.
        /// </summary>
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
                            // The title goes into a hidden field, so it reaches the page markup
                            // and is not shown through a label.
                            hdnRecentComment.Value = k.SettingValue;
                            break;
                        case "RecentCommentsAssumptionDays":
                            recentCommentDays = int.Parse(k.SettingValue);
                            break;
                        case "ShowRecentComment":
                            if (k.SettingValue == "No")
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
        /// <summary>
        /// The cutoff is one day wider than the setting: with recentCommentDays = 1 at 12:00, the
        /// cutoff is 12:00 two days earlier. Exceptions here go to the catch in Page_Load.
        /// </summary>
        private void BindRecentCommentGrid()
        {
            DateTime dt = new DateTime();
            dt = DateTime.Now;
            TimeSpan ts = new TimeSpan(recentCommentDays + 1, 0, 0, 0);
            dt = dt.Subtract(ts);
            // The procedure is given the portal, module, the maximum count and the cutoff time;
            // any filtering and ordering happen in the database.
            gdvRecentComment.DataSource = dbBlog.sp_BlogPostGetRecentComments(GetPortalID,UserModuleID,numberofComments,dt);
            gdvRecentComment.DataBind();
        }
        #endregion



        /// <summary>
        /// The GridView calls this for every row, header and footer included, so the row-type check
        /// keeps the key and control lookups to data rows.
        /// </summary>
        protected void gdvRecentComment_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            string readMoreText = string.Empty;
            BlogClass blogClass = new BlogClass();
            FentaTix.Web.Common.SEO.SEOHelper seo = new Web.Common.SEO.SEOHelper ();
            readMoreText = blogClass.GetReadMoreName(UserModuleID);
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                // The grid's data key holds the blog post ID, found by row index; it must parse as
                // an integer.
                int BlogPostID = int.Parse(gdvRecentComment.DataKeys[e.Row.RowIndex].Value.ToString());
                HiddenField blogPostCommentId = e.Row.FindControl("hdfBlogPostCommentID") as HiddenField;
                HyperLink hlkComments = (HyperLink)e.Row.FindControl("hlkComments");
                hlkComments.Text = seo.RemoveUnwantedHTMLTAG(hlkComments.Text.Trim());
                // Truncation uses the text after tags are stripped: a 150-character comment
                // becomes its first 100 characters plus "...", and one of exactly 100 also gets
                // the ellipsis.
                if (hlkComments.Text.Length >= 100)
                    hlkComments.Text = hlkComments.Text.Substring(0, 100) + "...";
                // With a base page in session, the link is the article URL for that page plus "#"
                // and the comment ID, so the browser scrolls to the comment.
                if (Session["BasePage"] != null)
                {
                    hlkComments.NavigateUrl = blogClass.SetArticleUrl(BlogPostID, Session["BasePage"].ToString());
                    hlkComments.NavigateUrl = hlkComments.NavigateUrl +"#"+ blogPostCommentId.Value;
                }
                else
                {
                    BlogClass blogClassForUrl = new BlogClass();
                    string url = blogClassForUrl.BaseUrl(Request.RawUrl);
                    // Otherwise the URL is built from the current request: "/blog.aspx" becomes
                    // "/blog.aspx?blogid=5#12", and "/blog.aspx?x=1" becomes
                    // "/blog.aspx?x=1&blogid=5#12".
                    if (url.Contains("?"))
                    {
                        url += "&blogid=" + BlogPostID;
                    }
                    else
                    {
                        url += "?blogid=" + BlogPostID;
                    }
                    url =url+ "#" + blogPostCommentId.Value;
                    hlkComments.NavigateUrl = url;
                }
            }
        }
    }
}
