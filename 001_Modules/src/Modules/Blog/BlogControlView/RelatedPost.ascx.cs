/*
 * Shows a panel of posts that share categories with the post named by the blogid query string. On
 * load the control checks whether the RelatedPost tab is active for the portal and user module,
 * then reads its stored settings into fields and the title label. Only after that does it bind the
 * grid, because the row handler reads the description switch and length while the grid binds. The
 * query gets an OR condition built from the current post's category IDs, the post limit and the
 * current post ID. Each bound row has its description trimmed and gets a link to its own post.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Data.Linq;
using System.Web.UI.HtmlControls;
using FentaTix.Web;
using FentaTix.Web.Common.SEO;
using FentaTix.Core;
using FentaTix.Common;
using System.Resources;

namespace FentaTix.Modules.Blog.BlogControlView
{
    /// <summary>
    /// This user control involves showing Related Post as per categories of the current post
    /// </summary>
    public partial class RelatedPost : BaseUserControl
    {

        #region Variables Declaration
        /// <summary>
        /// Data context shared by the settings read and both grid queries.
        /// </summary>
        private BlogDataContext dbBlog = new BlogDataContext(SystemSetting.FentaTixConnectionString);
        private int userModuleID = 0; //Stores UserModule id
        /// <summary>
        /// Set true only when the tab is active. A ShowRelatedPost setting of No clears it again,
        /// and the grid is bound only while it stays true.
        /// </summary>
        private bool isRelatedPostDisplayed = false;
        //Default Values
        private int postNumber = 1;
        private bool showDescription = false;
        private int postLength = 0;
        #endregion


        #region Properties
        /// <summary>
        /// The Property is used to store module id
        /// </summary>
        public int UserModuleID
        {
            get { return userModuleID; }
            set { userModuleID = value; }
        }

        #endregion

        #region Page_Load Event
        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                // Any exception from loading or binding ends here and goes to ProcessException,
                // including a non-numeric blogid.
                InitializeControls();

            }
            catch (Exception ex)
            {
                ProcessException(ex);
            }
        }
        #endregion

        #region Private Method

        /// <summary>
        /// This method involves intializing Controls
        /// </summary>
        private void InitializeControls()
        {
            // Settings must load first. They fix postNumber, which the query uses, and
            // showDescription and postLength, which each row uses during DataBind.
            InitializeRelatedPost();//Set Related Post Status
            if (isRelatedPostDisplayed)
            {
                BindRelatedPostGrid();
            }
        }
        /// <summary>
        /// This method under Intialize Methods involves initializing different status as per 
        /// user interface used to fetch portal id , blog setting id , dbblog
        /// </summary>
        private void InitializeRelatedPost()
        {
            bool IsActive = false;
            BlogClass objBlog = new BlogClass();
            // The next line reads PortalID and BlogSettingID from this same BlogClass object after
            // the status check.
            IsActive = objBlog.GetTabStatus(GetPortalID, UserModuleID, "RelatedPost");
            if (IsActive)
            {
                isRelatedPostDisplayed = true;
                InitializeRelatedPostControl(objBlog.PortalID, objBlog.BlogSettingID);
            }
            else
            {
                // The flag stays false here, so InitializeControls binds nothing.
                pnlRelatedPost.Visible = false;
            }
        }

        /// <summary>
        /// This method sets Related Post limit , Related Post Title ,
        /// Display and length of Description of Posts
        /// </summary>
        /// <param name="portalId"></param>
        /// <param name="blogSettingId"></param>
        private void InitializeRelatedPostControl(int portalId, int blogSettingId)
        {
            try
            {
                // Each result row is one key/value pair. Keys are trimmed before matching and
                // unknown keys are ignored. If an exception occurs part way, the values already
                // read are kept and the rest stay at their defaults.
                ISingleResult<FentaTix.Modules.Blog.sp_BlogGetSettingKeyValueBySettingIDResult> results = dbBlog.sp_BlogGetSettingKeyValueBySettingID(portalId, blogSettingId, UserModuleID);
                foreach (sp_BlogGetSettingKeyValueBySettingIDResult r in results)
                {
                    string settingKey = r.SettingKey.Trim();
                    switch (settingKey)
                    {
                        case "NumberOfRelatedPost":
                            // int.Parse throws on a non-numeric value, which skips all later keys
                            // through the catch below.
                            postNumber = int.Parse(r.SettingValue);
                            break;
                        case "RelatedPostTitle":
                            lblRelatedPost.Text = r.SettingValue;
                            break;
                        case "ShowDesc":
                            // Only the exact value Yes turns descriptions on; anything else leaves
                            // them off.
                            if (r.SettingValue == "Yes")
                            {
                                showDescription = true;
                            }
                            break;
                        case "DescriptionLength":
                            postLength = int.Parse(r.SettingValue.ToString());
                            break;
                        case "ShowRelatedPost":
                            // This overrides an active tab: the panel is hidden and the grid is
                            // not bound.
                            if (r.SettingValue == "No")
                            {
                                pnlRelatedPost.Visible = false;
                                isRelatedPostDisplayed = false;
                            }
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                ProcessException(ex);
            }
        }


        /// <summary>
        /// This method sets Related posts to grid
        /// </summary>
        private void BindRelatedPostGrid()
        {
            // Without blogid in the query string the grid is left unbound.
            if (Request.QueryString["blogid"] != null)
            {
                int blogPostID = int.Parse(Request.QueryString["blogid"].ToString());
                string postCategoriesID = string.Empty;
                ISingleResult<sp_BlogCategoryGetByBlogPostIDResult> postCategories = dbBlog.sp_BlogCategoryGetByBlogPostID(blogPostID);
                foreach (sp_BlogCategoryGetByBlogPostIDResult r in postCategories)
                {
                    // Adds one condition per category, each followed by " OR ". For categories 3
                    // and 7 this gives "PostCategory.PostCategoryID=3 OR
                    // PostCategory.PostCategoryID=7 OR ".
                    postCategoriesID = postCategoriesID + "PostCategory.PostCategoryID=" + r.PostCategoryTypeID + " OR ";
                }

                // Any appended condition makes the string at least four characters long, so this
                // cuts the trailing " OR ". With no categories the string is empty, and the
                // condition for category 0 is used instead.
                if (postCategoriesID.Length >= 4)
                {
                    postCategoriesID = postCategoriesID.Substring(0, postCategoriesID.Length - 4);
                }
                else
                {
                    postCategoriesID += "PostCategory.PostCategoryID=0";
                }

                // The stored procedure receives the condition text, the post limit from settings
                // and the current post ID.
                gdvRelatedPost.DataSource = dbBlog.sp_BlogPostGetByCategoryIDS(GetPortalID, UserModuleID, postCategoriesID, postNumber,blogPostID);
                gdvRelatedPost.DataBind();

            }
        }

        #endregion

        protected void gdvRelatedPost_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                SEOHelper objSEO = new SEOHelper();
                Label lblPostDesc = (Label)e.Row.FindControl("lblPostDesc");
                if (!showDescription)
                {
                    lblPostDesc.Visible = false;
                }
                else
                {
                    // The text passes through RemoveUnwantedHTMLTAG before it is measured and cut.
                    // With postLength 100, a 150-character result keeps its first 100 characters
                    // plus "...".
                    lblPostDesc.Text = objSEO.RemoveUnwantedHTMLTAG(lblPostDesc.Text.Trim());
                    if (lblPostDesc.Text.Length > postLength)
                        lblPostDesc.Text = lblPostDesc.Text.Substring(0, postLength) + "...";
                }

                BlogClass objBlog = new BlogClass();
                // The row's data key is taken as the post ID for its link.
                int blogPostID = int.Parse(gdvRelatedPost.DataKeys[e.Row.RowIndex].Value.ToString());
                HyperLink hpkPostTitle = (HyperLink)e.Row.FindControl("hpkPostTitle");
                // With BasePage in session, the link comes from SetArticleUrl. Otherwise it is
                // rebuilt from the current raw URL through BaseUrl, and blogid is added after &
                // when a query string exists or after ? when not. For example, "/blog.aspx?tab=2"
                // becomes "/blog.aspx?tab=2&blogid=9".
                if (Session["BasePage"] != null)
                {
                    hpkPostTitle.NavigateUrl = objBlog.SetArticleUrl(blogPostID, Session["BasePage"].ToString());
                }
                else
                {
                    BlogClass objFetch = new BlogClass();
                    string currentRawUrl = objFetch.BaseUrl(Request.RawUrl);
                    if (currentRawUrl.Contains("?"))
                    {
                        currentRawUrl = currentRawUrl + "&blogid=" + blogPostID;
                    }
                    else
                    {
                        currentRawUrl = currentRawUrl + "?blogid=" + blogPostID;
                    }
                    hpkPostTitle.NavigateUrl = currentRawUrl;
                }


            }
        }
    }
}
