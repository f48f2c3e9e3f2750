/*
 * Renders the detail view of one blog post, chosen by the "blogid" query string, inside a user
 * control. Page_Load first checks that the post exists and then runs InitializeControls. That
 * method stores the rating switch in ViewState and binds the post grid. Binding fires
 * gdvDetail_RowDataBound once per row, which fills tags, categories, like counts, star ratings and
 * attachment lists. The other setting sections then hide or relabel controls inside rows that are
 * already bound. Each section reads its settings through a fresh BlogClass: GetTabStatus must run
 * on that instance before its PortalID and BlogSettingID are read. The shared fields dateFormat,
 * videoWidth and videoHeight carry settings into the date and video rendering.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web.Services;
using System.Web.Script.Serialization;
using FentaTix;
using FentaTix.Web;
using FentaTix.Common;
using FentaTix.Core;



namespace FentaTix.Modules.Blog
{
    /// <summary>
    /// Page for Blog Post Detail View
    /// </summary>
    public class ViewBlogDetail : BaseUserControl
    {
        /// <summary>
        /// Panel holding the whole detail section; it is hidden when the post is not found or when
        /// the "Post" settings tab is off.
        /// </summary>
        protected Panel pnlDetailSec;
        /// <summary>
        /// Grid bound to the stored-procedure result for the requested post; every setting loop
        /// below walks its rows, so the loops do nothing when it is unbound or empty.
        /// </summary>
        protected GridView gdvDetail;
        /// <summary>
        /// Child control that receives this control's module id in Page_Load, before any of its own
        /// use in the request.
        /// </summary>
        protected FentaTix.Modules.Blog.BlogControlView.RelatedPost RelatedPost1;
        /// <summary>
        /// Child control that holds the comment popup; gdvDetail_RowCommand finds its inner
        /// controls by id and resets them.
        /// </summary>
        protected FentaTix.Modules.Blog.BlogControlView.AddComment AddComment1;

        /// <summary>
        /// UserModuleID
        /// </summary>
        int UserModuleID = 0;
        /// <summary>
        /// DateFormat
        /// </summary>
        string dateFormat = "d";
        /// <summary>
        /// Like and dislike totals filled by reference from the like stored procedure; the same two
        /// fields are reused for every grid row, so they hold only the last row's values.
        /// </summary>
        int? _likeCount = 0;
        int? _disLikeCOunt = 0;
        /// <summary>
        /// One data context per control instance, shared by every query made in this class during
        /// the request.
        /// </summary>
        BlogDataContext dbBlog = new BlogDataContext(SystemSetting.FentaTixConnectionString);
        /// <summary>
        /// Default player size in pixels, used in the generated video markup unless the
        /// "VideoHeight" and "VideoWidth" settings replace it.
        /// </summary>
        int videoHeight = 500;
        int videoWidth = 600;
        /// <summary>
        /// Public field resolved on each load to the absolute path of the AddBlogRating web method,
        /// so it can be read outside the class.
        /// </summary>
        public string ServiceURL = string.Empty;

        /// <summary>
        /// Blog.Call push onload of page event
        /// </summary>
        /// <param name="sender">sender object</param>
        /// <param name="e">Argument of Event</param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Resolved before the try block, so the URL is set even when the module id fails to
            // parse.
            ServiceURL = ResolveUrl("~/Modules/Blog/BlogWebService.asmx/AddBlogRating");
            try
            {
                // int.Parse throws on a non-numeric module id; the catch below then reports it,
                // and nothing else on the page is initialized.
                UserModuleID = int.Parse(SageUserModuleID);
                // Replaces the "d" (short date) default with the module's configured format before
                // any date label is reformatted.
                dateFormat = new BlogClass().GetDateFormat(UserModuleID);
                RelatedPost1.UserModuleID = UserModuleID;
                AddComment1.SageUserModuleID = UserModuleID.ToString();

                // A count of zero covers a missing, non-numeric or unknown blogid, and also a
                // failed query, because GetPostCount returns 0 in each of these cases.
                int pCount = GetPostCount();
                if (pCount > 0)
                {
                    InitializeControls();
                }
                else
                {
                    pnlDetailSec.Visible = false;
                }
            }
            catch (Exception ex)
            {
                ProcessException(ex);
            }
        }

        /// <summary>
        /// Runs after the grid is bound and points each row's like and dislike buttons at thumb
        /// images for the current template.
        /// </summary>
        private void InitializeImage()
        {
            BlogClass bcls = new BlogClass();

            foreach (GridViewRow gv in gdvDetail.Rows)
            {
                ImageButton imbLike = gv.FindControl("imbLike") as ImageButton;
                ImageButton imbDislike = gv.FindControl("imbDislike") as ImageButton;

                // If Session["Template"] is absent, ToString throws here; the exception reaches
                // Page_Load's catch, which ends the rest of the initialization sequence.
                imbLike.ImageUrl = bcls.GetImageUrl(Session["Template"].ToString(), "thumb_rating1.gif",true);
                imbDislike.ImageUrl = bcls.GetImageUrl(Session["Template"].ToString(), "thumb_rating.gif",true);
            }
        }
        /// <summary>
        /// Blog.gets the count of selected post
        /// </summary>
        /// <returns>Num of Post selected</returns>
        private int GetPostCount()
        {
            // Stays 0 when blogid is absent or the query throws, and Page_Load treats 0 as "post
            // not found".
            int count = 0;
            
            if (Request.QueryString["blogid"] != null)
            {
                try
                {
                    // TryParse leaves 0 for a non-numeric id, so the query below is made for post
                    // 0 instead of throwing.
                    int blogpostId =int.TryParse(Request.QueryString["blogid"].ToString(),out blogpostId)? blogpostId : 0;
                    // Count() runs the stored procedure and counts the rows it returns for this
                    // post, portal and module.
                    count = dbBlog.sp_BlogPostGetByBlogPostID(blogpostId, GetPortalID, UserModuleID).Count();
                }
                catch (Exception ex)
                {
                    ProcessException(ex);
                }
            }
            return count;
        }
        /// <summary>
        /// Blog.initialize controls for listing post.
        /// </summary>
        private void InitializeControls()
        {
            // Must run before InitializePostList, because binding the grid fires
            // gdvDetail_RowDataBound, which reads ViewState["ShowRating"] to decide whether to
            // build the star ratings.
            GetRatingStatus();
            // Binds the grid; every later step in this sequence changes rows that already exist,
            // and finds no rows if the "Post" tab is off.
            InitializePostList();
            // Reformats the bound date labels from their text, so it has to come after binding.
            InitializeGeneralAttributes();
            InitializeRating();
            InitializeCategory();
            InitializeTag();
            InitializeComment();
        }

        private void GetRatingStatus()
        {
            BlogClass blog = new BlogClass();
            // GetTabStatus answers whether the "RatingController" settings tab is on for this
            // portal and module.
            if (blog.GetTabStatus(GetPortalID, UserModuleID, "RatingController"))
            {
                // Stored as the string "True" or "False"; gdvDetail_RowDataBound compares against
                // the exact string "True".
                ViewState["ShowRating"] = "True";
            }
            else
            {
                ViewState["ShowRating"] = "False";
            }
        }
        /// <summary>
        /// Blog.binds grid with list of post
        /// </summary>
        private void BindGrid()
        {

            // Returns without binding when blogid is missing, which leaves the grid empty for
            // every later step.
            if (Request.QueryString["blogid"] != null)
            {
                // Parses blogid with int.Parse, unlike GetPostCount, so a non-numeric value throws
                // here; the exception reaches Page_Load's catch.
                gdvDetail.DataSource = dbBlog.sp_BlogPostGetByBlogPostID(int.Parse(Request.QueryString["blogid"].ToString()), 
                                                                          GetPortalID,
                                                                          UserModuleID);
                // DataBind raises gdvDetail_RowDataBound for each row, and those handlers bind the
                // nested document, photo and video lists.
                gdvDetail.DataBind();

                // Called after DataBind because it walks gdvDetail.Rows, which exist only once
                // binding is complete.
                InitializeImage();
            }
        }
        /// <summary>
        /// Blog.initialize Rating.
        /// </summary>

        private void InitializeRating()
        {
            bool status = false;
            BlogClass bloginfo = new BlogClass();
            // Repeats the same tab check as GetRatingStatus; this instance's BlogSettingID is read
            // only after the call has filled it.
            status = bloginfo.GetTabStatus(GetPortalID, UserModuleID, "RatingController");

            if (status)
            {
                // Keeps the rating setting id in ViewState so it survives postbacks.
                ViewState["RatingControllerID"] = bloginfo.BlogSettingID;
                InitializeRatingControls(bloginfo.PortalID, bloginfo.BlogSettingID);
            }
            else
            {
                if (gdvDetail.Rows.Count > 0)
                {
                    if (gdvDetail.Rows.Count > 0)
                    {
                        foreach (GridViewRow gv in gdvDetail.Rows)
                        {
                            // FindControl is not null-checked, so every row template must contain
                            // a control with the id "divRating".
                            gv.FindControl("divRating").Visible = false;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Blog.initialize settings for Rating
        /// </summary>
        /// <param name="portalId">PortalID</param>
        /// <param name="blogSettingId">Current Blog SettingID</param>
        private void InitializeRatingControls(int portalId, int blogSettingId)
        {
            try
            {
                // Returns key/value rows for this setting; each key matched below changes every
                // grid row in the same way.
                var mList = dbBlog.sp_BlogGetSettingKeyValueBySettingID(portalId, blogSettingId, UserModuleID);

                foreach (var mData in mList)
                {
                    // Keys are trimmed before matching, but values are compared exactly and
                    // case-sensitively, so only "No" hides a section; any other value leaves it
                    // visible.
                    switch (mData.SettingKey.Trim())
                    {
                        case "DisplayRatingOnListing":

                            if (mData.SettingValue == "No")
                            {
                                if (gdvDetail.Rows.Count > 0)
                                {
                                    foreach (GridViewRow gv in gdvDetail.Rows)
                                    {
                                        gv.FindControl("divRating").Visible = false;
                                    }
                                }
                            }

                            break;

                        case "DisplayStarRatingWhileListing":

                            if (mData.SettingValue == "No")
                            {
                                if (gdvDetail.Rows.Count > 0)
                                {
                                    foreach (GridViewRow gv in gdvDetail.Rows)
                                    {
                                        gv.FindControl("divStar").Visible = false;
                                    }
                                }
                            }

                            break;

                        case "DisplayThumbRatingWhileListing":
                            if (mData.SettingValue == "No")
                            {
                                if (gdvDetail.Rows.Count > 0)
                                {
                                    foreach (GridViewRow gv in gdvDetail.Rows)
                                    {
                                        gv.FindControl("divThumb").Visible = false;
                                    }
                                }
                            }
                            break;

                        // Text settings such as this one copy the value itself into each row,
                        // whatever it is.
                        case "RateUpText":
                            if (gdvDetail.Rows.Count > 0)
                            {
                                foreach (GridViewRow gv in gdvDetail.Rows)
                                {
                                    // The direct cast throws if a row has no control with this id;
                                    // the catch around the loop then ends processing of all
                                    // remaining settings.
                                    ImageButton imbLike = (ImageButton)gv.FindControl("imbLike");
                                    imbLike.ToolTip = mData.SettingValue;
                                }
                            }

                            break;

                        case "RateDownText":
                            if (gdvDetail.Rows.Count > 0)
                            {
                                foreach (GridViewRow gv in gdvDetail.Rows)
                                {
                                    ImageButton imbDislike = (ImageButton)gv.FindControl("imbDislike");
                                    imbDislike.ToolTip = mData.SettingValue;
                                }
                            }
                            break;

                        case "VoteText":
                            if (gdvDetail.Rows.Count > 0)
                            {
                                foreach (GridViewRow gv in gdvDetail.Rows)
                                {
                                    Label lblVotes = (Label)gv.FindControl("lblVotes");
                                    lblVotes.Text = mData.SettingValue;
                                }
                            }
                            break;

                        // Hides both detail links together, so neither the star nor the thumb
                        // rating breakdown can be opened.
                        case "RatingViewDetail":
                            if (mData.SettingValue == "No")
                            {
                                if (gdvDetail.Rows.Count > 0)
                                {
                                    foreach (GridViewRow gv in gdvDetail.Rows)
                                    {
                                        gv.FindControl("lnkRateViewDetail").Visible = false;
                                        gv.FindControl("lnkThumb").Visible = false;
                                    }
                                }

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
        /// Blog.initialize settings for Post
        /// </summary>
        private void InitializePostList()
        {

            bool status = false;
            BlogClass bloginfo = new BlogClass();
            // The "Post" tab gates the whole view: when it is off, the grid is never bound and the
            // section panel is hidden.
            status = bloginfo.GetTabStatus(GetPortalID, UserModuleID, "Post");

            if (status)
            {
                BindGrid();
                // Runs after BindGrid so the visibility settings reach rows that already exist.
                InitializePostGridControls(bloginfo.PortalID, bloginfo.BlogSettingID);
            }
            else
            {
                pnlDetailSec.Visible = false;
            }

        }
        /// <summary>
        /// Blog.initialize settings for Post Grid
        /// </summary>
        /// <param name="portalId">Current portal ID</param>
        /// <param name="blogSettingId">Current Blog Setting ID</param>
        private void InitializePostGridControls(int portalId, int blogSettingId)
        {
            try
            {
                // Reads the same setting rows as the other sections; the keys matched below belong
                // to the post layout.
                var mList = dbBlog.sp_BlogGetSettingKeyValueBySettingID(portalId, blogSettingId, UserModuleID);

                foreach (var mData in mList)
                {
                    // An exception from any case, such as a non-numeric video size, jumps to the
                    // catch, and the remaining settings are skipped.
                    switch (mData.SettingKey.Trim())
                    {
                        case "DisplayAuthorOnListing":
                            if (mData.SettingValue == "No")
                            {
                                if (gdvDetail.Rows.Count > 0)
                                {
                                    foreach (GridViewRow gv in gdvDetail.Rows)
                                    {
                                        gv.FindControl("lblAuthor").Visible = false;
                                        gv.FindControl("lblBy").Visible = false;
                                    }
                                }
                            }
                            break;

                        case "DisplayCategoryOnListing":
                            if (mData.SettingValue == "No")
                            {
                                if (gdvDetail.Rows.Count > 0)
                                {
                                    foreach (GridViewRow gv in gdvDetail.Rows)
                                    {
                                        gv.FindControl("spnCat").Visible = false;
                                    }
                                }

                            }
                            break;

                        case "AllowDocumentUpload":

                            if (mData.SettingValue == "No")
                            {
                                if (gdvDetail.Rows.Count > 0)
                                {
                                    foreach (GridViewRow gv in gdvDetail.Rows)
                                    {
                                        gv.FindControl("postFile").Visible = false;
                                    }
                                }
                            }
                            break;
                        case "AllowImageUpload":

                            if (mData.SettingValue == "No")
                            {
                                if (gdvDetail.Rows.Count > 0)
                                {
                                    foreach (GridViewRow gv in gdvDetail.Rows)
                                    {
                                        gv.FindControl("postImage").Visible = false;
                                    }
                                }
                            }
                            break;
                        case "AllowVideoUpload":

                            if (mData.SettingValue == "No")
                            {
                                if (gdvDetail.Rows.Count > 0)
                                {
                                    foreach (GridViewRow gv in gdvDetail.Rows)
                                    {
                                        gv.FindControl("postVideo").Visible = false;
                                    }
                                }
                            }
                            break;
                        // Videos are already rendered during BindGrid, before this loop runs, so
                        // these two assignments do not affect them; lstVideo_ItemDataBound reads
                        // the sizes again for that reason.
                        case "VideoHeight":
                            videoHeight = int.Parse(mData.SettingValue);
                            break;
                        case "VideoWidth":
                            videoWidth = int.Parse(mData.SettingValue);
                            break;
                        case "DisplayTagsOnListing":
                            if (mData.SettingValue == "No")
                            {
                                if (gdvDetail.Rows.Count > 0)
                                {
                                    foreach (GridViewRow gv in gdvDetail.Rows)
                                    {
                                        gv.FindControl("spnTag").Visible = false;
                                    }
                                }

                            }
                            break;
                        case "DisplayDateOnListing":
                            if (mData.SettingValue == "No")
                            {
                                if (gdvDetail.Rows.Count > 0)
                                {
                                    foreach (GridViewRow gv in gdvDetail.Rows)
                                    {
                                        gv.FindControl("lblDate").Visible = false;
                                    }
                                }
                            }
                            break;
                        case "DisplayBookMark":
                            if (mData.SettingValue == "No")
                            {
                                if (gdvDetail.Rows.Count > 0)
                                {
                                    foreach (GridViewRow gv in gdvDetail.Rows)
                                    {
                                        gv.FindControl("divBookMark").Visible = false;
                                    }
                                }
                            }
                            break;

                        // Copies the setting value straight into the bookmark div, replacing its
                        // content; if "DisplayBookMark" is "No", the div is hidden either way.
                        case "BookMarkScript":

                            if (gdvDetail.Rows.Count > 0)
                            {
                                foreach (GridViewRow gv in gdvDetail.Rows)
                                {
                                    HtmlGenericControl div = (HtmlGenericControl)gv.FindControl("divBookMark");
                                    div.InnerHtml = mData.SettingValue;

                                }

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
        ///  Blog.initialize settings for Comment
        /// </summary>
        private void InitializeComment()
        {
            bool status = false;
            BlogClass bloginfo = new BlogClass();
            // When the "Comment" tab is off, the comment area of every row is hidden without
            // reading any comment settings.
            status = bloginfo.GetTabStatus(GetPortalID, UserModuleID, "Comment");

            if (status)
            {
                InitializeCommentInGrid(bloginfo.PortalID, bloginfo.BlogSettingID);

            }
            else
            {
                if (gdvDetail.Rows.Count > 0)
                {
                    foreach (GridViewRow gv in gdvDetail.Rows)
                    {
                        gv.FindControl("divComment").Visible = false;
                    }
                }
            }
        }
        /// <summary>
        /// Blog.initialize Comment settings for post list
        /// </summary>
        /// <param name="portalId">Current Portal ID</param>
        /// <param name="blogSettingId">Current BlogSettingID</param>
        private void InitializeCommentInGrid(int portalId, int blogSettingId)
        {
            // Only the "DisplayComment" key affects the grid here; all other keys from the same
            // setting list are ignored.
            try
            {
                var mList = dbBlog.sp_BlogGetSettingKeyValueBySettingID(portalId, blogSettingId, UserModuleID);

                foreach (var mData in mList)
                {
                    switch (mData.SettingKey.Trim())
                    {
                        case "DisplayComment":
                            if (mData.SettingValue == "No")
                            {
                                if (gdvDetail.Rows.Count > 0)
                                {
                                    foreach (GridViewRow gv in gdvDetail.Rows)
                                    {
                                        gv.FindControl("divComment").Visible = false;
                                    }
                                }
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
        /// Blog.initialize Tag settings for post list
        /// </summary>
        private void InitializeTag()
        {
            bool status = false;
            BlogClass bloginfo = new BlogClass();
            // When the "Tag" tab is on, the tag panel stays visible and the setting id is kept in
            // ViewState so it survives postbacks.
            status = bloginfo.GetTabStatus(GetPortalID, UserModuleID, "Tag");
            if (status)
            {
                ViewState["TagSettingID"] = bloginfo.BlogSettingID;
            }
            else
            {
                if (gdvDetail.Rows.Count > 0)
                {
                    foreach (GridViewRow gv in gdvDetail.Rows)
                    {
                        // Also hidden by InitializePostGridControls when "DisplayTagsOnListing" is
                        // "No"; hiding the panel twice has the same effect as hiding it once.
                        gv.FindControl("spnTag").Visible = false;
                    }
                }
            }
        }
        /// <summary>
        /// Blog.initialize Category settings for post list
        /// </summary>
        private void InitializeCategory()
        {

            bool status = false;
            BlogClass bloginfo = new BlogClass();
            // Works like InitializeTag, but for the category panel and the "Category" tab.
            status = bloginfo.GetTabStatus(GetPortalID, UserModuleID, "Category");

            if (status)
            {
                ViewState["CategorySettingID"] = bloginfo.BlogSettingID;
            }
            else
            {
                if (gdvDetail.Rows.Count > 0)
                {
                    foreach (GridViewRow gv in gdvDetail.Rows)
                    {
                        gv.FindControl("spnCat").Visible = false;
                    }
                }
            }
        }
        /// <summary>
        /// Blog.initialize General Mstting for post list
        /// </summary>
        private void InitializeGeneralAttributes()
        {

            bool status = false;
            BlogClass bloginfo = new BlogClass();
            // Dates are reformatted only when the "General" tab is on; otherwise the labels keep
            // the text they got from binding.
            status = bloginfo.GetTabStatus(GetPortalID, UserModuleID, "General");

            if (status)
            {


                if (gdvDetail.Rows.Count > 0)
                {
                    foreach (GridViewRow gv in gdvDetail.Rows)
                    {
                        Label lblDate = (Label)gv.FindControl("lblDate");
                        DateTime dt = new DateTime();
                        // Parses the bound label text using the current culture; an empty label
                        // throws a FormatException, which reaches Page_Load's catch.
                        dt = Convert.ToDateTime(lblDate.Text);
                        // With the default "d" pattern, the time of day is dropped and only the
                        // short date remains.
                        lblDate.Text = dt.ToString(dateFormat);
                    }
                }
            }

        }
        /// <summary>
        /// Fires on Grid View's Command Event
        /// </summary>
        /// <param name="sender">sender object</param>
        /// <param name="e">Argument of event</param>
        protected void gdvDetail_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            try
            {
                // Tag and category buttons are created in gdvDetail_RowDataBound; their commands
                // bubble up to this handler with the tag or category id as the argument.
                if (e.CommandName == "Tags")
                {
                    Session["TagsID"] = e.CommandArgument;
                    Session["TagClick"] = 1;
                    // Clears the category filter so that only the tag filter just stored is active
                    // on the page redirected to.
                    Session.Remove("CategoryID");
                    if (Session["BasePage"] != null)
                    {
                        // Passing false means Response.End is not called, so the request finishes
                        // normally instead of being aborted by a thread-abort exception.
                        Response.Redirect(Session["BasePage"].ToString(), false);
                    }
                    else
                    {
                        BlogClass blogClass = new BlogClass();
                        // With no BasePage in session, the target URL is derived from the raw
                        // request URL by BlogClass.BaseUrl.
                        string url = blogClass.BaseUrl(Request.RawUrl);
                        Response.Redirect(url, false);
                    }
                }
                else if (e.CommandName == "Category")
                {
                    Session["CategoryID"] = e.CommandArgument;
                    // The mirror image of the tag branch: it stores the category, removes any tag
                    // filter, and sets its own click flag.
                    Session.Remove("TagsID");
                    Session["CategoryClick"] = 1;
                    if (Session["BasePage"] != null)
                    {
                        Response.Redirect(Session["BasePage"].ToString(), false);
                    }
                    else
                    {
                        BlogClass blogClass = new BlogClass();
                        string url = blogClass.BaseUrl(Request.RawUrl);
                        Response.Redirect(url, false);
                    }
                }
                // A separate if rather than else-if, but command names are distinct, so at most
                // one branch runs for a given command.
                if (e.CommandName == "Comment")
                {
                    // Looks up the popup and its inputs inside AddComment1 by id; a missing
                    // textbox or editor gives null from "as" and then throws when assigned, which
                    // the catch reports.
                    AjaxControlToolkit.ModalPopupExtender mpeComment = (AjaxControlToolkit.ModalPopupExtender)AddComment1.FindControl("mpeComment");
                    TextBox txtComment = AddComment1.FindControl("txtComment") as TextBox;
                    TextBox CaptchaValue = AddComment1.FindControl("CaptchaValue") as TextBox;
                    AjaxControlToolkit.HTMLEditor.Editor edtComment = AddComment1.FindControl("edtComment") as AjaxControlToolkit.HTMLEditor.Editor;
                    // Removes any CommentParentID left in session before the empty popup is shown.
                    Session.Remove("CommentParentID");
                    mpeComment.Show();
                    txtComment.Text = "";
                    edtComment.Content = "";
                    CaptchaValue.Text = "";
                }
            }
            catch (Exception ex)
            {
                ProcessException(ex);
            }
        }
        /// <summary>
        /// Fires on Grid View's Row Data Bound Event
        /// </summary>
        /// <param name="sender">sender object</param>
        /// <param name="e">Argument of event</param>
        protected void gdvDetail_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            try
            {
                // Header, footer and pager rows are skipped; only data rows carry a post id and
                // per-post controls.
                if (e.Row.RowType == DataControlRowType.DataRow)
                {
                    // Reads the data key of the row being bound, which is the post id used by
                    // every query below.
                    int blogPostID = int.Parse(gdvDetail.DataKeys[e.Row.RowIndex].Value.ToString());
                    Panel pnlTags = (Panel)e.Row.FindControl("pnlTags");
                    Panel pnlCategory = (Panel)e.Row.FindControl("pnlCategory");

                    var tList = dbBlog.sp_BlogTagsGetByBlogPostID(blogPostID);

                    foreach (var tData in tList)
                    {
                        // Page_Load binds on every request, so these dynamic buttons are recreated
                        // each time the grid is bound.
                        LinkButton lb = new LinkButton();

                        lb.CommandArgument = tData.BlogTagID.ToString();
                        lb.CommandName = "Tags";
                        // Each title gets a trailing comma and newline, the last one included.
                        lb.Text = tData.BlogTagTitle + "," + Environment.NewLine;
                        pnlTags.Controls.Add(lb);

                    }

                    var cList = dbBlog.sp_BlogCategoryGetByBlogPostID(blogPostID);

                    foreach (var cData in cList)
                    {
                        LinkButton lb = new LinkButton();

                        lb.CommandArgument = cData.PostCategoryTypeID.ToString();
                        lb.CommandName = "Category";
                        lb.Text = cData.PostCategoryTypeTitle + "," + Environment.NewLine;
                        pnlCategory.Controls.Add(lb);
                    }
                    // code to count Likes and dislikes
                    Label lblLikeCount = (Label)e.Row.FindControl("lblLikeCount");
                    Label lblDisLikeCount = (Label)e.Row.FindControl("lblDisLikeCount");
                    // The procedure writes the like and dislike totals into the shared fields by
                    // reference, and they are copied into this row's labels straight away.
                    dbBlog.sp_BlogPostLikeGetByBlogPostID(blogPostID, GetPortalID, true, ref _likeCount, ref _disLikeCOunt);
                    lblLikeCount.Text = _likeCount.ToString();
                    lblDisLikeCount.Text = _disLikeCOunt.ToString();

                    ImageButton imbLike = (ImageButton)e.Row.FindControl("imbLike");
                    HiddenField hdfPostID = (HiddenField)e.Row.FindControl("hdfPostID");
                    int isLike = 1;
                    int isDislike = 0;
                    // The values are written into the onclick script inside single quotes; the
                    // flag is 1 for like and 0 for dislike, and "return false" stops the button
                    // from posting back.
                    imbLike.Attributes.Add("onclick", string.Format("ThumbRatingPost('{0}','{1}','{2}','{3}','{4}','{5}','{6}'); return false;", hdfPostID.Value, GetPortalID, UserModuleID, lblLikeCount.ClientID, lblDisLikeCount.ClientID, isLike, ResolveUrl("~/Modules/Blog/BlogWebService.asmx/ThumbRating")));

                    ImageButton imbDislike = (ImageButton)e.Row.FindControl("imbDislike");
                    imbDislike.Attributes.Add("onclick", string.Format("ThumbRatingPost('{0}','{1}','{2}','{3}','{4}','{5}','{6}'); return false;", hdfPostID.Value, GetPortalID, UserModuleID, lblLikeCount.ClientID, lblDisLikeCount.ClientID, isDislike, ResolveUrl("~/Modules/Blog/BlogWebService.asmx/ThumbRating")));

                    #region  "Rating Detail"

                    LinkButton lnkRateViewDetail = (LinkButton)e.Row.FindControl("lnkRateViewDetail");
                    LinkButton lnkThumb = (LinkButton)e.Row.FindControl("lnkThumb");
                    GridView gdvThumbRatingDetail = (GridView)e.Row.FindControl("gdvThumbRatingDetail");
                    GridView gdvStarRatingDetail = (GridView)e.Row.FindControl("gdvStarRatingDetail");
                    // The two links pass the same arguments in swapped order, so each link passes
                    // its own grid and its own client id first and the other one second.
                    lnkRateViewDetail.Attributes.Add("onclick", string.Format("return ShowHideRatingDetail('{0}','{1}','{2}','{3}','{4}');", gdvStarRatingDetail.ClientID, gdvThumbRatingDetail.ClientID, "star", lnkRateViewDetail.ClientID, lnkThumb.ClientID));
                    lnkThumb.Attributes.Add("onclick", string.Format("return ShowHideRatingDetail('{0}','{1}','{2}','{3}','{4}');", gdvThumbRatingDetail.ClientID, gdvStarRatingDetail.ClientID, "thumb", lnkThumb.ClientID, lnkRateViewDetail.ClientID));

                    HtmlGenericControl divRating = (HtmlGenericControl)e.Row.FindControl("divRating");
                    // Stars and rating grids are built only when GetRatingStatus stored "True"; a
                    // null ViewState entry or "False" skips both.
                    if (ViewState["ShowRating"] != null)
                    {
                        if (ViewState["ShowRating"].ToString() == "True")
                        {
                            BindAverageVotes(e, blogPostID);
                            BindRatingDetailGrid(e, blogPostID);
                        }
                    }

                    #endregion

                    // Attachments are bound for every data row; each helper hides its own section
                    // when the list comes back empty.
                    BindPostDocumentList(e, blogPostID);
                    BindPostPhotoList(e, blogPostID);
                    BindPostVideoList(e, blogPostID);
                }
            }
            catch (Exception ex)
            {
                ProcessException(ex);
            }
        }
        /// <summary>
        /// Blog.Binds List of Post with  documents both image an other type
        /// </summary>
        /// <param name="e">Argument of event</param>
        /// <param name="blogPostId">post for which post dcument are bound</param>
        private void BindPostDocumentList(GridViewRowEventArgs e, int blogPostId)
        {
            ListView lstDocument = (ListView)e.Row.FindControl("lstDocument");
            HtmlGenericControl postFile = (HtmlGenericControl)e.Row.FindControl("postFile");
            // The list is bound inside the row's data binding, so its own item events fire while
            // the outer grid is still binding.
            lstDocument.DataSource = dbBlog.sp_BlogPostGetDocumentByBlogPostID(blogPostId);
            lstDocument.DataBind();
            // Hides the list and its wrapper when the post has no documents;
            // InitializePostGridControls may also hide the wrapper later.
            if (lstDocument.Items.Count == 0)
            {
                lstDocument.Visible = false;
                postFile.Visible = false;
            }
        }
        /// <summary>
        /// Blog.Binds List of Post with  Photos 
        /// </summary>
        /// <param name="e">Argument of event</param>
        /// <param name="blogPostId">post for which post photos are bound</param>
        private void BindPostPhotoList(GridViewRowEventArgs e, int blogPostId)
        {
            ListView lstImage = (ListView)e.Row.FindControl("lstImage");
            HtmlGenericControl postImage = (HtmlGenericControl)e.Row.FindControl("postImage");
            // Binding fires lstImage_ItemDataBound for each photo, which sets that item's close
            // image.
            lstImage.DataSource = dbBlog.sp_BlogPostGetPhotoByBlogPostID(blogPostId);
            lstImage.DataBind();
            if (lstImage.Items.Count == 0)
            {
                lstImage.Visible = false;
                postImage.Visible = false;
            }


        }
        /// <summary>
        /// Blog.Binds List of Post with  Video
        /// </summary>
        /// <param name="e">Argument of event</param>
        /// <param name="blogPostId">post for which post video are bound</param>
        private void BindPostVideoList(GridViewRowEventArgs e, int blogPostId)
        {
            ListView lstVideo = (ListView)e.Row.FindControl("lstVideo");
            HtmlGenericControl postVideo = (HtmlGenericControl)e.Row.FindControl("postVideo");
            // Binding fires lstVideo_ItemDataBound for each video, which builds the player markup.
            lstVideo.DataSource = dbBlog.sp_BlogPostGetVideoByBlogPostID(blogPostId);
            lstVideo.DataBind();
            if (lstVideo.Items.Count == 0)
            {
                lstVideo.Visible = false;
                postVideo.Visible = false;
            }

        }
        /// <summary>
        /// Return Filename from given string
        /// </summary>
        /// <param name="name">Full File name</param>
        /// <param name="extension">Extension</param>
        /// <returns>Name of File</returns>
        public string GetFileName(string name, string extension)
        {
            // Keeps the last backslash-separated segment, cuts it at the first underscore, and
            // appends the extension, so "a\\b\\photo_12" with "jpg" gives "photo.jpg"; a name
            // without an underscore is kept whole.
            string fileName = string.Empty;

            char[] pathChar = { '\\' };
            string[] fileNames = name.Split(pathChar);

            fileName = fileNames[fileNames.Length - 1];

            char[] fileChar = { '_' };
            string[] splitFile = fileName.Split(fileChar);

            fileName = splitFile[0];


            return fileName + "." + extension;
        }
        /// <summary>
        /// Return Link bootm given location
        /// </summary>
        /// <param name="location">Physical path of file</param>
        /// <param name="extension">Extension</param>
        /// <returns>Complete url of file</returns>
        public string ReturnURL(string location, string extension)
        {
            // Turns a stored relative path into a URL under the application root: with the
            // application at "/", the path "Uploads\\clip" and the extension " flv " give
            // "/Uploads/clip.flv".
            location = location.Replace("\\", "/");
            return Page.ResolveUrl("~/") + location + "." + extension.Trim();
        }
        /// <summary>
        /// Splits Rating value and return on array
        /// </summary>
        /// <param name="ratingvalue">Rating value</param>
        /// <returns>string array of ratingvalue</returns>
        private string[] ReturnRatingValue(string ratingvalue)
        {
            // Fixed at 20 slots, one per star control; more than 20 comma-separated entries would
            // index past the end and throw.
            string[] labels = new string[20];
            int k = 0;
            char[] CommaChar = { ',' };
            string[] comma = ratingvalue.Split(CommaChar);
            foreach (string str in comma)
            {
                char[] ratingChar = { ':' };
                // Each entry is split on ':' and its odd-position parts are kept, so
                // "1:Poor,2:Fair" fills slot 0 with "Poor" and slot 1 with "Fair"; an entry with
                // no colon leaves its slot null.
                string[] list = str.Split(ratingChar);
                for (int i = 0; i < list.Length; i++)
                {
                    if (i % 2 != 0)
                    {
                        labels[k] = list[i];
                    }
                }
                // Advances once per comma entry, even when the entry filled nothing, so the slot
                // numbers stay in step with the entry positions.
                k++;
            }
            return labels;

        }
        /// <summary>
        /// Binging votes which was made for post
        /// </summary>
        /// <param name="e">Argument of event</param>
        /// <param name="blogPostID">Post ID for which rating avarge is to be calculated</param>
        private void BindAverageVotes(GridViewRowEventArgs e, int blogPostID)
        {
            BlogClass bClass = new BlogClass();
            // Based on the comparisons below, element 0 chooses the "Full" or the split star mode,
            // element 1 holds the scale ("5" or "10"), and element 2 holds the label list for
            // ReturnRatingValue.
            string[] rtngDetail = bClass.GetRatingDetail(UserModuleID, GetPortalID);
            string[] starLabels = ReturnRatingValue(rtngDetail[2]);
            HtmlInputRadioButton star1 = (HtmlInputRadioButton)e.Row.FindControl("star1");
            HtmlInputRadioButton star2 = (HtmlInputRadioButton)e.Row.FindControl("star2");
            HtmlInputRadioButton star3 = (HtmlInputRadioButton)e.Row.FindControl("star3");
            HtmlInputRadioButton star4 = (HtmlInputRadioButton)e.Row.FindControl("star4");
            HtmlInputRadioButton star5 = (HtmlInputRadioButton)e.Row.FindControl("star5");
            HtmlInputRadioButton star6 = (HtmlInputRadioButton)e.Row.FindControl("star6");
            HtmlInputRadioButton star7 = (HtmlInputRadioButton)e.Row.FindControl("star7");
            HtmlInputRadioButton star8 = (HtmlInputRadioButton)e.Row.FindControl("star8");
            HtmlInputRadioButton star9 = (HtmlInputRadioButton)e.Row.FindControl("star9");
            HtmlInputRadioButton star10 = (HtmlInputRadioButton)e.Row.FindControl("star10");
            HtmlInputRadioButton star11 = (HtmlInputRadioButton)e.Row.FindControl("star11");
            HtmlInputRadioButton star12 = (HtmlInputRadioButton)e.Row.FindControl("star12");
            HtmlInputRadioButton star13 = (HtmlInputRadioButton)e.Row.FindControl("star13");
            HtmlInputRadioButton star14 = (HtmlInputRadioButton)e.Row.FindControl("star14");
            HtmlInputRadioButton star15 = (HtmlInputRadioButton)e.Row.FindControl("star15");
            HtmlInputRadioButton star16 = (HtmlInputRadioButton)e.Row.FindControl("star16");
            HtmlInputRadioButton star17 = (HtmlInputRadioButton)e.Row.FindControl("star17");
            HtmlInputRadioButton star18 = (HtmlInputRadioButton)e.Row.FindControl("star18");
            HtmlInputRadioButton star19 = (HtmlInputRadioButton)e.Row.FindControl("star19");
            HtmlInputRadioButton star20 = (HtmlInputRadioButton)e.Row.FindControl("star20");

            // Runs over all 20 label slots, so controls "star1" to "star20" must all exist in the
            // row; empty labels become a single space so that every star still gets a Title
            // attribute.
            for (int i = 0; i < starLabels.Length; i++)
            {
                HtmlInputRadioButton starGroup = (HtmlInputRadioButton)e.Row.FindControl("star" + (i + 1));
                if (string.IsNullOrEmpty(starLabels[i]))
                    starLabels[i] = " ";
                starGroup.Attributes.Add("Title", starLabels[i]);
            }
            double sum = 0;
            double avgVote = 0;
            var voteList = dbBlog.sp_BlogPostGetAllRating(blogPostID, GetPortalID, true);
            foreach (var voteData in voteList)
            {


                // On the "5" scale, ratings above 5 are halved before adding: the ratings 4 and 8
                // sum to 4 + 4 = 8, which gives an average of 4.
                if (rtngDetail[1] == "5")
                {
                    if ((double)voteData.Rating > 5)
                    {

                        sum = sum + ((double)voteData.Rating / 2);
                    }
                    else
                    {
                        sum = sum + (double)voteData.Rating;
                    }
                }

                else
                {

                    sum = sum + (double)voteData.Rating;

                }

            }
            int totalCount = 1;
            // Runs the same query a second time to count the votes; with no votes the average
            // stays 0.
            totalCount = dbBlog.sp_BlogPostGetAllRating(blogPostID, GetPortalID, true).Count();
            if (totalCount != 0)
            {
                avgVote = sum / totalCount;
            }
            Label lblStarVotesCount = (Label)e.Row.FindControl("lblStarVotesCount");
            // avgVal keeps one decimal for display, and avgValue rounds to a whole number; decimal
            // Math.Round rounds halves to even, so 2.5 becomes "2" and 3.5 becomes "4".
            string avgVal = Math.Round(Convert.ToDecimal(avgVote), 1).ToString();
            string avgValue = Math.Round(Convert.ToDecimal(avgVote), 0).ToString();
            lblStarVotesCount.Text = avgVal;

            if (rtngDetail[0] == "Full")
            {
                if (rtngDetail[1] == "5")
                {
                    // An average that rounds to 0 matches no case, so no star is checked.
                    switch (avgValue)
                    {
                        case "1":
                            star4.Checked = true;
                            break;
                        case "2":
                            star8.Checked = true;
                            break;
                        case "3":
                            star12.Checked = true;
                            break;
                        case "4":
                            star16.Checked = true;
                            break;
                        case "5":
                            star20.Checked = true;
                            break;
                    }
                    double starValue = 1;
                    // Only every fourth star (4, 8, ... 20) stays visible, giving five stars with
                    // values 1 to 5; an average of 3 checks star12.
                    for (int i = 0; i < 20; i++)
                    {
                        HtmlInputRadioButton star = (HtmlInputRadioButton)e.Row.FindControl("star" + (i + 1));
                        if ((i + 1) % 4 != 0)
                        { star.Visible = false; }
                        else { star.Attributes.Add("value", starValue.ToString() + ":" + blogPostID + ":" + UserModuleID + ":" + lblStarVotesCount.ClientID + ":" + GetPortalID); starValue++; }
                    }
                }
                // On the 10 scale the even stars stay visible, with values 1 to 10; an average of
                // 7 checks star14.
                if (rtngDetail[1] == "10")
                {
                    switch (avgValue)
                    {
                        case "1":
                            star2.Checked = true;
                            break;
                        case "2":
                            star4.Checked = true;
                            break;
                        case "3":
                            star6.Checked = true;
                            break;
                        case "4":
                            star8.Checked = true;
                            break;
                        case "5":
                            star10.Checked = true;
                            break;
                        case "6":
                            star12.Checked = true;
                            break;
                        case "7":
                            star14.Checked = true;
                            break;
                        case "8":
                            star16.Checked = true;
                            break;
                        case "9":
                            star18.Checked = true;
                            break;
                        case "10":
                            star20.Checked = true;
                            break;
                    }
                    int starValue = 1;
                    for (int i = 0; i < 20; i++)
                    {
                        HtmlInputRadioButton star = (HtmlInputRadioButton)e.Row.FindControl("star" + (i + 1));
                        if ((i + 1) % 2 != 0)
                        { star.Visible = false; }
                        else { star.Attributes.Add("value", starValue.ToString() + ":" + blogPostID + ":" + UserModuleID + ":" + lblStarVotesCount.ClientID + ":" + GetPortalID); starValue++; }
                    }
                }
            }
            else
            {
                // In split mode the displayed one-decimal average is parsed back, and it selects a
                // half-star interval.
                double starVote = Convert.ToDouble(avgVal);
                for (int i = 0; i < 20; i++)
                {
                    HtmlInputRadioButton star = (HtmlInputRadioButton)e.Row.FindControl("star" + (i + 1));
                    // All 20 stars get the same class string; the "{split:2}" part is passed as
                    // plain class text.
                    star.Attributes.Add("class", "auto-submit-star {split:2}");
                }
                double low = 0.0;
                double high = 0.5;
                if (rtngDetail[1] == "5")
                {
                    // Only the even stars are shown, with values 0.5 to 5.0; low and high advance
                    // only on shown stars, so star(2k) covers the interval ((k-1)*0.5, k*0.5].
                    double starValue = 0.5;
                    for (int i = 0; i < 20; i++)
                    {
                        HtmlInputRadioButton star = (HtmlInputRadioButton)e.Row.FindControl("star" + (i + 1));
                        if ((i + 1) % 2 != 0)
                        { star.Visible = false; }
                        else
                        {
                            star.Attributes.Add("value", starValue.ToString() + ":" + blogPostID + ":" + UserModuleID + ":" + lblStarVotesCount.ClientID + ":" + GetPortalID);
                            starValue = starValue + 0.5;
                            // Example: an average of 3.2 falls in (3.0, 3.5], the seventh shown
                            // star, so star14 (value 3.5) is checked; an average of 0 matches no
                            // interval.
                            if ((starVote > low) && (starVote <= high))
                            {
                                star.Checked = true;
                            }
                            low = high;
                            high = high + 0.5;
                        }
                    }
                }
                else
                {
                    double starValue = 0.5;
                    // On any scale other than "5", all 20 stars are shown with values 0.5 to 10,
                    // and star i covers ((i-1)*0.5, i*0.5]; an average of 7.3 checks star15.
                    for (int i = 1; i < 21; i++)
                    {
                        HtmlInputRadioButton star = (HtmlInputRadioButton)e.Row.FindControl("star" + (i));
                        if ((starVote > low) && (starVote <= high))
                        {
                            star.Checked = true;
                        }
                        star.Attributes.Add("value", starValue.ToString() + ":" + blogPostID + ":" + UserModuleID + ":" + lblStarVotesCount.ClientID + ":" + GetPortalID);
                        starValue = starValue + 0.5;
                        low = high;
                        high = high + 0.5;

                    }
                }
            }
        }

        /// <summary>
        /// Blog.Bind Grid with Rating Data
        /// </summary>
        /// <param name="e">Argument of event</param>
        /// <param name="blogPostID">post Id for which rating grid is bound</param>
        private void BindRatingDetailGrid(GridViewRowEventArgs e, int blogPostID)
        {

            // The false query feeds the thumb grid, and the true query (the same one averaged in
            // BindAverageVotes) feeds the star grid.
            GridView gdvThumbRatingDetail = (GridView)e.Row.FindControl("gdvThumbRatingDetail");
            gdvThumbRatingDetail.DataSource = dbBlog.sp_BlogPostGetAllRating(blogPostID, GetPortalID, false);
            gdvThumbRatingDetail.DataBind();
            for (int i = 0; i < gdvThumbRatingDetail.Rows.Count; i++)
            {

                Label lblRatedOn = (Label)gdvThumbRatingDetail.Rows[i].FindControl("lblRatedOn");
                // Each bound date label is parsed back from its text and reformatted with the
                // module's date format, like the post date in InitializeGeneralAttributes.
                lblRatedOn.Text = ReturnDateFormat(Convert.ToDateTime(lblRatedOn.Text), dateFormat);
            }
            GridView gdvStarRatingDetail = (GridView)e.Row.FindControl("gdvStarRatingDetail");
            gdvStarRatingDetail.DataSource = dbBlog.sp_BlogPostGetAllRating(blogPostID, GetPortalID, true);
            gdvStarRatingDetail.DataBind();
            for (int i = 0; i < gdvStarRatingDetail.Rows.Count; i++)
            {

                Label lblRatedOn = (Label)gdvStarRatingDetail.Rows[i].FindControl("lblRatedOn");
                lblRatedOn.Text = ReturnDateFormat(Convert.ToDateTime(lblRatedOn.Text), dateFormat);
            }
        }
        /// <summary>
        /// returns date in mentioned format
        /// </summary>
        /// <param name="dtAddedOn">Date time when post is added</param>
        /// <param name="dateFormat">Formate of date</param>
        /// <returns></returns>
        public string ReturnDateFormat(DateTime dtAddedOn, string dateFormat)
        {
            // Formats with the given pattern and the current culture; "d" gives the short date
            // only.
            return dtAddedOn.ToString(dateFormat);
        }
        /// <summary>
        /// Converts boleen to rating
        /// </summary>
        /// <param name="rate">Boolean value whether a post is liked or not</param>
        /// <returns></returns>
        public string ConvertBooltoRating(bool rate)
        {
            // Any false value maps to "Unliked", and only true maps to "Like".
            string result = "Unliked";
            if (rate)
            {
                result = "Like";
            }
            return result;
        }

        protected void lstImage_ItemDataBound(object sender, ListViewItemEventArgs e)
        {
            if (e.Item.ItemType == ListViewItemType.DataItem)
            {
                BlogClass bloginfo = new BlogClass();
                Image imgClose = (Image)e.Item.FindControl("imgClose");

                // Unlike InitializeImage, this checks the template first; without one, the close
                // image keeps its markup URL.
                if (Session["Template"] != null)
                {
                    imgClose.ImageUrl = bloginfo.GetImageUrl(Session["Template"].ToString(), "popupclose.png", true);
                }
            }
        }

        protected void lstVideo_ItemDataBound(object sender, ListViewItemEventArgs e)
        {

            if (e.Item.ItemType == ListViewItemType.DataItem)
            {
                BlogClass bClass = new BlogClass();


                // This handler runs while the grid is still binding, before
                // InitializePostGridControls reads the video sizes, so it reads them itself; this
                // query repeats once for each video item.
                if (bClass.GetTabStatus(GetPortalID, UserModuleID, "Post"))
                {
                    var mList = dbBlog.sp_BlogGetSettingKeyValueBySettingID(bClass.PortalID, bClass.BlogSettingID, UserModuleID);

                    foreach (var mData in mList)
                    {
                        switch (mData.SettingKey.Trim())
                        {
                            case "VideoWidth":
                                // int.Parse throws on a non-numeric size; the exception reaches
                                // the catch in gdvDetail_RowDataBound, which stops the rest of
                                // that row's binding.
                                videoWidth = int.Parse(mData.SettingValue);
                                break;
                            case "VideoHeight":
                                videoHeight = int.Parse(mData.SettingValue);
                                break;
                        }
                    }
                }
                HiddenField hdnVideoExtension = (HiddenField)e.Item.FindControl("hdnVideoExtension");
                // The extension is compared lower-cased and trimmed; only "flv" and "wmv" produce
                // a player, and any other type adds nothing.
                if (hdnVideoExtension.Value.ToLower().Trim() == "flv")
                {
                    HtmlGenericControl divVideoDiv = (HtmlGenericControl)e.Item.FindControl("flvVideo");
                    HtmlGenericControl div = new HtmlGenericControl("div");
                    div.Attributes.Add("class", "cssClassSingleVideo");
                    HiddenField hdfVideoPath = (HiddenField)e.Item.FindControl("hdfVideoPath");
                    // Builds the file URL under the application root from the stored path and the
                    // extension.
                    string videoURl = ReturnURL(hdfVideoPath.Value, hdnVideoExtension.Value);

                    string playerLocation = ResolveUrl("~/Modules/Blog/js/videoPlayer.swf");
                    // The SWF player and the file URL are combined into markup sized by videoWidth
                    // and videoHeight.
                    div.InnerHtml = InitializeFlashPlayer(videoURl, playerLocation);
                    divVideoDiv.Controls.Add(div);

                }

                else if (hdnVideoExtension.Value.ToLower().Trim() == "wmv")
                {
                    // Both player types are placed in the same "flvVideo" container, each wrapped
                    // in a div with the single-video class.
                    HtmlGenericControl divVideoDiv = (HtmlGenericControl)e.Item.FindControl("flvVideo");
                    HtmlGenericControl div = new HtmlGenericControl("div");
                    div.Attributes.Add("class", "cssClassSingleVideo");
                    HiddenField hdfVideoPath = (HiddenField)e.Item.FindControl("hdfVideoPath");
                    string videoURl = ReturnURL(hdfVideoPath.Value, hdnVideoExtension.Value);
                    div.InnerHtml = InitializeWindowMediaPlayer(videoURl);
                    divVideoDiv.Controls.Add(div);
                }
            }
        }

        private string InitializeFlashPlayer(string fileName, string PlayerLocation)
        {

            // The file URL goes into both the object's id and the flashvars; the inner object is
            // enclosed in conditional comments that only IE reads, and the link inside is the
            // fallback when no player can load.
            string video = "<script type='text/javascript'>swfobject.registerObject('flashVideoPlayer', '9.0.0');</script>"
                                 + "<object classid=\"clsid:D27CDB6E-AE6D-11cf-96B8-444553540000\" width=\""
                                + videoWidth + "\" height=\""
                                + videoHeight + "\" id=\"flashVideoPlayer" + fileName + "\">"
                                + "<param name=\"movie\" value=\"" + PlayerLocation + "\" />"
                                + "<param name=\"flashvars\" value=\"movieLocation=" + fileName + "&amp;playOnStartup=false\" />"
                                + "<!--[if !IE]>-->"
                                + "<object type=\"application/x-shockwave-flash\" data=\"" + PlayerLocation + "\" width=\""
                                + videoWidth + "\" height=\""
                                + videoHeight + "\">"
                                + "<param name=\"flashvars\" value=\"movieLocation=" + fileName + "&amp;playOnStartup=false\" />"
                                + "<!--<![endif]-->"
                                + "<a href=\"http://www.adobe.com/go/getflashplayer\">"
                                + "<img src=\"http://www.adobe.com/images/shared/download_buttons/get_flash_player.gif\" alt=\"Get Adobe Flash player\" />"
                                + "</a>"
                                + "<!--[if !IE]>-->"
                                + "</object>"
                                + "<!--<![endif]-->"
                                + "</object>";
            return video;
        }

        private string InitializeWindowMediaPlayer(string fileName)
        {
            // A bare EMBED tag with autostart off, sized by the same videoHeight and videoWidth
            // fields as the SWF player.
            string video = "<EMBED SRC=\""
                           + fileName + "\" AUTOSTART=\"false\" height=\""
                           + videoHeight + "\" width=\""
                           + videoWidth + "\">";
            return video;
        }

    }
}
