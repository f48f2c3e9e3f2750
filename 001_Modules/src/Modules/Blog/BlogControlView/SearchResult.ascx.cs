/*
 * Shows blog search results for the search term taken from the query string. Page_Load cleans the
 * term, runs a stored-procedure search that returns posts and comments, binds the posts to a paged
 * grid, and then applies the per-module display settings. While each post row binds, it gets its
 * links, its tag and category buttons, and a nested grid of up to ten matching comments taken from
 * the comment table held in ViewState. ViewState carries the search key, the character limit and
 * the result tables between postbacks. The paging handlers set the page index and, when a search
 * key is stored, rebind and then reapply the settings, in that order.
 */
using System;
using System.Configuration;
using System.Data;
using System.Data.Linq;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Collections.Generic;
using FentaTix.Web;
using FentaTix.Web.Common.SEO;
using FentaTix.Web.Utilities;

using System.Web.Script.Serialization;

namespace FentaTix.Modules.Blog.BlogControlView
{
    public partial class SearchResult : BaseUserControl
    {
        /// <summary>
        /// Zero until Page_Load parses the module id; both the search procedure and the settings
        /// lookup take it, so they must run after that parse.
        /// </summary>
        int UserModuleID = 0;
        public string ServiceURL = string.Empty;
        /// <summary>
        /// One data context per control instance, used for the settings, tag and category
        /// procedures; the search itself goes through SQLHandler instead.
        /// </summary>
        BlogDataContext dbBlog = new BlogDataContext(SystemSetting.FentaTixConnectionString);

