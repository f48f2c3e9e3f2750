/*
 * Shows the blog search box and RSS button and turns a click on either into a redirect back to the
 * blog page with a query parameter. Page_Load sets the RSS icon; InitialiseRSS and
 * InitializeSearch then each check their tab status and apply stored settings that can hide their
 * control or set its text. RedirectUrl and imbRSS_Click build the target the same way. They use
 * the "BasePage" session value if present, otherwise BlogClass.BaseUrl of the current raw URL.
 * They join with "&" or "?" depending on whether the URL already has a query string.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using FentaTix.Web;
using FentaTix.Web.Common.SEO;

namespace FentaTix.Modules.Blog.BlogControlView
{
    public partial class Search : BaseUserControl
    {
        BlogDataContext dbBlog = new BlogDataContext(SystemSetting.FentaTixConnectionString);
        string tagOrder = string.Empty;
        string tagOrderBy = string.Empty;
        bool isSearchDisplayed = false;
        string searchResultPage = string.Empty;
        private int userModuleID = 0;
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
                BlogClass objBlog = new BlogClass();
                // If Session["Template"] is null, ToString throws; the catch below handles it and
                // neither InitialiseRSS nor InitializeControls runs.
                imbRSS.ImageUrl = objBlog.GetImageUrl(Session["Template"].ToString(), "rss-icon.png", true);
                InitialiseRSS();
                InitializeControls();
            }
            catch (Exception ex)
            {
                ProcessException(ex);
            }
        }
        private void InitialiseRSS()
        {
            BlogClass objBlog = new BlogClass();
            // The RSS button stays visible only when the RSS tab is on and the ShowRSS setting is
            // not "No". The setting IDs are read from this instance after the call.
            if (objBlog.GetTabStatus(GetPortalID, UserModuleID,"RSS"))
            {
                try
                {
                    var lstRssSetting = dbBlog.sp_BlogGetSettingKeyValueBySettingID(objBlog.PortalID, objBlog.BlogSettingID, UserModuleID);
                    foreach (var objRssSetting in lstRssSetting)
                    {
                        switch (objRssSetting.SettingKey.Trim())
                        {
                            case "ShowRSS":
                                if (objRssSetting.SettingValue == "No")
                                {
                                    imbRSS.Visible = false;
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
            else
            {
                imbRSS.Visible = false;
            }
        }
        private void InitializeControls()
        {
            InitializeSearch();
        }
        private void InitializeSearch()
        {
            bool blnStatus = false;
            BlogClass objBlog = new BlogClass();
            blnStatus = objBlog.GetTabStatus(GetPortalID, UserModuleID, "Search");
            if (blnStatus)
            {
                InitializeSearchControl(objBlog.PortalID, objBlog.BlogSettingID);
                isSearchDisplayed = true;
            }
            else
            {
                // When the Search tab is off, the whole search panel is hidden and no search
                // settings are read.
                pnlSearch.Visible = false;
            }
        }
        private void InitializeSearchControl(int portalId, int blogSettingId)
        {
            try
            {
                var lstSearchInitialize = dbBlog.sp_BlogGetSettingKeyValueBySettingID(portalId, blogSettingId, UserModuleID);

                foreach (var objSearchInitialize in lstSearchInitialize)
                {
                    // Keys are trimmed and values matched exactly. SearchButtonText goes to the
                    // button's tooltip and SearchFieldText to the watermark extender.
                    switch (objSearchInitialize.SettingKey.Trim())
                    {
                        case "DisplaySearch":
                            if (objSearchInitialize.SettingValue == "No")
                            {
                                pnlSearch.Visible = false;
                            }
                           break;
                        case "SearchButtonText":
                            btnSearch.ToolTip = objSearchInitialize.SettingValue;
                            break;
                        case "SearchFieldText":
                            wmeSearchText.WatermarkText = objSearchInitialize.SettingValue;
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                ProcessException(ex);
            }
        }

        protected void btnSearch_Click(object sender, EventArgs e)
        {
            // IsValid is false when a validator such as rfvSearch fails, for example on an empty
            // search box, and then no redirect happens.
            if (Page.IsValid)
            {
                RedirectUrl();
            }
        }
        public void RedirectUrl()
        {
            BlogClass objBlog = new BlogClass();
            SEOHelper seohelp = new SEOHelper();
            string searchText = string.Empty;
            // The trimmed text is passed through RemoveUnwantedHTMLTAG before it is kept in
            // session and appended to the URL.
            searchText = seohelp.RemoveUnwantedHTMLTAG(txtSearch.Text.Trim());
            Session.Add("Search", searchText);
            if (Session["BasePage"] != null)
            {
                string basePage = Session["BasePage"].ToString();
                // Example: a base page already holding "?id=4" with search "news" ends in
                // "?id=4&search=news"; one with no "?" ends in "?search=news".
                if (basePage.Contains("?"))
                {
                    Response.Redirect(basePage + "&search=" + searchText, false);
                }
                else
                {
                    Response.Redirect(basePage + "?search=" + searchText, false);
                }
            }
            else
            {
                string paramurl = objBlog.BaseUrl(Request.RawUrl);
                if (paramurl.Contains("?"))
                {
                    paramurl = paramurl + "&search=" + searchText;
                }
                else
                {
                    paramurl = paramurl + "?search=" + searchText;
                }
                // Redirecting with false does not end the response, so the page lifecycle
                // continues after this call.
                Response.Redirect(paramurl, false);
            }
        }

        protected void imbRSS_Click(object sender, ImageClickEventArgs e)
        {
            // Builds the URL the same way as RedirectUrl, but appends RSS=Blog instead of a search
            // term.
            if (Session["BasePage"] != null)
            {
                string path = Session["BasePage"].ToString();
                string getPath = path;
                if (path.Contains("?"))
                {
                    getPath = getPath + "&RSS=Blog";
                }
                else
                {
                    getPath = getPath + "?RSS=Blog";
                }

                Response.Redirect(getPath, false);
            }
            else
            {
                BlogClass objBlog = new BlogClass();
                string paramurl = objBlog.BaseUrl(Request.RawUrl);
                if (paramurl.Contains("?"))
                {
                    paramurl = paramurl + "&RSS=Blog";
                }
                else
                {
                    paramurl = paramurl + "?RSS=Blog";
                }
                Response.Redirect(paramurl, false);
            }
        }
    }
}
