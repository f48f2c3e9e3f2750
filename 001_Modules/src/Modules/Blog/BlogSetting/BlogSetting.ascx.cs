/*
 * Admin page for turning each blog feature on or off for the current portal, with one Yes/No radio
 * list per feature. On the first load it binds every list to the same Yes/No source, selects the
 * stored state of each feature, and keeps each feature's stored name in a matching hidden field.
 * Saving sends all fifteen names and choices back through one stored procedure, inserting rows
 * when the portal has none and updating them otherwise, then redirects to reload the page. Users
 * outside the admin role do not see the edit panel.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.Linq;
using FentaTix.Web;

namespace FentaTix.Modules.Blog.BlogSetting
{
    public partial class BlogSetting : BaseAdministrationUserControl
    {
        BlogDataContext dbBlog = new BlogDataContext(SystemSetting.FentaTixConnectionString);
        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                // Binding happens only on the first load; on postback the selections and hidden
                // names come back from the form and view state, so rebinding here would discard
                // the user's choices before the save handler reads them.
                if (!Page.IsPostBack)
                {
                    BindImage();
                    BindAllRadioButton();
                    BindRadioButtonSettingValue();
                    // The admin check also runs only on first load; view state keeps the panel
                    // hidden on later postbacks.
                    bool isAdmin = MasterSettingStatus();
                    if (!isAdmin)
                    {
                        pnlBlogRollEdit.Visible = false;
                    }
                }
            }
            catch (Exception ex)
            {
                base.ProcessException(ex);
            }
        }
        public bool MasterSettingStatus()
        {
            bool status = false;
            // The role name is taken from index 3 of the system roles array and checked with the
            // ASP.NET role provider for the current user name.
            string adminRole = SystemSetting.SYSTEM_ROLES[3];
            if (System.Web.Security.Roles.IsUserInRole(GetUsername, adminRole))
            {
                status = true;
            }
            return status;
        }
        private void BindImage()
        {
            imbSaveBlogRoll.ImageUrl = GetTemplateImageUrl("imgsave.png", true);
        }
        private void BindAllRadioButton()
        {
            BindRadioButtonList(rdoGeneral);
            BindRadioButtonList(rdoPost);
            BindRadioButtonList(rdoComment);
            BindRadioButtonList(rdoSearch);
            BindRadioButtonList(rdoRecentPost);
            BindRadioButtonList(rdoRecentComment);
            BindRadioButtonList(rdoTag);
            BindRadioButtonList(rdoCategory);
            BindRadioButtonList(rdoArchive);
            BindRadioButtonList(rdoBlogger);
            BindRadioButtonList(rdoBlogRoll);
            BindRadioButtonList(rdoTemplate);
            BindRadioButtonList(rdoRSS);
            BindRadioButtonList(rdoRelatedPost);
            BindRadioButtonList(rdoRatingController);
        }
        /// <summary>
        /// Items take their text from Value and their value from Key, so the keys must be "1" and
        /// "0" for GetValue and GetSelectedValue to line up with them.
        /// </summary>
        private void BindRadioButtonList(RadioButtonList rdo)
        {
            rdo.DataTextField = "Value";
            rdo.DataValueField = "Key";
            rdo.DataSource = BlogList.YESNO();
            rdo.DataBind();
        }
        /// <summary>
        /// Each row returned for the portal is matched by its trimmed name. Names not listed below
        /// are skipped, and features with no row keep an empty hidden field and no selection.
        /// </summary>
        private void BindRadioButtonSettingValue()
        {
            try
            {
                ISingleResult<sp_BlogSettingGetAllByPortalIDResult> settingValue = dbBlog.sp_BlogSettingGetAllByPortalID(GetPortalID);
                foreach (sp_BlogSettingGetAllByPortalIDResult s in settingValue)
                {
                    switch (s.SettingName.Trim())
                    {
                        case "General":
                            // The cast to bool throws if IsActive is null; the catch then stops
                            // the remaining rows from binding.
                            rdoGeneral.SelectedValue = GetValue((bool)s.IsActive);
                            // The untrimmed name from the database is stored here, and AddSetting
                            // sends it back as the key for this feature.
                            hdfGeneral.Value = s.SettingName;
                            break;
                        case "Post":
                            rdoPost.SelectedValue = GetValue((bool)s.IsActive);
                            hdfPost.Value = s.SettingName;
                            // The portal ID is kept in view state only when a Post row exists.
                            ViewState["PortalID"] = s.PortalID;
                            break;
                        case "Comment":
                            rdoComment.SelectedValue = GetValue((bool)s.IsActive);
                            hdfComment.Value = s.SettingName;
                            break;
                        case "Search":
                            rdoSearch.SelectedValue = GetValue((bool)s.IsActive);
                            hdfSearch.Value = s.SettingName;
                            break;
                        case "RecentPost":
                            rdoRecentPost.SelectedValue = GetValue((bool)s.IsActive);
                            hdfRecentPost.Value = s.SettingName;
                            break;
                        case "RecentComment":
                            rdoRecentComment.SelectedValue = GetValue((bool)s.IsActive);
                            hdfRecentComment.Value = s.SettingName;
                            break;
                        case "Tag":
                            rdoTag.SelectedValue = GetValue((bool)s.IsActive);
                            hdfTag.Value = s.SettingName;
                            break;
                        case "Category":
                            rdoCategory.SelectedValue = GetValue((bool)s.IsActive);
                            hdfCategory.Value = s.SettingName;
                            break;
                        case "Archive":
                            rdoArchive.SelectedValue = GetValue((bool)s.IsActive);
                            hdfArchive.Value = s.SettingName;
                            break;
                        case "Blogger":
                            rdoBlogger.SelectedValue = GetValue((bool)s.IsActive);
                            hdfBlogger.Value = s.SettingName;
                            break;
                        case "BlogRoll":
                            rdoBlogRoll.SelectedValue = GetValue((bool)s.IsActive);
                            hdfBlogRoll.Value = s.SettingName;
                            break;
                        case "Template":
                            rdoTemplate.SelectedValue = GetValue((bool)s.IsActive);
                            hdfTemplate.Value = s.SettingName;
                            break;
                        case "RSS":
                            rdoRSS.SelectedValue = GetValue((bool)s.IsActive);
                            hdfRSS.Value = s.SettingName;
                            break;
                        case "RelatedPost":
                            rdoRelatedPost.SelectedValue = GetValue((bool)s.IsActive);
                            hdfRelatedPost.Value = s.SettingName;
                            break;
                        case "RatingController":
                            rdoRatingController.SelectedValue = GetValue((bool)s.IsActive);
                            hdfRatingController.Value = s.SettingName;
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
        /// Maps the stored flag to the radio key: true becomes "1" and false becomes "0".
        /// </summary>
        private string GetValue(bool enabled)
        {
            string value = "0";
            if (enabled) value = "1";
            return value;
        }
        protected void imbSaveBlogRoll_Click(object sender, ImageClickEventArgs e)
        {
            SaveSetting();
        }
        #region "Save Setting"
        private void SaveSetting()
        {
            try
            {
                // Count() counts the rows the procedure returns, so zero rows means the portal has
                // no settings yet.
                int settingCount = dbBlog.sp_BlogSettingCount(GetPortalID).Count();
                // The flag picks insert on the first save and update after that, always passing
                // the same fifteen settings.
                if (settingCount == 0)
                {
                    AddSetting(true);
                }
                else
                {
                    AddSetting(false);
                }
                ShowMessage(SageMessageTitle.Success.ToString(), SageMessage.GetSageModuleLocalMessageByVertualPath("Modules/Blog/ModuleLocalText", "MasterSetting"), "", SageMessageType.Success);
                // Passing false means the redirect does not end the request with a thread abort.
                // The reload then takes the first-load path and rebinds from the saved values.
                Response.Redirect(Request.RawUrl, false);
            }
            catch (Exception ex)
            {
                base.ProcessException(ex);
            } 
        }
        /// <summary>
        /// Each call pairs the feature name kept in its hidden field with the radio choice; a name
        /// left empty on load is still sent as is.
        /// </summary>
        private void AddSetting(bool insert) {
			dbBlog.sp_BlogSettingAdd(GetPortalID, hdfGeneral.Value, GetSelectedValue(rdoGeneral), GetUsername, insert);
			dbBlog.sp_BlogSettingAdd(GetPortalID, hdfPost.Value, GetSelectedValue(rdoPost), GetUsername, insert);
			dbBlog.sp_BlogSettingAdd(GetPortalID, hdfComment.Value, GetSelectedValue(rdoComment), GetUsername, insert);
			dbBlog.sp_BlogSettingAdd(GetPortalID, hdfSearch.Value, GetSelectedValue(rdoSearch), GetUsername, insert);
			dbBlog.sp_BlogSettingAdd(GetPortalID, hdfRecentPost.Value, GetSelectedValue(rdoRecentPost), GetUsername, insert);
			dbBlog.sp_BlogSettingAdd(GetPortalID, hdfRecentComment.Value, GetSelectedValue(rdoRecentComment), GetUsername, insert);
			dbBlog.sp_BlogSettingAdd(GetPortalID, hdfTag.Value, GetSelectedValue(rdoTag), GetUsername, insert);
			dbBlog.sp_BlogSettingAdd(GetPortalID, hdfCategory.Value, GetSelectedValue(rdoCategory), GetUsername, insert);
			dbBlog.sp_BlogSettingAdd(GetPortalID, hdfArchive.Value, GetSelectedValue(rdoArchive), GetUsername, insert);
			dbBlog.sp_BlogSettingAdd(GetPortalID, hdfBlogger.Value, GetSelectedValue(rdoBlogger), GetUsername, insert);
			dbBlog.sp_BlogSettingAdd(GetPortalID, hdfBlogRoll.Value, GetSelectedValue(rdoBlogRoll), GetUsername, insert);
			dbBlog.sp_BlogSettingAdd(GetPortalID, hdfTemplate.Value, GetSelectedValue(rdoTemplate), GetUsername, insert);
			dbBlog.sp_BlogSettingAdd(GetPortalID, hdfRSS.Value, GetSelectedValue(rdoRSS), GetUsername, insert);
			dbBlog.sp_BlogSettingAdd(GetPortalID, hdfRelatedPost.Value, GetSelectedValue(rdoRelatedPost), GetUsername, insert);
			dbBlog.sp_BlogSettingAdd(GetPortalID, hdfRatingController.Value, GetSelectedValue(rdoRatingController), GetUsername, insert);
		}
        /// <summary>
        /// Only "1" counts as enabled, so a list with no selection is saved as disabled.
        /// </summary>
        private bool GetSelectedValue(RadioButtonList rdo)
        {
            bool status = false;
            if (rdo.SelectedValue == "1") 
            {
                status = true;
            }
            return status;
        }
        #endregion
    }
}