        protected void Page_Load(object sender, EventArgs e)
        {
            // Resolved on every load and before the try block, so it is set even when parsing or
            // searching later fails.
            ServiceURL = ResolveUrl("~/Modules/Blog/BlogWebService.asmx/AddBlogRating");
            try
            {
                // int.Parse throws on a non-numeric value; the catch below passes that to
                // ProcessException and nothing is bound.
                UserModuleID = int.Parse(this.SageUserModuleID);
                if (Request.QueryString["search"] != null)
                {

                    FentaTix.Web.Common.SEO.SEOHelper seo = new Web.Common.SEO.SEOHelper();
                    string search = Request.QueryString["search"].ToString();
                    // Tags are stripped once here, so the displayed title, the stored key and the
                    // search itself all use the same cleaned text.
                    search = seo.RemoveUnwantedHTMLTAG(search);
                    // The label's existing text is wrapped in a span and the term is HTML-encoded
                    // before it is appended, so any markup left in the term shows as text.
                    lblSearchTitle.Text = "<span>" + lblSearchTitle.Text + "</span>" + HttpUtility.HtmlEncode(search);
                    // Stored so the postback paging handlers can rebind without relying on the
                    // query string value.
                    ViewState["SearchKey"] = search;
                    // Binding must come first because the settings step hides or trims controls
                    // inside the rows that binding creates.
                    BindSearchGrid(search);
                    InitializeGridControl();
                }
            }
            catch (Exception ex)
            {
                ProcessException(ex);
            }
        }
        /// <summary>
        /// Binding posts with comments in the grid as per search key extracted from query string.
        /// </summary>
        /// <param name="searchText">search key to find match in blog post & comments</param>
        private void BindSearchGrid(string searchText)
        {
            SEOHelper objSeo = new SEOHelper();
            DataSet ds = new DataSet();
            // When the query fails this is an empty DataSet with no tables, so the table-count
            // check below skips binding.
            ds = GetSearchedPost(searchText);
            try


            {
                if (ds.Tables.Count > 0)
                {
                    // Table 0 holds the matching posts; table 1, when present, holds the comments
                    // that row binding filters for each post.
                    gdvSearchResult.DataSource = ds.Tables[0];
                    gdvSearchResult.DataBind();
                    // Kept in ViewState so GetTitle and BindCommentGrid can read the results on
                    // later postbacks without running the search again.
                    ViewState["PostTable"] = ds.Tables[0];
                    if (ds.Tables.Count > 1)
                    {
                        ViewState["CommentTable"] = ds.Tables[1];
                    }
                }
                // CharNum is only set once the NumberOfCharacter setting has been processed, so on
                // a first load the trimming happens there; later rebinds reapply it here. Example:
                // with CharNum 50, a 120-character description keeps its first 50 characters after
                // its tags are stripped.
                if (ViewState["CharNum"] != null)
                {
                    foreach (GridViewRow gr in gdvSearchResult.Rows)
                    {
                        Label lbl = gr.FindControl("lblDesc") as Label;

                        lbl.Text = objSeo.RemoveUnwantedHTMLTAG((lbl.Text.Trim()));
                        if (lbl.Text.Length > int.Parse(ViewState["CharNum"].ToString()))
                        {
                            lbl.Text = lbl.Text.Substring(0, int.Parse(ViewState["CharNum"].ToString()));
                        }
                        GridView gdv = (GridView)gr.FindControl("gdvComment");
                        // Nested comment labels are cut to the same character limit.
                        foreach (GridViewRow gr1 in gdv.Rows)
                        {
                            Label lbl1 = (Label)gr1.FindControl("lblComment");
                            if (lbl1.Text.Length > int.Parse(ViewState["CharNum"].ToString()))
                            {
                                lbl1.Text = lbl1.Text.Substring(0, int.Parse(ViewState["CharNum"].ToString()));
                            }
                        }
                    }
                }
            }
            catch (Exception ee)
            {
                ProcessException(ee);
            }
        }
        /// <summary>
        /// Binding data set with search result containg post and comments.
        /// </summary>
        /// <param name="searchText">search key to support in SP to fetch match result</param>
        /// <returns>dataset containg post & comments</returns>
        private DataSet GetSearchedPost(string searchText)
        {
            DataSet ds = new DataSet();
            try
            {
                // Every value is passed as a string, including the numeric portal and module ids.
                // BindSearchGrid reads posts from the first result table and comments from the
                // second.
                List<KeyValuePair<string, string>> parameters = new List<KeyValuePair<string, string>>();
                parameters.Add(new KeyValuePair<string, string>("@searchKeys", searchText));
                parameters.Add(new KeyValuePair<string, string>("@portalID", this.GetPortalID.ToString()));
                parameters.Add(new KeyValuePair<string, string>("@userModuleID", this.UserModuleID.ToString()));
                parameters.Add(new KeyValuePair<string, string>("@username", this.GetUsername));
                SQLHandler sqlH = new SQLHandler();
                ds = sqlH.ExecuteAsDataSet("dbo.sp_BlogSearch", parameters);
                return ds;
            }
            catch (Exception ee)
            {
                // Errors are reported and the DataSet created above is returned instead of
                // throwing.
                ProcessException(ee);
                return ds;
            }
        }
        /// <summary>
        /// Intializing Grid control to perform different action on blog result.
        /// </summary>
        private void InitializeGridControl()
        {
            BlogClass bc = new BlogClass();
            // When the search tab is enabled, settings are looked up using the portal and setting
            // ids read from this same BlogClass instance after the check; otherwise the whole
            // result panel is hidden.
            if (bc.GetTabStatus(GetPortalID, UserModuleID, "Search"))
            {
                InitializeSearch(bc.PortalID, bc.BlogSettingID);
            }
            else
            {
                pnlSearchResult.Visible = false;
            }
        }
        /// <summary>
        /// iniatilise search result as per setting defined for search in settings
        /// </summary>
        /// <param name="portalId">Portal ID of the site</param>
        /// <param name="blogSettingId">blog setting id to fetch appropriate settings for search</param>
        private void InitializeSearch(int portalId, int blogSettingId)
        {
            try
            {
                // Each row is a key/value pair. Keys are matched after trimming, and unknown keys
                // fall to default and are ignored. A value that fails int.Parse throws into the
                // catch, so the remaining settings are skipped.
                ISingleResult<sp_BlogGetSettingKeyValueBySettingIDResult> varSetting = dbBlog.sp_BlogGetSettingKeyValueBySettingID(portalId, blogSettingId, UserModuleID);
                foreach (sp_BlogGetSettingKeyValueBySettingIDResult getRow in varSetting)
                {
                    switch (getRow.SettingKey.Trim())
                    {
                        case "ShowUrl":
                            // Only the exact text No, after trimming, hides anything; any other
                            // value leaves the bound controls visible.
                            if (getRow.SettingValue.Trim() == "No")
                            {
                                foreach (GridViewRow gr in gdvSearchResult.Rows)
                                {
                                    // Hides the URL control both in the post row and in each of
                                    // its nested comment rows.
                                    gr.FindControl("URL").Visible = false;
                                    GridView gdv = (GridView)gr.FindControl("gdvComment");
                                    foreach (GridViewRow gr1 in gdv.Rows)
                                    {
                                        gr1.FindControl("URL").Visible = false;
                                    }

                                }
                            }
                            break;
                        case "ShowType":
                            if (getRow.SettingValue.Trim() == "No")
                            {
                                foreach (GridViewRow gr in gdvSearchResult.Rows)
                                {
                                    gr.FindControl("spnType").Visible = false;
                                    GridView gdv = (GridView)gr.FindControl("gdvComment");
                                    foreach (GridViewRow gr1 in gdv.Rows)
                                    {
                                        gr1.FindControl("spnType").Visible = false;
                                    }
                                }
                            }
                            break;
                        // Tags and categories exist only on post rows, so these cases leave the
                        // nested comment grid alone.
                        case "ShowTags":
                            if (getRow.SettingValue.Trim() == "No")
                            {
                                foreach (GridViewRow gr in gdvSearchResult.Rows)
                                {
                                    gr.FindControl("spnTag").Visible = false;
                                }
                            }
                            break;
                        case "ShowDescription":
                            if (getRow.SettingValue.Trim() == "No")
                            {
                                foreach (GridViewRow gr in gdvSearchResult.Rows)
                                {
                                    gr.FindControl("lblDesc").Visible = false;
                                    GridView gdv = (GridView)gr.FindControl("gdvComment");
                                    foreach (GridViewRow gr1 in gdv.Rows)
                                    {
                                        gr1.FindControl("lblComment").Visible = false;
                                    }
                                }
                            }
                            break;
                        case "ShowCategory":
                            if (getRow.SettingValue.Trim() == "No")
                            {
                                foreach (GridViewRow gr in gdvSearchResult.Rows)
                                {
                                    gr.FindControl("spnCat").Visible = false;
                                }
                            }
                            break;
                        case "DisplaySearch":
                            if (getRow.SettingValue.Trim() == "No")
                            {
                                pnlSearchResult.Visible = false;
                            }
                            break;
                        case "NumberOfCharacter":
                            // Stored so BindSearchGrid can reapply the limit on later rebinds; it
                            // is also applied here because the first bind ran before this value
                            // existed.
                            ViewState["CharNum"] = getRow.SettingValue;
                            foreach (GridViewRow gr in gdvSearchResult.Rows)
                            {
                                Label lbl = gr.FindControl("lblDesc") as Label;
                                // Example: with a value of 100, a 250-character description keeps
                                // its first 100 characters, and text of 100 characters or fewer is
                                // unchanged.
                                if (lbl.Text.Length > int.Parse(getRow.SettingValue))
                                {
                                    lbl.Text = lbl.Text.Substring(0, int.Parse(getRow.SettingValue));
                                }
                                GridView gdv = (GridView)gr.FindControl("gdvComment");
                                foreach (GridViewRow gr1 in gdv.Rows)
                                {
                                    Label lbl1 = (Label)gr1.FindControl("lblComment");
                                    if (lbl1.Text.Length > int.Parse(getRow.SettingValue))
                                    {
                                        lbl1.Text = lbl1.Text.Substring(0, int.Parse(getRow.SettingValue));
                                    }
                                }
                            }
                            break;
                        case "NumberOfSearchedResultPerPage":
                            // With no rows there is nothing to page, so the whole pager is hidden.
                            if (gdvSearchResult.Rows.Count != 0)
                            {
                                // Rebinding after setting PageSize makes PageCount and the visible
                                // rows reflect the configured size; the pager labels below read
                                // those values.
                                gdvSearchResult.PageSize = int.Parse(getRow.SettingValue);
                                if (ViewState["SearchKey"] != null)
                                {
                                    BindSearchGrid(ViewState["SearchKey"].ToString());
                                }
                                // Pager labels show one-based page numbers, while PageIndex is
                                // zero-based.
                                lnkCurrentPg.Text = (gdvSearchResult.PageIndex + 1).ToString();
                                lnkLastPg.Text = gdvSearchResult.PageCount.ToString();
                                // On postback the text box keeps the number the user typed or the
                                // value set by the paging handler.
                                if (!IsPostBack)
                                {
                                    txtPageNum.Text = (gdvSearchResult.PageIndex + 1).ToString();
                                }
                                // Renders page links in blocks of ten around the current page.
                                GeneratePageNumber(10);

                                // Next is hidden on the last page and Previous on the first; with
                                // a single page both are hidden.
                                if (gdvSearchResult.PageIndex == gdvSearchResult.PageCount - 1)
                                {
                                    lnkNextPage.Visible = false;
                                }
                                else
                                {
                                    lnkNextPage.Visible = true;
                                }
                                if (gdvSearchResult.PageIndex == 0)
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
                        default:
                            break;
                    }
                }

            }
            catch (Exception en)
            {
                ProcessException(en);
            }
        }
        /// <summary>
        /// generate page in Page footer to navigate on various pages of search result.
        /// </summary>
        /// <param name="pageCountPerline">No of pages to spread in a row in fotter</param>
        private void GeneratePageNumber(int pageCountPerline)
        {
            int startIndex = 0;
            int endIndex = 0;

            // q counts the full blocks before the one-based current page, and r gives the position
            // inside a block. Example with 10 per line: page 4 gives q 0, so links 1 to 10; page
            // 15 gives q 1 and r 5, so 11 to 20; page 20 gives q 2 and r 0, so endIndex 20 and
            // links 11 to 20.
            int q = (gdvSearchResult.PageIndex + 1) / pageCountPerline;
            int r = (gdvSearchResult.PageIndex + 1) % pageCountPerline;
            if (q == 0)
            {
                startIndex = 1;
                endIndex = pageCountPerline;
            }
            else if (q > 0)
            {
                if (r == 0)
                {
                    endIndex = q * pageCountPerline;
                    startIndex = endIndex - pageCountPerline + 1;

                }
                else if (r != 0)
                {
                    endIndex = (q + 1) * pageCountPerline;
                    startIndex = endIndex - pageCountPerline + 1;
                }

            }
            // The block end is clamped to the real page count. Example: page 15 of 17 shows links
            // 11 to 17.
            if (gdvSearchResult.PageCount < endIndex)
            {
                endIndex = gdvSearchResult.PageCount;
            }


            //generating page numbers
            divPageNum.Controls.Clear();
            // Each link's ID is its one-based page number, which lnkPageNum_Click parses back into
            // a page index.
            for (int i = startIndex; i <= endIndex; i++)
            {
                HtmlGenericControl numLi = new HtmlGenericControl("li");
                LinkButton lnkPageNum = new LinkButton();

                // The link for the current page gets the active CSS class.
                if (gdvSearchResult.PageIndex + 1 == i)
                {
                    lnkPageNum.CssClass = "active";

                }
                lnkPageNum.ID = i.ToString();
                lnkPageNum.EnableViewState = false;
                lnkPageNum.Text = i.ToString();
                lnkPageNum.Click += new EventHandler(lnkPageNum_Click);
                divPageNum.Controls.Add(numLi);
                numLi.Controls.Add(lnkPageNum);


            }

        }
        protected void lnkPageNum_Click(object sender, EventArgs e)
        {
            LinkButton page = sender as LinkButton;
            if (page != null)
            {
                // A link whose ID is 3 selects PageIndex 2; the IDs are assigned in
                // GeneratePageNumber.
                gdvSearchResult.PageIndex = Convert.ToInt32(page.ID) - 1;
                if (ViewState["SearchKey"] != null)
                {
                    BindSearchGrid(ViewState["SearchKey"].ToString());
                    InitializeGridControl();
                }
                // Keeps the page-number box in step with the page now shown.
                txtPageNum.Text = (gdvSearchResult.PageIndex + 1).ToString();
            }


        }
        protected void lnkCurrentPg_Click(object sender, EventArgs e)
        {
            // This link holds the one-based current page, so clicking it rebinds that same page.
            gdvSearchResult.PageIndex = int.Parse(lnkCurrentPg.Text.ToString()) - 1;
            if (ViewState["SearchKey"] != null)
            {
                BindSearchGrid(ViewState["SearchKey"].ToString());
                InitializeGridControl();
            }
        }
        protected void lnkLastPg_Click(object sender, EventArgs e)
        {
            // The link text is the page count, so this jumps to the last zero-based index.
            gdvSearchResult.PageIndex = int.Parse(lnkLastPg.Text.ToString()) - 1;
            if (ViewState["SearchKey"] != null)
            {
                BindSearchGrid(ViewState["SearchKey"].ToString());
                InitializeGridControl();
            }
            txtPageNum.Text = (gdvSearchResult.PageIndex + 1).ToString();
        }
        protected void lnkNextPage_Click(object sender, EventArgs e)
        {
            // The guard makes a click on the last page do nothing.
            if (gdvSearchResult.PageIndex < gdvSearchResult.PageCount - 1)
            {
                gdvSearchResult.PageIndex = gdvSearchResult.PageIndex + 1;
                if (ViewState["SearchKey"] != null)
                {
                    BindSearchGrid(ViewState["SearchKey"].ToString());
                    InitializeGridControl();
                }
                txtPageNum.Text = (gdvSearchResult.PageIndex + 1).ToString();
            }

        }
        protected void lnkPrevious_Click(object sender, EventArgs e)
        {
            // The guard makes a click on the first page do nothing.
            if (gdvSearchResult.PageIndex > 0)
            {
                gdvSearchResult.PageIndex = gdvSearchResult.PageIndex - 1;
                if (ViewState["SearchKey"] != null)
                {
                    BindSearchGrid(ViewState["SearchKey"].ToString());
                    InitializeGridControl();
                }
                txtPageNum.Text = (gdvSearchResult.PageIndex + 1).ToString();
            }
        }
        protected void txtPageNum_TextChanged(object sender, EventArgs e)
        {
            int Num = 1;
            // Non-numeric input falls back to page 1. Numbers above PageCount or below 1 are
            // ignored, so typing 0 or 9 on a five-page result leaves the current page in place.
            int PageNum = int.TryParse(txtPageNum.Text, out Num) ? Num : 1;
            if (!(PageNum > gdvSearchResult.PageCount) && PageNum > 0)
            {
                gdvSearchResult.PageIndex = PageNum - 1;
                if (ViewState["SearchKey"] != null)
                {
                    BindSearchGrid(ViewState["SearchKey"].ToString());
                    InitializeGridControl();
                }
            }
        }
        protected void gdvSearchResult_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {

            // The new index is applied before rebinding from the stored search key, so the grid
            // shows the requested page.
            gdvSearchResult.PageIndex = e.NewPageIndex;
            if (ViewState["SearchKey"] != null)
            {
                BindSearchGrid(ViewState["SearchKey"].ToString());
                InitializeGridControl();
            }

        }
        protected void gdvSearchResult_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            // Only data rows carry post data, so header, footer and pager rows are skipped.
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                BlogClass bc = new BlogClass();
                Literal ltr = (Literal)e.Row.FindControl("ltrType");
                Panel pnlBlogPostPanel = (Panel)e.Row.FindControl("pnlBlogPost");
                // For a comment match, the post panel is hidden.
                if (ltr.Text == "Comment")
                {
                    pnlBlogPostPanel.Visible = false;
                }
                HiddenField hdf = e.Row.FindControl("hdfBlogPostID") as HiddenField;
                // This post id drives the title link, the tag and category lookups, the URL text
                // and the comment filter.
                int blogPostID = int.Parse(hdf.Value);
                HyperLink Title = (HyperLink)e.Row.FindControl("hlkTitle");
                // With a stored base page, the link goes to the article URL built from it;
                // otherwise ReturnURL adds blogid to the current base URL.
                if (Session["BasePage"] != null)
                {
                    Title.NavigateUrl = bc.SetArticleUrl(blogPostID, Session["BasePage"].ToString());
                }
                else
                {
                    Title.NavigateUrl = ReturnURL(blogPostID);
                }
                Panel pnlTags = (Panel)e.Row.FindControl("pnlTags");
                Panel pnlCategory = (Panel)e.Row.FindControl("pnlCategory");
                ISingleResult<sp_BlogTagsGetByBlogPostIDResult> tags = dbBlog.sp_BlogTagsGetByBlogPostID(int.Parse(hdf.Value));
                foreach (sp_BlogTagsGetByBlogPostIDResult spTags in tags)
                {

                    // Tag and category buttons carry their id as CommandArgument; their command
                    // bubbles to gdvSearchResult_RowCommand, which acts on the Tags or Category
                    // name.
                    LinkButton link = new LinkButton();
                    link.CommandArgument = spTags.BlogTagID.ToString();
                    link.CommandName = "Tags";
                    link.Text = spTags.BlogTagTitle + Environment.NewLine;
                    pnlTags.Controls.Add(link);
                }
                ISingleResult<sp_BlogCategoryGetByBlogPostIDResult> spCategory = dbBlog.sp_BlogCategoryGetByBlogPostID(blogPostID);
                foreach (sp_BlogCategoryGetByBlogPostIDResult spCat in spCategory)
                {


                    LinkButton linkCategory = new LinkButton();
                    linkCategory.CommandArgument = spCat.PostCategoryTypeID.ToString();
                    linkCategory.CommandName = "Category";
                    linkCategory.Text = spCat.PostCategoryTypeTitle + Environment.NewLine;
                    pnlCategory.Controls.Add(linkCategory);
                }
                HyperLink Url = e.Row.FindControl("hpkURL") as System.Web.UI.WebControls.HyperLink;
                if (Session["BasePage"] != null)
                {
                    Url.NavigateUrl = bc.SetArticleUrl(blogPostID, Session["BasePage"].ToString());
                }
                else
                {
                    Url.NavigateUrl = ReturnURL(blogPostID);
                }


                char[] delimiterChars = { '?' };
                string[] words = Request.Url.AbsoluteUri.Split(delimiterChars);
                if (words.Length > 0)
                {
                    FentaTixConfig SFConfig = new FentaTixConfig();

                    bool URLRewrite = SFConfig.GetSettingBollByKey(FentaTixSettingKeys.UseFriendlyUrls);

                    // Without friendly URLs, the full current URI, query included, gets &blogid
                    // appended. With friendly URLs, the query is dropped and ?blogid starts a new
                    // one; for example, a URI ending in ?search=x ends instead in ?blogid=7.
                    if (!URLRewrite)
                    {
                        Url.Text = Request.Url.AbsoluteUri + "&blogid=" + blogPostID;
                    }
                    else
                    {
                        Url.Text = words[0] + "?blogid=" + blogPostID;
                    }
                }
                // The nested comment grid is bound last, once the post row's own controls are set.
                BindCommentGrid(blogPostID, e);
            }
        }

