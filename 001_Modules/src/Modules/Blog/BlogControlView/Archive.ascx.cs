/*
 * Renders a blog archive as either a tree or a drop-down of years with their months, each labelled
 * with a post count. Page_Load checks that the Archive tab is on. InitializeArchive then reads the
 * stored settings into fields that BindTree or BindDropDown use for ordering. A tree node click or
 * the Go button stores the chosen period under "ArchiveDate", sets "ArchiveClicked" and redirects
 * back to the blog page.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using FentaTix.Web;

namespace FentaTix.Modules.Blog.BlogControlView
{
    public partial class Archive : BaseUserControl
    {
        BlogDataContext dbBlog = new BlogDataContext(SystemSetting.FentaTixConnectionString);
        /// <summary>
        /// Filled by InitializeArchive and then passed to the year and month stored procedures, so
        /// InitializeArchive has to run first; an unset order stays an empty string.
        /// </summary>
        string monthOrder = string.Empty;
        string yearOrder = string.Empty;
        private int userModuleID = 0;
        /// <summary>
        /// Stays false unless the DisplayMonthIn setting is exactly "Tree", so a missing or other
        /// value gives the drop-down layout.
        /// </summary>
        bool displayInTree = false;
        public int UserModuleID
        {
            set
            {
                userModuleID = value;
            }
            get
            {
                return userModuleID;
            }
        }
        protected void Page_Load(object sender, EventArgs e)     
        {
            try
            {
                InitializeControls();
            }
            catch (Exception ex)
            {
                ProcessException(ex);
            }
        }   

        private void InitializeControls()
        {
            bool blnStatus = false;
            BlogClass objBlog = new BlogClass();
            // The PortalID and BlogSettingID used next are read from this same BlogClass instance
            // after the GetTabStatus call.
            blnStatus = objBlog.GetTabStatus(GetPortalID, UserModuleID, "Archive");
            if (blnStatus)
            {
                InitializeArchive(objBlog.PortalID, objBlog.BlogSettingID);
                if (displayInTree)
                {
                    // Nodes and items are built only on the first request and are expected to
                    // survive postbacks through view state; the unused panel is hidden on every
                    // request.
                    if (!IsPostBack)
                        BindTree();
                    pnlArchiveByddl.Visible = false;
                }
                else
                {
                    if (!IsPostBack)
                    {
                        BindDropDown();
                        // Restores the last pick. If the stored value is not among the new items,
                        // setting SelectedValue throws and Page_Load hands the exception to
                        // ProcessException.
                        if (Session["ArchiveDate"] != null)
                        {
                            ddlArchive.SelectedValue = Session["ArchiveDate"].ToString();
                        }
                    }
                    pnlArchiveByTree.Visible = false;
                }
            }
            else
            {
                pnlArchive.Visible = false;
            }
        }
        private void InitializeArchive(int portalId, int blogSettingId)
        {
            try
            {
                var lstArchiveInitialize = dbBlog.sp_BlogGetSettingKeyValueBySettingID(portalId, blogSettingId, UserModuleID);
                foreach (var objArchiveInitialize in lstArchiveInitialize)
                {
                    // Keys are trimmed but values are compared exactly, case included. Keys not
                    // listed here are ignored.
                    switch (objArchiveInitialize.SettingKey.Trim())
                    {
                        case "MonthOrder":
                            monthOrder = objArchiveInitialize.SettingValue;
                            break;
                        case "YearOrder":
                            yearOrder = objArchiveInitialize.SettingValue;
                            break;
                        case "ArchiveTitle":
                            lblArchive.Text = objArchiveInitialize.SettingValue;
                            break;
                        case "DisplayMonthIn":
                            if (objArchiveInitialize.SettingValue == "Tree")
                            {
                                displayInTree = true;
                            }
                            break;
                        case "ShowArchive":
                            if (objArchiveInitialize.SettingValue == "No")
                            {
                                pnlArchive.Visible = false;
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
        /// Adds one root node per year, in the order the procedure returns for yearOrder, each with
        /// its months as children; every year and every month costs a separate count query.
        /// </summary>
        private void BindTree()
        {
            try
            {
                var lstYear = dbBlog.sp_BlogArchiveGetYear(GetPortalID, UserModuleID, yearOrder);
                TreeNode nodeLevel;

                int postCount;
                foreach (var objYear in lstYear)
                {
                    nodeLevel = new TreeNode();
                    // The year count passes true, false and month 0 with the year, while month
                    // counts pass false, true and the month number; Count() enumerates the result
                    // to get the bracketed number.
                    postCount = dbBlog.sp_BlogPostGetByDate(UserModuleID, GetPortalID, true, false, 0, objYear.ArchiveYear.Value).Count();
                    nodeLevel.Text = objYear.ArchiveYear.ToString() + " (" + postCount + ")";
                    // Year nodes hold the bare year, e.g. "2011", and month nodes hold "2011/3".
                    // These are the same values the drop-down uses, so the session gets one format
                    // either way.
                    nodeLevel.Value = objYear.ArchiveYear.ToString();
                    PopulateSubLevel(nodeLevel, objYear.ArchiveYear.Value);
                    tvArchive.Nodes.Add(nodeLevel);
                }
            }
            catch (Exception ex)
            {
                ProcessException(ex);
            }
            // Runs even after an exception, so any years added so far start collapsed with only
            // year nodes showing.
            tvArchive.CollapseAll();
        }

        private void PopulateSubLevel(TreeNode node, int year)
        {
            var lstMonth = dbBlog.sp_BlogArchiveGetMonth(GetPortalID, UserModuleID, year, monthOrder);
            TreeNode nodeLevel;
            int postCount;
            foreach (var objMonth in lstMonth)
            {
                nodeLevel = new TreeNode();
                postCount = dbBlog.sp_BlogPostGetByDate(UserModuleID, GetPortalID, false, true, objMonth.ArchiveMonthValue.Value, year).Count();
                nodeLevel.Text = objMonth.ArchiveMonth.ToString() + " (" + postCount + ")";
                nodeLevel.Value = year.ToString() + "/" + objMonth.ArchiveMonthValue.ToString();
                node.ChildNodes.Add(nodeLevel);
            }
        }
        #region DropDown Display
        /// <summary>
        /// The running count is the position of the next insert. Example: 2011 with January and
        /// February, then 2010 with March. 2011 goes in at 0 and its months at 1 and 2; count steps
        /// to 3, so 2010 goes in at 3 and March at 4. Each year is followed by its "--" prefixed
        /// months.
        /// </summary>
        private void BindDropDown()
        {
            int count = 0;
            ddlArchive.Items.Clear();
            try
            {
                var lstYear = dbBlog.sp_BlogArchiveGetYear(GetPortalID, UserModuleID, yearOrder);
                int postCount;
                foreach (var objYear in lstYear)
                {
                    postCount = dbBlog.sp_BlogPostGetByDate(UserModuleID, GetPortalID, true, false, 0, objYear.ArchiveYear.Value).Count();
                    ddlArchive.Items.Insert(count, new ListItem(objYear.ArchiveYear.ToString() + " (" + postCount + ")", objYear.ArchiveYear.ToString()));
                    PopulateSubLevelDropDown(objYear.ArchiveYear.Value, ref count);
                    count++;
                }
            }
            catch (Exception ex)
            {
                ProcessException(ex);
            }
        }

        private void PopulateSubLevelDropDown(int year, ref int count)
        {
            var lstMonth = dbBlog.sp_BlogArchiveGetMonth(GetPortalID, UserModuleID, year, monthOrder);
            int postCount;
            foreach (var objMonth in lstMonth)
            {
                count = count + 1;
                postCount = dbBlog.sp_BlogPostGetByDate(UserModuleID, GetPortalID, false, true, objMonth.ArchiveMonthValue.Value, year).Count();
                ddlArchive.Items.Insert(count, new ListItem("--" + objMonth.ArchiveMonth.ToString() + " (" + postCount + ")", year.ToString() + "/" + objMonth.ArchiveMonthValue.ToString()));
            }
        }
        #endregion

        protected void tvArchive_SelectedNodeChanged(object sender, EventArgs e)
        {
            // Session.Add overwrites an earlier value under the same key. Redirecting with false
            // does not end the response, so the page lifecycle still runs.
            Session.Add("ArchiveDate", tvArchive.SelectedNode.Value);
            Session.Add("ArchiveClicked", 1);
            if (Session["BasePage"] != null)
            {
                Response.Redirect(Session["BasePage"].ToString(), false);
            }
            else
            {
                BlogClass objBlog = new BlogClass();
                string paramurl = objBlog.BaseUrl(Request.RawUrl);
                Response.Redirect(paramurl, false);
            }
        }

        protected void btnArchiveGo_Click(object sender, EventArgs e)
        {
            Session.Add("ArchiveDate", ddlArchive.SelectedValue);
            BindDropDown();
            Session.Add("ArchiveClicked", 1);
            if (Session["BasePage"] != null)
            {
                Response.Redirect(Session["BasePage"].ToString(), false);
            }
            else
            {
                BlogClass objBlog = new BlogClass();
                string paramurl = objBlog.BaseUrl(Request.RawUrl);
                Response.Redirect(paramurl, false);
            }
        }
    }
}
