/*
 * Renders the blog tag cloud for one module instance. On load it asks BlogClass whether the Tag
 * tab is on and reads the tag settings (title, order, order-by, ShowTags) from the setting
 * key/value procedure into fields and the title label. It then binds the list to the all-tags
 * procedure, passing those order values. While each item binds, its link gets a font size scaled
 * by its count against the largest count. Clicking a tag stores its id in session and redirects to
 * the base page.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using FentaTix.Web;

namespace FentaTix.Modules.Blog.BlogControl
{
    public class Tags : BaseUserControl
    {
        protected Panel pnlTags;
        protected Label lblTagTitle;
        protected ListView lstTagCloud;

        /// <summary>
        /// One data context per control instance, shared by the settings lookup and the tag
        /// binding.
        /// </summary>
        BlogDataContext dbBlog = new BlogDataContext(SystemSetting.FentaTixConnectionString);
        /// <summary>
        /// These stay empty unless the TagOrder and TagOrderBy settings are found, and they are
        /// passed as they are to the tag procedure.
        /// </summary>
        string tagOrder = string.Empty, tagOrderBy = string.Empty;

        /// <summary>
        /// Public so the hosting page can set it; if it is never set it stays 0, and every
        /// procedure call here then gets module id 0.
        /// </summary>
        public int UserModuleID
        {
            get { return userModuleID; }
            set { userModuleID = value; }
        }
        int userModuleID = 0;

        /// <summary>
        /// Set by InitializeTags(); InitializeControls binds the list only when it is true.
        /// </summary>
        bool isTagDisplayed = false;

        protected void Page_Load(object sender, EventArgs e)
        {

            // Any failure while reading settings or binding goes to ProcessException instead of
            // breaking the page.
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
            // Settings must be read first, because BindTagsGrid uses the tagOrder and tagOrderBy
            // values filled here.
            InitializeTags();
            if (isTagDisplayed)
                BindTagsGrid();
        }

        private void InitializeTags()
        {
            bool status = false;
            BlogClass objBlog = new BlogClass();
            // The portal and setting ids used next are read from this same BlogClass instance
            // after the call.
            status = objBlog.GetTabStatus(GetPortalID, UserModuleID, "Tag");
            if (status)
            {
                InitializeTags(objBlog.PortalID, objBlog.BlogSettingID);
                // Set after the settings loop, so it is true whenever the tab is on; a ShowTags
                // value of No only hides the panel.
                isTagDisplayed = true;
            }
            else
            {
                // When the tab is off, the whole panel is hidden and the list is left unbound.
                pnlTags.Visible = false;
            }
        }


        //Initializing Tags setting..
        private void InitializeTags(int portalId, int blogSettingId)
        {
            try
            {
                var result = dbBlog.sp_BlogGetSettingKeyValueBySettingID(portalId, blogSettingId, UserModuleID);
                foreach (sp_BlogGetSettingKeyValueBySettingIDResult item in result)
                {
                    // Keys are trimmed before matching, so padded keys still match; keys not
                    // listed below are ignored.
                    string key = item.SettingKey.Trim();
                    if (key != null)
                    {
                        switch (key)
                        {
                            case "TagOrder":
                                tagOrder = item.SettingValue;
                                break;
                            case "TagsTitle":
                                lblTagTitle.Text = item.SettingValue;
                                break;
                            case "TagOrderBy":
                                tagOrderBy = item.SettingValue;
                                break;
                            case "ShowTags":
                                // Only the exact text No hides the panel; any other value leaves
                                // it visible.
                                if (item.SettingValue == "No")
                                {
                                    isTagDisplayed = false;
                                    pnlTags.Visible = false;
                                }
                                break;
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                ProcessException(ex);
            }
        }

        private void BindTagsGrid()
        {
            lstTagCloud.DataSource = dbBlog.sp_BlogPostGetAllTags(UserModuleID, GetPortalID, tagOrderBy, tagOrder);
            lstTagCloud.DataBind();
        }

        /// <summary>
        /// Maps a tag's count to a CSS font size by its share of maxCount in percent: 7 of 10 gives
        /// 70, so 16px; 10 of 10 gives 100, so 18px; 1 of 10 gives 10, so 10px. A count above
        /// maxCount goes past 100 and also lands on 10px, and a maxCount of 0 or less returns an
        /// empty string.
        /// </summary>
        public string GetWeight(int count, int maxCount)
        {
            string weight = string.Empty;
            if (maxCount > 0)
            {
                decimal percentage = (decimal)(count * 100) / Convert.ToDecimal(maxCount);
                if (percentage >= 80 && percentage <= 100)
                {
                    weight = "18px";
                }
                else if (percentage >= 60 && percentage < 80)
                {
                    weight = "16px";
                }
                else if (percentage >= 40 && percentage < 60)
                {
                    weight = "14px";
                }
                else if (percentage >= 20 && percentage < 40)
                {
                    weight = "12px";
                }
                else
                {
                    weight = "10px";
                }
            }
            return weight;
        }

        /// <summary>
        /// Builds a tag link from the session BasePage. It adds TagId with &amp; when the page
        /// already has a query and with ? otherwise, so /blog.aspx?x=1 gives
        /// /blog.aspx?x=1&amp;TagId=5. Without a BasePage it returns an empty string.
        /// </summary>
        public string GetURL(int blogTagID)
        {
            string strUrl = string.Empty;
            if (Session["BasePage"] != null)
            {
                if (Session["BasePage"].ToString().Contains("?"))
                {
                    strUrl = Session["BasePage"].ToString() + "&TagId=" + blogTagID;                    
                }
                else
                {
                    strUrl = Session["BasePage"].ToString() + "?TagId=" + blogTagID;
                }
            }
            return strUrl;
        }

        protected void lstTagCloud_ItemCommand(object sender, ListViewCommandEventArgs e)
        {
            BlogClass objBlog = new BlogClass();
            if (e.CommandName == "Tag")
            {
                // The clicked tag is passed on through session, not the URL: a flag plus the tag
                // id from the command argument.
                Session.Add("TagClick", "1");
                Session["TagsID"] = e.CommandArgument.ToString();
                if (Session["BasePage"] != null)
                {
                    // Passing false does not end the response, so the rest of this request's
                    // lifecycle still runs.
                    Response.Redirect(Session["BasePage"].ToString(), false);
                }
                else
                {
                    string rawUrl = objBlog.BaseUrl(Request.RawUrl);
                    Response.Redirect(rawUrl, false);
                }
            }
        }

        protected void lstTagCloud_ItemDataBound(object sender, ListViewItemEventArgs e)
        {
            if (e.Item.ItemType == ListViewItemType.DataItem)
            {
                HiddenField hdncounter = (HiddenField)e.Item.FindControl("hdnCounter");
                HiddenField hdnMaxcounter = (HiddenField)e.Item.FindControl("hdnMaxCounter");
                LinkButton lnktag = (LinkButton)e.Item.FindControl("lnkTag");
                // Both hidden fields must hold integers; int.Parse throws on empty or non-numeric
                // text.
                lnktag.Style.Add("font-size", GetWeight(int.Parse(hdncounter.Value), int.Parse(hdnMaxcounter.Value)));
            }
        }

    }
}
