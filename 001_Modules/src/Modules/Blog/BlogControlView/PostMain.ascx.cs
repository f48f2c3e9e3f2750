/*
 * Renders a paged list of blog posts for one module instance and applies per-portal blog settings
 * to each row after binding. Page_Load clears or keeps the session filters (category, tag, archive
 * date, blogger), then InitializeControls runs the setting readers in a fixed order. The post list
 * is bound first, and the other readers then walk gdvPostList.Rows to hide controls or change text
 * on rows that already exist. A rebind recreates the rows and loses those changes, so every paging
 * and filter handler rebinds and then reruns InitializeControls. Per-row data such as tags,
 * categories, comment counts, likes and star ratings is filled in gdvPostList_RowDataBound, which
 * reads flags the setting readers leave in ViewState.
 */
using FentaTix.Web.Common.SEO;
using FentaTix.Web;
using System;
using System.Collections.Generic;
using System.Data.Linq;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace FentaTix.Modules.Blog.BlogControlView
{
    public partial class PostMain : BaseUserControl
    {
        #region PrivateVariables
        /// <summary>
        /// Nullable because the stored procedures return them through ref parameters.
        /// _settingCount, _settingValueCount and _settingID are shared and overwritten by both
        /// InitializePostList and InitializeGeneralAttributes, so their values only mean something
        /// right after the call that filled them.
        /// </summary>
        private int? _settingCount = 0;
        private int? _settingValueCount = 0;
        /// <summary>
        /// _likeCount and _disLikeCOunt are refilled for each data row in gdvPostList_RowDataBound
        /// and copied straight to that row's labels.
        /// </summary>
        private int? _likeCount = 0;
        private int? _disLikeCOunt = 0;
        private int? _settingID = 0;
        /// <summary>
        /// Starts as the .NET short-date pattern and is replaced by the last DateFormat setting
        /// applied to a row in InitializeGeneralControls.
        /// </summary>
        string dateFormat = "d";
        /// <summary>
        /// Parsed from SageUserModuleID on every load and passed to the setting and post
        /// procedures, so it must be set before InitializeControls or any handler runs.
        /// </summary>
        int UserModuleID = 0;
        /// <summary>
        /// Resolved address of the AddBlogRating web method, exposed as a public field and
        /// recomputed on every request, postbacks included.
        /// </summary>
        public string ServiceURL = string.Empty;
        #endregion

        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                ServiceURL = ResolveUrl("~/Modules/Blog/BlogWebService.asmx/AddBlogRating");
                // int.Parse throws on a non-numeric module ID; the catch below passes that to
                // ProcessException and InitializeControls is then skipped for this request.
                UserModuleID = int.Parse(SageUserModuleID);
                if (!IsPostBack)
                {
                    // RSS output is produced only on a first request and only when the query
                    // string carries an RSS key, whatever its value.
                    if (Request.QueryString["RSS"] != null)
                    {
                        GetBlogRSS();
                    }
                    // Each filter has a companion click marker set outside this control. On a
                    // first load without the marker the filter value is dropped, so the list shows
                    // all posts; when the marker is present only the marker is removed, so the
                    // filter applies to this load but is cleared on the next fresh load unless the
                    // marker is set again.
                    if (Session["CategoryClick"] == null)
                    {
                        Session.Remove("CategoryID");
                    }
                    else
                    {
                        Session.Remove("CategoryClick");
                    }
                    // The archive, tag and blogger pairs below follow the same marker rule as the
                    // category pair.
                    if (Session["ArchiveClicked"] == null)
                    {
                        Session.Remove("ArchiveDate");
                    }
                    else
                    {
                        Session.Remove("ArchiveClicked");
                    }
                    if (Session["TagClick"] == null)
                    {
                        Session.Remove("TagsID");
                    }
                    else
                    {
                        Session.Remove("TagClick");
                    }
                    if (Session["BloggerClick"] == null)
                    {
                        Session.Remove("Blogger");
                    }
                    else
                    {
                        Session.Remove("BloggerClick");
                    }
                    
                }
                // Runs on postbacks as well, so the pager's code-built page buttons exist again
                // before postback events are raised; the handlers then rebind and call
                // InitializeControls a second time.
                InitializeControls();
            }
            catch (Exception ex)
            {
                ProcessException(ex);
            }
        }
        #region Privatemethods
        /// <summary>
        /// Emits the feed only when the RSS tab is enabled for this portal and module. NumberOfFeed
        /// is the only setting key read; if it is missing the feed is requested with 0 items, and a
        /// non-numeric value throws into the local catch.
        /// </summary>
        private void GetBlogRSS()
        {
            BlogClass blogClass = new BlogClass();
            int numberOfFeed = 0;
            if (blogClass.GetTabStatus(GetPortalID,UserModuleID, "RSS"))
            {
                try
                {
                    BlogDataContext dataContext = new BlogDataContext(SystemSetting.FentaTixConnectionString);
                    var blogItems = dataContext.sp_BlogGetSettingKeyValueBySettingID(blogClass.PortalID, blogClass.BlogSettingID, UserModuleID);
                    foreach (var blogItem in blogItems)
                    {
                        // Keys are trimmed before matching; every setting reader in this class
                        // uses the same trim-and-switch pattern over the rows of
                        // sp_BlogGetSettingKeyValueBySettingID.
                        string settingKey = blogItem.SettingKey.Trim();
                        switch (settingKey)
                        {
                            case "NumberOfFeed":
                                numberOfFeed = int.Parse(blogItem.SettingValue);
                                break;
                        }
                    }
                    Rss rss = new Rss();
                    // The feed is built from the absolute URI of the current request.
                    rss.GetRSS(UserModuleID, this.Request.Url.AbsoluteUri, numberOfFeed);
                }
                catch (Exception ex)
                {
                    ProcessException(ex);
                }
            }
        }
        /// <summary>
        /// Sets the like and dislike thumb images on every bound row from the template named in
        /// Session["Template"]. It runs at the end of each BindPostGridList, so freshly created
        /// rows always get them.
        /// </summary>
        private void InitializeImage()
        {
            BlogClass blogClass = new BlogClass();
            foreach (GridViewRow gvr in gdvPostList.Rows)
            {
                ImageButton imgLike = gvr.FindControl("imbLike") as ImageButton;
                ImageButton imgDislike = gvr.FindControl("imbDislike") as ImageButton;
                imgLike.ImageUrl = blogClass.GetImageUrl(Session["Template"].ToString(), "thumb_rating1.gif",true);
                imgDislike.ImageUrl = blogClass.GetImageUrl(Session["Template"].ToString(), "thumb_rating.gif",true);               
            }
        }
        /// <summary>
        /// Initialize the control with proper setting val based on setting
        /// </summary>
        private void InitializeControls()
        {
            // GetRatingStatus comes first so ViewState["ShowRating"] is current before
            // InitializePostList binds the grid and gdvPostList_RowDataBound reads that flag for
            // each row.
            GetRatingStatus();
            // The post list is bound before the other readers because they act on
            // gdvPostList.Rows. InitializePostGridControls inside it may hide lblDate, which
            // InitializeGeneralControls then skips when reformatting dates.
            InitializePostList();
            InitializeGeneralAttributes();
            InitializeRating();
            // The category and tag readers hide spnCat and spnTag when their tab is off,
            // independently of DisplayCategoryOnListing and DisplayTagsOnListing, which can hide
            // the same spans.
            InitializeCategory();
            InitializeTag();
            InitializeComment();
            
        }
        /// <summary>
        /// Stores the rating tab status as the strings "True" or "False", which
        /// gdvPostList_RowDataBound compares as text.
        /// </summary>
        private void GetRatingStatus()
        {
            BlogClass classBlog = new BlogClass();
            if (classBlog.GetTabStatus(GetPortalID,UserModuleID, "RatingController"))
            {
                ViewState["ShowRating"] = "True";
            }
            else
            {
                ViewState["ShowRating"] = "False";
            }
        }
        /// <summary>
        /// Hides each row's divComment when the Comment tab is off; when it is on the rows are left
        /// as bound.
        /// </summary>
        private void InitializeComment()
        {
            bool commentShow=false;
            BlogClass classBlog = new BlogClass();
            commentShow = classBlog.GetTabStatus(GetPortalID, UserModuleID, "Comment");
            if(!commentShow)
            {
                if(gdvPostList.Rows.Count >0)
                {
                    foreach(GridViewRow row in gdvPostList.Rows)
                    {
                        row.FindControl("divComment").Visible = false; 
                    }
                }
            }
        }
        /// <summary>
        /// Called once per data row from gdvPostList_RowDataBound, so the tab status and settings
        /// are queried for every row. When the Comment tab is off it writes nothing, and the row
        /// code uses whatever DisplayComment and EnableNestedComment ViewState already holds from
        /// an earlier row or request.
        /// </summary>
        private void InitializeCommentForRowBound()
        {
            bool commentShow = false;
            BlogClass classBlog = new BlogClass();
            commentShow = classBlog.GetTabStatus(GetPortalID, UserModuleID, "Comment");
            if (commentShow)
            {
                 BlogDataContext BlogContext = new BlogDataContext(SystemSetting.FentaTixConnectionString);
                 var resultSet = BlogContext.sp_BlogGetSettingKeyValueBySettingID
                 (classBlog.PortalID, classBlog.BlogSettingID,UserModuleID);
                foreach (var resultItem in resultSet)
                
                {
                    string settingKey = resultItem.SettingKey.Trim();
                    switch (settingKey)
                     {
                                case "EnableNestedComment":
                          // Values are stored as raw setting strings; the row code compares them
                          // with "No" and "Yes" exactly, so any other spelling or casing falls to
                          // the other branch.
                          this.ViewState["EnableNestedComment"] =resultItem.SettingValue;
                            break;
                                case "DisplayComment":
                                this.ViewState["DisplayComment"]=resultItem.SettingValue;
                            break;
                     }
                }
            }
        }
        /// <summary>
        /// When tags are on, records the BlogSettingID this BlogClass instance holds after its
        /// GetTabStatus call; when off, hides every row's spnTag.
        /// </summary>
        private void InitializeTag()
        {
            bool tagShow = false;
            BlogClass classBlog = new BlogClass();
            tagShow = classBlog.GetTabStatus(GetPortalID, UserModuleID, "Tag");
            if (tagShow)
            {
                ViewState["TagSettingID"] = classBlog.BlogSettingID;
            }
            else
            {
                if (gdvPostList.Rows.Count > 0)
                {
                    foreach (GridViewRow row in gdvPostList.Rows)
                    {
                        row.FindControl("spnTag").Visible = false;
                    }
                }
            }
        }
        private void InitializeCategory()
        {
            bool categoryShow = false;
            BlogClass classBlog = new BlogClass();
            categoryShow = classBlog.GetTabStatus(GetPortalID, UserModuleID, "Category");
            if (categoryShow)
            {
                ViewState["CategorySettingID"] = classBlog.BlogSettingID;
            }
            else
            {
                if (gdvPostList.Rows.Count > 0)
                {
                    foreach (GridViewRow row in gdvPostList.Rows)
                    {
                        row.FindControl("spnCat").Visible = false;
                    }
                }
            }
        }
        /// <summary>
        /// When ratings are on, the per-key display settings are applied by
        /// InitializeRatingControls with the PortalID and BlogSettingID of the same BlogClass
        /// instance; when off, each row's divRating is hidden.
        /// </summary>
        private void InitializeRating()
        {
            bool ratingShow = false;
            BlogClass classBlog = new BlogClass();
            ratingShow = classBlog.GetTabStatus(GetPortalID, UserModuleID, "RatingController");
            if (ratingShow)
            {
                ViewState["RatingControllerID"] = classBlog.BlogSettingID;
                InitializeRatingControls(classBlog.PortalID, classBlog.BlogSettingID);
            }
            else
            {
                if (gdvPostList.Rows.Count > 0)
                {
                    if (gdvPostList.Rows.Count > 0)
                    {
                        foreach (GridViewRow row in gdvPostList.Rows)
                        {
                            row.FindControl("divRating").Visible = false;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Applies rating display settings row by row. Only the exact value "No" hides a part, and
        /// any other value leaves it as bound. The text keys RateUpText, RateDownText and VoteText
        /// are applied whatever their value, empty strings included.
        /// </summary>
        private void InitializeRatingControls(int portalId, int blogSettingId)
        {
            try
            {
                BlogDataContext BlogContext = new BlogDataContext(SystemSetting.FentaTixConnectionString);
                var resultSet = BlogContext.sp_BlogGetSettingKeyValueBySettingID
                                (portalId, blogSettingId,UserModuleID);
                foreach (var resultItem in resultSet)
                {
                    string settingKey = resultItem.SettingKey.Trim();
                    switch (settingKey)
                    {
                        case "DisplayRatingOnListing":
                            if (resultItem.SettingValue == "No")
                            {
                                if (gdvPostList.Rows.Count > 0)
                                {
                                    foreach (GridViewRow row in gdvPostList.Rows)
                                    {
                                        row.FindControl("divRating").Visible = false;
                                    }
                                }
                            }
                            break;
                        case "DisplayStarRatingWhileListing":
                            if (resultItem.SettingValue == "No")
                            {
                                if (gdvPostList.Rows.Count > 0)
                                {
                                    foreach (GridViewRow row in gdvPostList.Rows)
                                    {
                                        row.FindControl("divStar").Visible = false;
                                    }
                                }
                            }
                            break;
                        case "DisplayThumbRatingWhileListing":
                            if (resultItem.SettingValue == "No")
                            {
                                if (gdvPostList.Rows.Count > 0)
                                {
                                    foreach (GridViewRow row in gdvPostList.Rows)
                                    {
                                        row.FindControl("divThumb").Visible = false;
                                    }
                                }
                            }
                            break;
                        // Becomes the hover tooltip of every like button; RateDownText does the
                        // same for the dislike buttons.
                        case "RateUpText":
                            if (gdvPostList.Rows.Count > 0)
                            {
                                foreach (GridViewRow row in gdvPostList.Rows)
                                {
                                    ImageButton imbLike = (ImageButton)row.FindControl("imbLike");
                                    imbLike.ToolTip = resultItem.SettingValue;
                                }
                            }
                            break;
                        case "RateDownText":
                            if (gdvPostList.Rows.Count > 0)
                            {
                                foreach (GridViewRow row in gdvPostList.Rows)
                                {
                                    ImageButton imbDislike = (ImageButton)row.FindControl("imbDislike");
                                    imbDislike.ToolTip = resultItem.SettingValue;
                                }

                            }
                            break;
                        case "VoteText":
                            if (gdvPostList.Rows.Count > 0)
                            {
                                foreach (GridViewRow row in gdvPostList.Rows)
                                {
                                    Label lblVotes = (Label)row.FindControl("lblVotes");

                                    lblVotes.Text = resultItem.SettingValue;
                                }

                            }
                            break;
                        // Hides both detail links; the detail grids themselves are still bound in
                        // gdvPostList_RowDataBound.
                        case "RatingViewDetail":
                            if (resultItem.SettingValue == "No")
                            {
                                if (gdvPostList.Rows.Count > 0)
                                {
                                    foreach (GridViewRow row in gdvPostList.Rows)
                                    {
                                        row.FindControl("lnkRateViewDetail").Visible = false;
                                        row.FindControl("lnkThumb").Visible = false;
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
        /// Resolves which portal's General setting block applies and hands it to
        /// InitializeGeneralControls. If the portal has no General setting of its own, setPortalID
        /// stays 0 and the lookup uses portal 0. For each active row, if this portal and module
        /// have their own values they are read under this portal and the listed ID; otherwise they
        /// are read under portal 0 with the ID returned in _settingID.
        /// </summary>
        private void InitializeGeneralAttributes()
        {
            int setPortalID = 0;
            int valuePortalID = 0;
            int blogSettingId = 0;
            BlogDataContext generalContext = new BlogDataContext(SystemSetting.FentaTixConnectionString);
            generalContext.sp_GetBlogSettingCountbyPortalID(GetPortalID, ref _settingCount, "General");
            if (_settingCount > 0)
            {
                setPortalID = GetPortalID;
            }
            blogSettingId = 0;
            // Each active row runs InitializeGeneralControls again, so with several active rows
            // the last one decides the title, the date format and ViewState["GeneralID"].
            var generalItems = generalContext.sp_BlogSettingGetByKey(setPortalID, "General");
            foreach (var resultItem in generalItems)
            {
                blogSettingId = resultItem.BlogSettingID;
                // Rows whose IsActive is null or false are skipped and do not set
                // ViewState["GeneralID"].
                if (resultItem.IsActive.HasValue && resultItem.IsActive.Value)
                {
                    // _settingValueCount tells whether this portal and module have their own
                    // values for the block; _settingID is the ID used when they do not.
                    generalContext.sp_GetBlogSettingValueCountbyPortalID(GetPortalID, UserModuleID, blogSettingId, ref _settingValueCount, ref _settingID);
                    if (_settingValueCount > 0)
                    {
                        valuePortalID = GetPortalID;
                    }
                    else
                    {
                        // Throws InvalidOperationException if the procedure returned no ID.
                        blogSettingId = _settingID.Value;
                    }
                    ViewState["GeneralID"] = blogSettingId;
                    InitializeGeneralControls(valuePortalID, blogSettingId);
                }
            }
        }
        /// <summary>
        /// BlogTitle fills the header label. DateFormat rewrites each visible, non-empty lblDate by
        /// parsing its bound text with DateTime.Parse and formatting it again with the setting.
        /// Text that does not parse, or an invalid pattern, throws into the catch below and leaves
        /// the remaining rows unformatted.
        /// </summary>
        private void InitializeGeneralControls(int portalId, int blogSettingId)
        {
            try
            {
                BlogDataContext BlogContext = new BlogDataContext(SystemSetting.FentaTixConnectionString);
                var resultSet = BlogContext.sp_BlogGetSettingKeyValueBySettingID
                                (portalId, blogSettingId,UserModuleID);
                foreach (var resultItem in resultSet)
                {
                    string settingKey = resultItem.SettingKey.Trim();
                    switch (settingKey)
                    {
                        case "BlogTitle":
                            lblBlogTitle.Text = resultItem.SettingValue;
                            break;
                        case "DateFormat":
                            if (gdvPostList.Rows.Count > 0)
                            {
                                foreach (GridViewRow gvr in gdvPostList.Rows)
                                {
                                    // Rows whose date was hidden by DisplayDateOnListing are
                                    // skipped, which holds only because InitializePostList runs
                                    // before this reader.
                                    if (gvr.FindControl("lblDate").Visible)
                                    {
                                        Label lblDate = (Label)gvr.FindControl("lblDate");
                                        if (lblDate.Text.ToString() != "")
                                        {
                                            lblDate.Text = ReturnDateFormat(DateTime.Parse(lblDate.Text.ToString().Trim()), resultItem.SettingValue);
                                            dateFormat = resultItem.SettingValue;
                                        }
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
        /// Resolves the Post setting block the same way InitializeGeneralAttributes resolves
        /// General, then stores the chosen ID and portal, binds the grid, sets up paging and
        /// applies the listing settings. An inactive row hides the whole pnlPostView.
        /// </summary>
        private void InitializePostList()
        {
            int setPortalID = 0;
            int valuePortalID = 0;
            int blogSettingId = 0;
            BlogDataContext postContext = new BlogDataContext(SystemSetting.FentaTixConnectionString);
            postContext.sp_GetBlogSettingCountbyPortalID(GetPortalID, ref _settingCount, "Post");
            if (_settingCount > 0)
            {
                setPortalID = GetPortalID;
            }

            blogSettingId = 0;
            var postItems = postContext.sp_BlogSettingGetByKey(setPortalID, "Post");
            foreach (var resultItem in postItems)
            {
                blogSettingId = resultItem.BlogSettingID;
                // Unlike the General reader, an inactive Post row hides the post panel instead of
                // being skipped quietly.
                if (resultItem.IsActive.HasValue && resultItem.IsActive.Value)
                {
                    postContext.sp_GetBlogSettingValueCountbyPortalID(
                        GetPortalID, UserModuleID, blogSettingId, ref _settingValueCount, ref _settingID);
                    if (_settingValueCount > 0)
                    {
                        valuePortalID = GetPortalID;
                    }
                    else
                    {
                        blogSettingId = _settingID.Value;
                    }
                    ViewState["PostSettingID"] = blogSettingId;
                    // A stored PortalID of 0 means the values were read under portal 0 rather than
                    // this portal.
                    ViewState["PortalID"] = valuePortalID;
                    // Bound before GetPageCountandSetPager so Rows.Count there shows whether any
                    // post exists; the pager rebinds once more after setting PageSize.
                    BindPostGridList();
                    GetPageCountandSetPager(valuePortalID, blogSettingId);
                    // Listing settings come last because hiding or rewriting row controls only
                    // lasts on the final bound rows.
                    InitializePostGridControls(valuePortalID, blogSettingId);
                }
                else
                {
                    pnlPostView.Visible = false;
                }
            }
        }
        /// <summary>
        /// Only the NumberOfPostPerPage key matters. With rows present, PageSize is set from it
        /// (non-numeric text throws into the catch below) and the grid is rebound so PageIndex and
        /// PageCount reflect the new size; then the page labels, the number strip and the Next and
        /// Previous links are updated. With no rows the whole pager is hidden, and without the key
        /// the pager keeps its markup state.
        /// </summary>
        private void GetPageCountandSetPager(int portalId, int blogSettingId)
        {
             try
            {
                BlogDataContext BlogContext = new BlogDataContext(SystemSetting.FentaTixConnectionString);
                var resultSet = BlogContext.sp_BlogGetSettingKeyValueBySettingID
                                (portalId,blogSettingId, UserModuleID);
                foreach (var resultItem in resultSet)
                {
                    string settingKey = resultItem.SettingKey.Trim();
                    switch (settingKey)
                    {
                        case "NumberOfPostPerPage":                          
                            if (gdvPostList.Rows.Count != 0)
                            {
                                gdvPostList.PageSize = Convert.ToInt32(resultItem.SettingValue);
                                BindPostGridList();
                                // lnkCurrentPg and lnkLastPg show 1-based numbers; their click
                                // handlers subtract 1 to get back to a PageIndex.
                                lnkCurrentPg.Text = (this.gdvPostList.PageIndex + 1).ToString();
                                lnkLastPg.Text = this.gdvPostList.PageCount.ToString();
                                
                                // The page box is seeded only on first load, so a number the user
                                // typed survives the postback that txtPageNum_TextChanged reads it
                                // on.
                                if (!IsPostBack)
                                {
                                    txtPageNum.Text = (gdvPostList.PageIndex + 1).ToString();                                   
                                }
                                this.GeneratePageNumber(10);
                                // On a single-page list both Next and Previous end up hidden,
                                // since index 0 equals PageCount - 1.
                                if (gdvPostList.PageIndex == gdvPostList.PageCount - 1)
                                {
                                    lnkNextPage.Visible = false;
                                }
                                else
                                {
                                    lnkNextPage.Visible = true;
                                }
                                if (gdvPostList.PageIndex == 0)
                                {
                                    lnkPrevious.Visible = false;
                                }
                                else
                                {
                                    lnkPrevious.Visible = true;
                                }
                            }
                            else
                            {
                                divPager.Visible = false;
                               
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
        /// Builds a strip of page buttons in blocks of pageCountPerline around the 1-based current
        /// page. With 10 per line: page 1 gives quotient 0, so pages 1 to 10; page 10 gives
        /// quotient 1 and remainder 0, so end 10 and start 1; page 11 gives quotient 1 and
        /// remainder 1, so end 20 and start 11. The end is then capped at PageCount, so with 13
        /// pages the second block shows 11 to 13.
        /// </summary>
        private void GeneratePageNumber(int pageCountPerline)
        {
            int startpage = 0;
            int endpage = 0;
            int startPageNum = (this.gdvPostList.PageIndex + 1) / pageCountPerline;
            int modStartPage = (this.gdvPostList.PageIndex + 1) % pageCountPerline;
            if (startPageNum == 0)
            {
                startpage = 1;
                endpage = pageCountPerline;
            }
            else if (startPageNum > 0)
            {
                if (modStartPage == 0)
                {
                    endpage = startPageNum * pageCountPerline;
                    startpage = endpage - pageCountPerline + 1;
                }
                else if (modStartPage != 0)
                {
                    endpage = (startPageNum + 1) * pageCountPerline;
                    startpage = endpage - pageCountPerline + 1;
                }
            }
            if (gdvPostList.PageCount < endpage)
            {
                endpage = gdvPostList.PageCount;
            }
            // Clearing first keeps button IDs unique, since this can run more than once in a
            // request (from Page_Load and again from a handler).
            this.divPageNum.Controls.Clear();
            for (int i = startpage; i <= endpage; i++)
            {
                HtmlGenericControl liTag = new HtmlGenericControl("li");
                LinkButton lb = new LinkButton();
                if (this.gdvPostList.PageIndex + 1 == i)
                {
                    lb.CssClass = "active";
                }
                // The button ID is the page number itself; lnkPageNum_Click parses it back to pick
                // the page.
                lb.ID = i.ToString();
                lb.Text = i.ToString();
                // Because these buttons are created in code, they must be recreated on every
                // postback for this Click handler to be raised, which Page_Load does through
                // InitializeControls.
                lb.Click += new EventHandler(lnkPageNum_Click);
                divPageNum.Controls.Add(liTag);
                liTag.Controls.Add(lb);
            }
        }
        /// <summary>
        /// Parses the clicked button's ID, its 1-based page number, into a 0-based PageIndex (ID
        /// "3" gives PageIndex 2), then rebinds and reapplies all settings.
        /// </summary>
        protected void lnkPageNum_Click(object sender, EventArgs e)
        {
            LinkButton lnkpagenumber = sender as LinkButton;
            if (lnkpagenumber != null)
            {
                this.gdvPostList.PageIndex = Convert.ToInt32(lnkpagenumber.ID) - 1;
                this.BindPostGridList();
                InitializeControls();
                txtPageNum.Text = (gdvPostList.PageIndex + 1).ToString();
            }
        }
        /// <summary>
        /// Applies the Post listing settings to the rows already bound. Visibility keys act only on
        /// the exact value "No"; the text, link and length keys apply whatever their value.
        /// </summary>
        private void InitializePostGridControls(int portalId, int blogSettingId)
        {
            try
            {

                BlogDataContext BlogContext = new BlogDataContext(SystemSetting.FentaTixConnectionString);
                var resultSet = BlogContext.sp_BlogGetSettingKeyValueBySettingID
                                (portalId, blogSettingId,UserModuleID);
                foreach (var resultItem in resultSet)
                {
                    string settingKey = resultItem.SettingKey.Trim();
                    switch (settingKey)
                    {
                        case "DisplayAuthorOnListing":                            
                            if (resultItem.SettingValue == "No")
                            {
                                if (gdvPostList.Rows.Count > 0)
                                {
                                    foreach (GridViewRow row in gdvPostList.Rows)
                                    {
                                        row.FindControl("lblAuthor").Visible = false;
                                        row.FindControl("lblBy").Visible = false;
                                    }
                                }
                            }
                            break;
                        case "DisplayCategoryOnListing":
                            
                            if (resultItem.SettingValue == "No")
                            {
                                if (gdvPostList.Rows.Count > 0)
                                {
                                    foreach (GridViewRow row in gdvPostList.Rows)
                                    {
                                        row.FindControl("spnCat").Visible = false;
                                    }
                                }
                            }
                            break;
                        case "DisplayTagsOnListing":                           
                            if (resultItem.SettingValue == "No")
                            {
                                if (gdvPostList.Rows.Count > 0)
                                {
                                    foreach (GridViewRow row in gdvPostList.Rows)
                                    {
                                        row.FindControl("spnTag").Visible = false;
                                    }
                                }
                            }
                            break;
                        case "DisplayDateOnListing":                           
                            if (resultItem.SettingValue == "No")
                            {
                                if (gdvPostList.Rows.Count > 0)
                                {
                                    foreach (GridViewRow row in gdvPostList.Rows)
                                    {
                                        row.FindControl("lblDate").Visible = false;
                                    }
                                }
                            }
                            break;
                        // Turning off the short description swaps in the long description label
                        // rather than hiding both.
                        case "DisplayShortDescription":                          
                            if (resultItem.SettingValue == "No")
                            {
                                if (gdvPostList.Rows.Count > 0)
                                {
                                    foreach (GridViewRow row in gdvPostList.Rows)
                                    {
                                        row.FindControl("lblLongDesc").Visible = true;
                                        row.FindControl("lblShortDesc").Visible = false;
                                    }
                                }
                            }
                            break;
                        case "ReadMoreText":
                            if (gdvPostList.Rows.Count > 0)
                            {
                                foreach(GridViewRow row in gdvPostList.Rows)
                                {
                                    HyperLink hpkReadMore = (HyperLink)row.FindControl("hpkReadMore");
                                    hpkReadMore.Text = resultItem.SettingValue;
                                }
                            }
                            break;
                        // Each description is passed through RemoveUnwantedHTMLTAG, cut to the
                        // configured length with "..." appended when longer, then URL-decoded.
                        // With a limit of 5, "Hello world" becomes "Hello...". The length check
                        // runs before decoding, so an encoded sequence counts as several
                        // characters.
                        case "NumberOfCharacters":
                            if (gdvPostList.Rows.Count > 0)
                            {
                                foreach (GridViewRow row in gdvPostList.Rows)
                                {
                                    SEOHelper SEO = new SEOHelper();
                                    Label lblShortDesc = (Label)row.FindControl("lblShortDesc");
                                    lblShortDesc.Text = SEO.RemoveUnwantedHTMLTAG(lblShortDesc.Text.Trim());
                                    Label lblLongDesc = (Label)row.FindControl("lblLongDesc");
                                    lblLongDesc.Text = SEO.RemoveUnwantedHTMLTAG(lblLongDesc.Text.Trim());
                                    if (lblShortDesc.Text.Length > Convert.ToInt32(resultItem.SettingValue))
                                    {
                                        lblShortDesc.Text = lblShortDesc.Text.Substring(0, Convert.ToInt32(resultItem.SettingValue)) + "...";
                                    }
                                    if (lblLongDesc.Text.Length > Convert.ToInt32(resultItem.SettingValue))
                                    {
                                        lblLongDesc.Text = lblLongDesc.Text.Substring(0, Convert.ToInt32(resultItem.SettingValue)) + "...";
                                    }
                                    lblShortDesc.Text = Server.UrlDecode(lblShortDesc.Text);
                                    lblLongDesc.Text = Server.UrlDecode(lblLongDesc.Text);
                                }

                            }
                            break;
                        // Only the key's presence is used, not its value. Both the read-more and
                        // comments links point to SetArticleUrl for the post ID in hdfBlogPostID
                        // and the raw request URL, and the comments link adds the blogcomment
                        // fragment to jump to that anchor.
                        case "ReadMorePageName":
                            if (gdvPostList.Rows.Count > 0)
                            {
                                foreach (GridViewRow row in gdvPostList.Rows)
                                {
                                    BlogClass classBlog = new BlogClass();
                                    HiddenField hdfPostID = (HiddenField)row.FindControl("hdfBlogPostID");
                                    HyperLink hpkReadMore = (HyperLink)row.FindControl("hpkReadMore");
                                    hpkReadMore.NavigateUrl = classBlog.SetArticleUrl(int.Parse(hdfPostID.Value.ToString()),Request.RawUrl);
                                    HyperLink hypComments = (HyperLink)row.FindControl("hypComments");
                                    hypComments.NavigateUrl = classBlog.SetArticleUrl(int.Parse(hdfPostID.Value.ToString()),Request.RawUrl);
                                    hypComments.NavigateUrl += "#blogcomment";
                                }
                            }
                            break;
                        // Hides the post image on every row; rows without an image already had
                        // imgMain hidden by BindImage.
                        case "AllowImageUpload":
                            if (resultItem.SettingValue == "No")
                            {
                                if (gdvPostList.Rows.Count > 0)
                                {
                                    foreach (GridViewRow row in gdvPostList.Rows)
                                    {
                                        row.FindControl("imgMain").Visible = false;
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
        /// Chooses one data source by fixed precedence: category, then tag, then archive date, then
        /// blogger, then all posts, so only one filter applies even when several session keys are
        /// set. Each branch binds at once, which raises gdvPostList_RowDataBound for every row, and
        /// InitializeImage then runs over the new rows.
        /// </summary>
        private void BindPostGridList()
        {
            BlogDataContext postContext = new BlogDataContext(SystemSetting.FentaTixConnectionString);
            // Category and tag IDs are stored in session as strings and parsed with int.Parse, so
            // a non-numeric value throws to the caller.
            if (Session["CategoryID"] != null)
            {
                gdvPostList.DataSource = postContext.sp_BlogPostGetByCategory(
                    int.Parse(Session["CategoryID"].ToString()), GetPortalID, UserModuleID).ToList();
                gdvPostList.DataBind();
            }
            else if (Session["TagsID"] != null)
            {
                gdvPostList.DataSource = postContext.sp_BlogPostGetByTags(int.Parse(Session["TagsID"].ToString()), UserModuleID, GetPortalID).ToList();
                gdvPostList.DataBind();
            }
            else if (Session["ArchiveDate"] != null)
            {
                int year = 0;
                int month = 0;
                // ArchiveDate is read as a year or as year/month. One part calls the date
                // procedure with the year flag set and month 0; two parts set the month flag
                // instead. Any other number of parts binds nothing and leaves the grid as it was,
                // and a non-numeric part makes int.Parse throw.
                char[] separator = { '/' };
                string[] date;
                date = Session["ArchiveDate"].ToString().Split(separator);
                if (date.Length == 1)
                {
                    year = int.Parse(date[0].ToString());
                    gdvPostList.DataSource = postContext.sp_BlogPostGetByDate(UserModuleID, GetPortalID, true, false, 0, year).ToList();
                    gdvPostList.DataBind();
                }
                if (date.Length == 2)
                {
                    year = int.Parse(date[0].ToString());
                    month = int.Parse(date[1].ToString());
                    gdvPostList.DataSource = postContext.sp_BlogPostGetByDate(UserModuleID, GetPortalID, false, true, month, year).ToList();
                    gdvPostList.DataBind();

                }
            }
            else if (Session["CategoryID"] == null && Session["TagsID"] == null && Session["ArchiveDate"] == null)
            {
                if (Session["Blogger"] != null)
                {
                    // The blogger value is passed as text, not parsed as a number.
                    gdvPostList.DataSource = postContext.sp_BlogPostGetByBloggers(Session["Blogger"].ToString(), GetPortalID, UserModuleID).ToList();
                    gdvPostList.DataBind();
                }
                else
                {
                    gdvPostList.DataSource = postContext.sp_BlogPostGetAll(GetPortalID, UserModuleID, true).ToList();
                    gdvPostList.DataBind();
                }
            }
            InitializeImage();
        }
        #endregion        
        #region ProtectedMethod
        /// <summary>
        /// Formats with a standard or custom .NET date pattern under the current culture; an
        /// invalid pattern throws FormatException.
        /// </summary>
        public string ReturnDateFormat(DateTime dtAddedOn, string dateFormat)
        {
            return dtAddedOn.ToString(dateFormat);
        }
        /// <summary>
        /// Rebinding rebuilds the rows and drops earlier visibility and text changes, so all
        /// settings are reapplied after the page index changes.
        /// </summary>
        protected void gdvPostList_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            gdvPostList.PageIndex = e.NewPageIndex;
            BindPostGridList();
            InitializeControls();
        }
        /// <summary>
        /// Tag and category links built in gdvPostList_RowDataBound carry their ID as
        /// CommandArgument. Choosing one clears the other filter, so the precedence in
        /// BindPostGridList does not keep an old category over a new tag. Archive and blogger
        /// filters stay in session and still apply when neither category nor tag is set.
        /// </summary>
        protected void gdvPostList_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            if (e.CommandName == "Tags")
            {
                Session["TagsID"] = e.CommandArgument;
                Session.Remove("CategoryID");
            }
            else if (e.CommandName == "Category")
            {
                Session["CategoryID"] = e.CommandArgument;
                Session.Remove("TagsID");
            }
            BindPostGridList();
            InitializeControls();
        }
        /// <summary>
        /// Runs for each data row during binding. The post ID comes from DataKeys at the row's
        /// index, so the grid must declare a data key. It fills the image, title link, tag and
        /// category links, comment count, like counts and client click scripts, and fills stars and
        /// rating grids only when ViewState["ShowRating"] is "True". A failure goes to
        /// ProcessException and leaves the rest of that row unfilled.
        /// </summary>
        protected void gdvPostList_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            try
            {
                if (e.Row.RowType == DataControlRowType.DataRow)
                {
                    BlogDataContext BlogContext = new BlogDataContext(SystemSetting.FentaTixConnectionString);
                    BlogClass blogClass = new BlogClass();
                    int blogPostId = int.Parse(gdvPostList.DataKeys[e.Row.RowIndex].Value.ToString());
                    Image imgMain = (Image)e.Row.FindControl("imgMain");
                    BindImage(blogPostId, imgMain);
                    HyperLink hlkPostTitle = (HyperLink)e.Row.FindControl("hlkPostTitle");
                    hlkPostTitle.NavigateUrl = blogClass.SetArticleUrl(blogPostId,Request.RawUrl);
                    Panel pnlTags = (Panel)e.Row.FindControl("pnlTags");
                    Panel pnlCategory = (Panel)e.Row.FindControl("pnlCategory");
                    var Tagsitems = BlogContext.sp_BlogTagsGetByBlogPostID(blogPostId);
                    foreach (var Tagsitem in Tagsitems)
                    {
                        // These LinkButtons raise gdvPostList_RowCommand with the Tags command;
                        // each title gets a trailing comma and a newline.
                        LinkButton lnkTags = new LinkButton();
                        lnkTags.CommandArgument = Tagsitem.BlogTagID.ToString();
                        lnkTags.CommandName = "Tags";
                        lnkTags.Text = Tagsitem.BlogTagTitle + ","+Environment.NewLine;
                        pnlTags.Controls.Add(lnkTags);
                    }
                    // Category links work the same way, using the Category command and the
                    // category type ID.
                    var CategoryItems = BlogContext.sp_BlogCategoryGetByBlogPostID(blogPostId);
                    foreach (var CategoryItem in CategoryItems)
                    {
                        LinkButton lnkCategory = new LinkButton();
                        lnkCategory.CommandArgument = CategoryItem.PostCategoryTypeID.ToString();
                        lnkCategory.CommandName = "Category";
                        lnkCategory.Text = CategoryItem.PostCategoryTypeTitle + ","+Environment.NewLine;
                        pnlCategory.Controls.Add(lnkCategory);
                    }
                    // The setting lookup repeats for every row; the ViewState values it leaves
                    // drive the comment branch below.
                    InitializeCommentForRowBound();
                    Label lblCommentCount = (Label)e.Row.FindControl("lblCommentCount");
                    int commentCount;
                    // When DisplayComment has never been stored, the comment links stay visible
                    // and the count is not filled; the same holds when EnableNestedComment is
                    // missing.
                    if (this.ViewState["DisplayComment"] != null)
                    {
                        if (this.ViewState["DisplayComment"].ToString() == "No")
                        {
                            e.Row.FindControl("hypComments").Visible = false;
                            e.Row.FindControl("lblCommentCount").Visible = false;
                        }
                        else
                        {
                            if (this.ViewState["EnableNestedComment"] != null)
                            {
                                if (this.ViewState["EnableNestedComment"].ToString() == "Yes")
                                {
                                    // Nested mode counts every comment; otherwise only top-level
                                    // comments from the parent query are counted.
                                    commentCount = BlogContext.sp_BlogPostGetCommentsByBlogPostID(blogPostId).Count();
                                    lblCommentCount.Text = " (" + commentCount.ToString() + ")";
                                }
                                else
                                {
                                    commentCount = BlogContext.sp_BlogPostCommentsGetPArentByBlogPostID(blogPostId, "ASC").Count();
                                    lblCommentCount.Text = " (" + commentCount.ToString() + ")";
                                }
                            }
                        }
                    }
                    Label lblLikeCount = (Label)e.Row.FindControl("lblLikeCount");
                    Label lblDisLikeCount = (Label)e.Row.FindControl("lblDisLikeCount");
                    // The procedure writes both totals to the shared ref fields, which are copied
                    // to this row's labels before the next row reuses them.
                    BlogContext.sp_BlogPostLikeGetByBlogPostID(blogPostId, GetPortalID, true, ref _likeCount, ref _disLikeCOunt);
                    lblLikeCount.Text = _likeCount.ToString();
                    lblDisLikeCount.Text = _disLikeCOunt.ToString();
                    ImageButton imbLike = (ImageButton)e.Row.FindControl("imbLike");
                    HiddenField hdfPostID = (HiddenField)e.Row.FindControl("hdfPostID");
                    int likeValue = 1;
                    int dislikeValue = 0;
                    // ThumbRatingPost receives the post ID, portal, module, the client IDs of the
                    // two count labels to refresh, 1 for like or 0 for dislike, and the
                    // ThumbRating service URL. The trailing return false stops the image button
                    // from posting back.
                    imbLike.Attributes.Add("onclick", string.Format("ThumbRatingPost('{0}','{1}','{2}','{3}','{4}','{5}','{6}'); return false;", hdfPostID.Value, GetPortalID, UserModuleID, lblLikeCount.ClientID, lblDisLikeCount.ClientID, likeValue, ResolveUrl("~/Modules/Blog/BlogWebService.asmx/ThumbRating")));
                    ImageButton imbDislike = (ImageButton)e.Row.FindControl("imbDislike");
                    imbDislike.Attributes.Add("onclick", string.Format("ThumbRatingPost('{0}','{1}','{2}','{3}','{4}','{5}','{6}'); return false;",hdfPostID.Value, GetPortalID, UserModuleID, lblLikeCount.ClientID, lblDisLikeCount.ClientID, dislikeValue,ResolveUrl("~/Modules/Blog/BlogWebService.asmx/ThumbRating")));
                    LinkButton lnkViewMore = (LinkButton)e.Row.FindControl("lnkRateViewDetail");
                    LinkButton lnkThumb= (LinkButton)e.Row.FindControl("lnkThumb");
                    GridView thumbDetail = (GridView)e.Row.FindControl("gdvThumbRatingDetail");
                    GridView starDetail = (GridView)e.Row.FindControl("gdvStarRatingDetail");
                    // Each link shows its own detail grid and hides the other; the arguments are
                    // the grid to show, the grid to hide, the kind, and the two link IDs, and the
                    // script's return value decides whether a postback follows.
                    lnkViewMore.Attributes.Add("onclick", string.Format("return ShowHideRatingDetail('{0}','{1}','{2}','{3}','{4}');", 
                        starDetail.ClientID, thumbDetail.ClientID,"star",lnkViewMore.ClientID,lnkThumb.ClientID));
                    lnkThumb.Attributes.Add("onclick", string.Format("return ShowHideRatingDetail('{0}','{1}','{2}','{3}','{4}');",
                        thumbDetail.ClientID, starDetail.ClientID, "thumb",lnkThumb.ClientID,lnkViewMore.ClientID));
                    // Comparing the stored string means ratings stay off when the flag is missing
                    // from view state.
                    if (this.ViewState["ShowRating"] != null)
                    {
                        if (this.ViewState["ShowRating"].ToString() == "True")
                        {
                            BindAverageVotes(e, blogPostId);
                            BindRatingDetailGrid(e, blogPostId);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ProcessException(ex);
            }
        }
        /// <summary>
        /// Counts the image rows first and then calls the procedure again to read them, since a
        /// stored-procedure result can be enumerated only once. If several rows come back, the last
        /// one's small image path wins; with none, the image control is hidden.
        /// </summary>
        private void BindImage(int blogPostID, Image imgMain)
        {
            int imgCount = 0;
            BlogDataContext BlogContext = new BlogDataContext(SystemSetting.FentaTixConnectionString);
            imgCount = BlogContext.sp_BlogPostGetSingleImage(blogPostID).Count();
            if (imgCount != 0)
            {
                string url = string.Empty;
                var largeImg = BlogContext.sp_BlogPostGetSingleImage(blogPostID);
                foreach (var blogItem in largeImg)
                {
                    url = ReturnImageURL(blogItem.SmallImagePath, blogItem.ImageExtension);
                }
                imgMain.ImageUrl = url;
            }
            else
            {
                imgMain.Visible = false;
            }
        }
        /// <summary>
        /// Turns a stored file path into an app-relative URL: backslashes become slashes and the
        /// trimmed extension is appended, so "Upload\Post\a1" with "jpg " becomes the application
        /// root followed by "Upload/Post/a1.jpg".
        /// </summary>
        private string ReturnImageURL(string location, string extension)
        {
            location = location.Replace("\\", "/");
            return Page.ResolveUrl("~/") + location + "." + extension.Trim();
        }
        /// <summary>
        /// Parses a comma-separated list of key:value pairs into star labels; "1:Bad,2:Good"
        /// returns "Bad" at index 0 and "Good" at index 1. Each entry takes its odd-position parts
        /// after splitting on colons, the last one winning, and an entry without a colon leaves its
        /// slot null. The array has 20 slots, one per star control.
        /// </summary>
        private string[] ReturnRatingValue(string ratingvalue)
        {
            string[] star=new string[20];
            int i = 0;
            foreach (var item in ratingvalue.Split(','))
            {               
                string[] result = item.Split(':');
                for (int dataItem = 0; dataItem < result.Length; dataItem++)
                {
                    if ((dataItem % 2) != 0)
                    {
                        star[i]=result[dataItem];
                    }
                }
                i++;
            }
            return star;
        }
        /// <summary>
        /// Reads the rating config from GetRatingDetail: index 0 is the mode ("Full" or another),
        /// index 1 the scale ("5" or "10") and index 2 the label list. It titles the star radio
        /// buttons, averages the post's star ratings into lblStarVotesCount, then checks either the
        /// whole star nearest the average (Full) or the half star whose range holds it, hiding
        /// stars the scale does not use. Each visible star's value packs score, post ID, module,
        /// label client ID and portal, separated by colons.
        /// </summary>
        private void BindAverageVotes(GridViewRowEventArgs e, int blogPostID)
        {
            BlogClass blogClass = new BlogClass();
            string[] ratingConfig = blogClass.GetRatingDetail(UserModuleID,GetPortalID);
            string[] starLabels = ReturnRatingValue(ratingConfig[2]);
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

            // starLabels has 20 entries, so this reaches star1 to star20; empty labels become a
            // space so every star gets a title attribute.
            for (int i = 0; i < starLabels.Length; i++)
            {
                HtmlInputRadioButton star = (HtmlInputRadioButton)e.Row.FindControl("star" + (i+1));
                if(string.IsNullOrEmpty(starLabels[i]))
                {
                    starLabels[i] = " ";
                }
                star.Attributes.Add("Title", starLabels[i]);
            }
        
            double totalStarValue = 0;
            double starAvg = 0;
            BlogDataContext BlogContext = new BlogDataContext(SystemSetting.FentaTixConnectionString);
            var rateitems = BlogContext.sp_BlogPostGetAllRating(blogPostID, GetPortalID,true);
            foreach (var item in rateitems)
            {
                // On the 5-point scale ratings above 5 are halved, so a stored 8 counts as 4; with
                // ratings 4 and 8 the sum is 8 and the average 4.
                if (ratingConfig[1] == "5")
                {
                    if (item.Rating.Value > 5)
                    {
                        totalStarValue += item.Rating.Value / 2.0;
                    }
                    else
                    {
                        totalStarValue += item.Rating.Value;
                    }
                }
                else
                {
                    totalStarValue += item.Rating.Value;
                }

            }
            // Counted with a second call because the first result was already enumerated. With no
            // ratings starAvg stays 0, which matches no case below, so no star is checked in Full
            // mode.
            int totalStarCount = 1;
             totalStarCount= BlogContext.sp_BlogPostGetAllRating(blogPostID, GetPortalID,true).Count();
             if (totalStarCount != 0)
            {
                 starAvg = totalStarValue / totalStarCount;
            }
            Label lblStarVotesCount = (Label)e.Row.FindControl("lblStarVotesCount");
            // The label shows the average rounded to one decimal place, while the whole-number
            // value picks the Full-mode star. decimal.Round uses banker's rounding here, so an
            // average of 2.5 picks 2 and 3.5 picks 4.
            string avgTotalVote =  decimal.Round(Convert.ToDecimal(starAvg), 1).ToString();
            string avgVote = decimal.Round(Convert.ToDecimal(starAvg), 0).ToString();
            lblStarVotesCount.Text = avgTotalVote;
            // Any mode other than "Full" goes to the half-star branch; a Full scale other than "5"
            // or "10" leaves the stars as rendered.
            if (ratingConfig[0] == "Full")
            {
                if (ratingConfig[1] == "5")
                {
                    // Five whole stars are drawn with every fourth control, so a rounded average n
                    // checks star 4n.
                    switch (avgVote)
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
                    double value = 1;
                    // Only stars 4, 8, 12, 16 and 20 stay visible, with values 1 to 5.
                    for (int i = 0; i < 20; i++)
                    {

                        HtmlInputRadioButton star = (HtmlInputRadioButton)e.Row.FindControl("star" + (i+1));
                        if (((i+1) % 4) != 0)
                        {
                            star.Visible = false;
                        }
                        else
                        {
                            star.Attributes.Add("value", value.ToString() + ":" + blogPostID + ":" + UserModuleID + ":" + lblStarVotesCount.ClientID + ":" + GetPortalID);
                            value++;
                        }
                       
                    }
                    
                }

                if (ratingConfig[1] == "10")
                {
                    // On the 10-point scale every second control stands for one point: a rounded
                    // average n checks star 2n, and stars 2, 4, up to 20 get values 1 to 10.
                    switch (avgVote)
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
                    int val = 1;
                    for(int i=0;i<20;i++)
                    {
                        HtmlInputRadioButton star = (HtmlInputRadioButton)e.Row.FindControl("star" + (i+1));
                        if (((i+1) % 2) != 0)
                        {
                            star.Visible = false;
                        }
                        else
                        {
                           star.Attributes.Add("value", val.ToString() + ":" + blogPostID + ":" + UserModuleID + ":" + lblStarVotesCount.ClientID + ":" + GetPortalID);
                                val++;
                        }
                    }
                }
            }
            else
            {
                // Half-star mode uses the one-decimal average parsed back from its text. Each star
                // used covers the range above prev up to and including next, both moving by 0.5
                // per star.
                double avg = Convert.ToDouble(avgTotalVote);
                for (int i = 0; i < 20; i++)
                {
                    HtmlInputRadioButton star = (HtmlInputRadioButton)e.Row.FindControl("star" + (i+1));
                    // The class goes on all 20 controls, including those hidden below.
                    star.Attributes.Add("class", "auto-submit-star {split:2}");
                }
                double prev = 0;
                double next = 0.5;
                // On the 5-point scale only even-numbered controls are used, with values 0.5 to
                // 5.0. An average of 3.3 lies above 3.0 and up to 3.5, the seventh star used, so
                // star14 is checked with value 3.5.
                if (ratingConfig[1] == "5")
                {
                    
                    double value = 0.5;
                    for (int i = 0; i < 20; i++)
                    {
                        HtmlInputRadioButton star = (HtmlInputRadioButton)e.Row.FindControl("star"+(i+1));
                        if (((i+1) % 2) != 0)
                        {
                            star.Visible = false;
                        }
                        else
                        {
                            star.Attributes.Add("value", value.ToString() + ":" + blogPostID + ":" + UserModuleID + ":" + lblStarVotesCount.ClientID + ":" + GetPortalID);
                            value += 0.5;
                            if (avg > prev && avg <= next)
                            {
                                star.Checked = true;

                            }
                            prev = next;
                            next += 0.5;
                        }
                    }
                                        
                }               
                else
                {
                    // Any other scale uses all 20 controls with values 0.5 to 10.0; star i covers
                    // the range above (i-1)/2 up to i/2, so an average of 7.2 checks star15.
                    double value = 0.5;
                    for(int i=1;i<21;i++)
                    {
                        HtmlInputRadioButton star = (HtmlInputRadioButton)e.Row.FindControl("star"+i);
                        if (avg > prev && avg <= next)
                            {
                                star.Checked = true;
                            }
                        star.Attributes.Add("value", value.ToString() + ":" + blogPostID + ":" + UserModuleID + ":" + lblStarVotesCount.ClientID + ":" + GetPortalID);
                        value += 0.5;
                        prev = next;
                        next += 0.5;
                    }
                }
            }
        }
        /// <summary>
        /// Fills the thumb detail grid from the rating procedure called with false and the star
        /// detail grid with true, then rewrites each row's lblRatedOn in the module's date format.
        /// Both grids are bound for every post shown, whichever detail link the visitor later
        /// opens.
        /// </summary>
        private void BindRatingDetailGrid(GridViewRowEventArgs e, int blogPostID)
        {
            BlogDataContext BlogContext = new BlogDataContext(SystemSetting.FentaTixConnectionString);
            BlogClass blogClass = new BlogClass();
            GridView gdvThumbRatingDetail = (GridView)e.Row.FindControl("gdvThumbRatingDetail");
            gdvThumbRatingDetail.DataSource = BlogContext.sp_BlogPostGetAllRating(blogPostID,GetPortalID, false);
            gdvThumbRatingDetail.DataBind();
            for (int i = 0; i < gdvThumbRatingDetail.Rows.Count; i++)
            {
                Label lblRatedOn = (Label)gdvThumbRatingDetail.Rows[i].FindControl("lblRatedOn");
                // lblRatedOn must hold text that Convert.ToDateTime can parse, and GetDateFormat
                // is looked up again for every row.
                lblRatedOn.Text = ReturnDateFormat(Convert.ToDateTime(lblRatedOn.Text), blogClass.GetDateFormat(UserModuleID));
            }
            GridView gdvStarRatingDetail = (GridView)e.Row.FindControl("gdvStarRatingDetail");
            gdvStarRatingDetail.DataSource = BlogContext.sp_BlogPostGetAllRating(blogPostID,GetPortalID, true);
            gdvStarRatingDetail.DataBind();
            for (int i = 0; i < gdvStarRatingDetail.Rows.Count; i++)
            {
                Label lblRatedOn = (Label)gdvStarRatingDetail.Rows[i].FindControl("lblRatedOn");
                lblRatedOn.Text = ReturnDateFormat(Convert.ToDateTime(lblRatedOn.Text), blogClass.GetDateFormat(UserModuleID));
            }
        }
        /// <summary>
        /// Maps a thumb vote to display text: true gives "Like", false gives "Unliked".
        /// </summary>
        public string ConvertBooltoRating(bool rate)
        {
            string Rating = "Unliked";
            if (rate)
            {
                Rating = "Like";
            }
            return Rating;
        }
        #endregion

        /// <summary>
        /// Reparses the link's own text, which GetPageCountandSetPager set to the current 1-based
        /// page, so clicking it rebinds the same page.
        /// </summary>
        protected void lnkCurrentPg_Click(object sender, EventArgs e)
        {
            this.gdvPostList.PageIndex = int.Parse(lnkCurrentPg.Text.ToString()) - 1;
            this.BindPostGridList();
            InitializeControls();
        }
        /// <summary>
        /// The link text holds PageCount, so this moves to the last page; text "4" gives PageIndex
        /// 3.
        /// </summary>
        protected void lnkLastPg_Click(object sender, EventArgs e)
        {
            this.gdvPostList.PageIndex = int.Parse(lnkLastPg.Text.ToString()) - 1;
            this.BindPostGridList();
            InitializeControls();
            ViewState["PageNum"] = null;
            txtPageNum.Text = (gdvPostList.PageIndex + 1).ToString();
        }
        /// <summary>
        /// Guarded so a click on the last page does nothing; GetPageCountandSetPager also hides the
        /// link there.
        /// </summary>
        protected void lnkNextPage_Click(object sender, EventArgs e)
        {
            if (gdvPostList.PageIndex < gdvPostList.PageCount - 1)
            {
                this.gdvPostList.PageIndex = gdvPostList.PageIndex + 1;
                this.BindPostGridList();
                InitializeControls();
                 ViewState["PageNum"] = null;
                txtPageNum.Text = (gdvPostList.PageIndex + 1).ToString();
            }
        }
        /// <summary>
        /// Mirrors lnkNextPage_Click and does nothing on the first page.
        /// </summary>
        protected void lnkPrevious_Click(object sender, EventArgs e)
        {
            if (gdvPostList.PageIndex > 0)
            {
                this.gdvPostList.PageIndex = gdvPostList.PageIndex - 1;
                this.BindPostGridList();
                InitializeControls();
                txtPageNum.Text = (gdvPostList.PageIndex + 1).ToString();
            }
        }
        /// <summary>
        /// Jumps to the typed 1-based page. Text that does not parse counts as page 1, and numbers
        /// outside 1 to PageCount are ignored. With 4 pages, "3" gives PageIndex 2, "7" changes
        /// nothing and "abc" goes to the first page.
        /// </summary>
        protected void txtPageNum_TextChanged(object sender, EventArgs e)
        {
            int pagenum = 1;
            int gotoPage = int.TryParse(txtPageNum.Text, out pagenum) ? pagenum : 1;
            if (gotoPage <= gdvPostList.PageCount && gotoPage > 0)
            {
                this.gdvPostList.PageIndex = gotoPage - 1;
                this.BindPostGridList();
                InitializeControls();
            }
        }
    }
}