        private string ReturnURL(int blogpostID)
        {
            BlogClass bc = new BlogClass();
            string baseURl = bc.BaseUrl(Request.RawUrl);
            // The separator depends on whether the base already has a query. Example: /blog
            // becomes /blog?blogid=7, and /blog?x=1 becomes /blog?x=1&blogid=7.
            if (baseURl.Contains("?"))
            {
                baseURl += "&blogid=" + blogpostID;
            }
            else
            {
                baseURl += "?blogid=" + blogpostID;
            }
            return baseURl;
        }
        /// <summary>
        /// Binds grid for comments for perticular post
        /// </summary>
        /// <param name="blogPostID">Blog post id for the comment</param>
        /// <param name="e">Row event argument</param>
        private void BindCommentGrid(int blogPostID, GridViewRowEventArgs e)
        {
            if (ViewState["CommentTable"] != null)
            {
                System.Web.UI.WebControls.GridView gdvComment = e.Row.FindControl("gdvComment") as System.Web.UI.WebControls.GridView;
                DataTable dt = (DataTable)ViewState["CommentTable"];
                // Clone copies only the schema, so the filtered table has the comment columns but
                // no rows yet.
                DataTable filterTable = dt.Clone();
                // The id is an integer, so the filter expression is a plain numeric comparison.
                DataRow[] filterRow = dt.Select("BlogPostID=" + blogPostID.ToString());
                int count = 0;
                foreach (DataRow dr in filterRow)
                {
                    // Only the first ten matching comments are imported; count keeps rising past
                    // ten but adds nothing more. Example: 14 matches show 10.
                    if (count < 10)
                        filterTable.ImportRow(dr);
                    count++;
                }
                gdvComment.DataSource = filterTable;
                gdvComment.DataBind();
            }
        }
        /// <summary>
        /// Geting Type of the search result.
        /// </summary>
        /// <param name="TypeID">type of search result</param>
        /// <param name="caller">post or comment to identify search result is recieved as match in post or comment</param>
        public string GetType(int TypeID, string caller)
        {
            string lbl = string.Empty;
            // Type 0 is a post match and type 1 a comment match; for type 2 the caller argument
            // decides. Any other value returns an empty string.
            switch (TypeID.ToString())
            {

                case "0":
                    lbl = "Post";
                    break;
                case "1":
                    lbl = "Comment";
                    break;

                case "2":
                    if (caller == "Post")
                    {
                        lbl = "Post";
                    }
                    else
                    {
                        lbl = "Comment";
                    }
                    break;
            }
            return lbl;
        }
        protected void gdvSearchResult_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            // Stores a click flag and the chosen id in Session, then redirects to the base page.
            // Passing false lets the current request finish instead of aborting the thread.
            if (e.CommandName == "Category")
            {
                Session.Add("CategoryClick", "1");
                Session["CategoryID"] = e.CommandArgument;
                if (Session["BasePage"] != null)
                {
                    Response.Redirect(Session["BasePage"].ToString(), false);
                }
                else
                {
                    BlogClass bc = new BlogClass();
                    string baseUrl = bc.BaseUrl(Request.RawUrl);
                    Response.Redirect(baseUrl, false);
                }
            }
            else if (e.CommandName == "Tags")
            {
                // The tag branch mirrors the category branch but stores the id as a string.
                Session.Add("TagClick", "1");
                Session["TagsID"] = e.CommandArgument.ToString();
                if (Session["BasePage"] != null)
                {
                    Response.Redirect(Session["BasePage"].ToString(), false);
                }
                else
                {
                    BlogClass bc = new BlogClass();
                    string baseUrl = bc.BaseUrl(Request.RawUrl);
                    Response.Redirect(baseUrl, false);
                }
            }
        }
        /// <summary>
        /// Gets blog post title from the searched posts
        /// </summary>
        /// <param name="blogPostID">blog post id for which post title required</param>
        public string GetTitle(int blogPostID)
        {
            string title = string.Empty;
            if (ViewState["PostTable"] != null)
            {
                DataTable dt = (DataTable)ViewState["PostTable"];
                // Scans every row, so if several rows share the id, the last one's title wins; an
                // unknown id returns an empty string.
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    if (blogPostID.ToString() == dt.Rows[i]["BlogPostID"].ToString())
                    {
                        title = dt.Rows[i]["BlogPostTitle"].ToString();
                    }
                }
            }
            return title;
        }
        /// <summary>
        /// Setting URL for comment for navigation.
        /// </summary>
        /// <param name="blogPostID">blog post id to identify blog post</param>
        /// <param name="BlogPostCommentID">blog post comment id for navigation</param>
        public string CommentNavigate(int blogPostID, int BlogPostCommentID)
        {
            string url = string.Empty;
            BlogClass bc = new BlogClass();
            if (Session["BasePage"] != null)
            {
                url = bc.SetArticleUrl(blogPostID, Session["BasePage"].ToString());
                // The comment id becomes a fragment, so the browser scrolls to that comment's
                // anchor. Example: post 7 with comment 42 ends in #42 after the article URL.
                url = url + "#" + BlogPostCommentID;
            }
            else
            {
                BlogClass br = new BlogClass();
                string baseURl = br.BaseUrl(Request.RawUrl);
                // Uses the same separator choice as ReturnURL, with the fragment added after
                // blogid, for example ?blogid=7#42.
                if (baseURl.Contains("?"))
                {
                    baseURl += "&blogid=" + blogPostID;
                }
                else
                {
                    baseURl += "?blogid=" + blogPostID;
                }
                baseURl = baseURl + "#" + BlogPostCommentID;
                url = baseURl;
            }
            return url;
        }
        /// <summary>
        /// Sets navigation text for comments
        /// </summary>
        /// <param name="blogPostID">Blog Post id to identify blog post</param>
        /// <param name="BlogPostCommentID">Blog Post Comment id used as the anchor</param>
        public string CommentNavigationText(int blogPostID, int BlogPostCommentID)
        {
            string nav = string.Empty;
            BlogClass bc = new BlogClass();
            char[] delimiterChars = { '?' };
            string[] words = Request.Url.AbsoluteUri.Split(delimiterChars);
            if (words.Length > 0)
            {
                FentaTixConfig SFConfig = new FentaTixConfig();

                bool URLRewrite = SFConfig.GetSettingBollByKey(FentaTixSettingKeys.UseFriendlyUrls);

                // Follows the same friendly-URL rule as the URL text in
                // gdvSearchResult_RowDataBound, and adds the comment id as a fragment.
                if (!URLRewrite)
                {
                    nav = Request.Url.AbsoluteUri + "&blogid=" + blogPostID + "#" + BlogPostCommentID;
                }
                else
                {
                    nav = words[0] + "?blogid=" + blogPostID + "#" + BlogPostCommentID;
                }
            }

            return nav;
        }

        protected void gdvComment_RowDataBound(object sender, GridViewRowEventArgs e)
        {
        }
        protected void gdvComment_RowCommand(object sender, GridViewCommandEventArgs e)
        {
        }
    }
}
