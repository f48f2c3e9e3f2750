/*
 * Lets an administrator view and save a blog module's general settings: title, contact e-mail and
 * date format. On first load the date-format list is bound, and then, if the General tab is
 * enabled for this module, the saved key/value pairs are read into the controls. While loading,
 * each hidden field stores the setting key that came with its control's value. Saving looks up the
 * General setting id, decides once whether to insert or update, and writes each control's value
 * under the key held in its hidden field.
 */
using System;
using System.Data.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using FentaTix.Web;

namespace FentaTix.Modules.Blog.BlogSetting
{
    public partial class GeneralSetting : BaseAdministrationUserControl
    {
        /// <summary>
        /// One data context is created per control instance and serves both the reads and the
        /// writes below.
        /// </summary>
        BlogDataContext dbBlog = new BlogDataContext(SystemSetting.FentaTixConnectionString);
        /// <summary>
        /// Holds 0 until Page_Load parses the module id; loading and saving both scope rows by this
        /// value.
        /// </summary>
        int UserModuleID = 0;

        protected void Page_Load(object sender, EventArgs e)
        {
            // int.Parse throws when the id is null or not numeric, and it does so before anything
            // else on the page runs.
            UserModuleID = int.Parse(SageUserModuleID);
            if (!IsPostBack)
            {
                // The date-format items must exist before InitializeControl sets SelectedValue, so
                // binding runs first.
                BindControl();
            }
            ShowHidePanes(UserModuleID);
        }

        protected void imbSaveGeneralSetting_Click(object sender, ImageClickEventArgs e)
        {
            if (Page.IsValid)
            {
                try
                {
                    SaveGeneralSetting();
                }
                catch (Exception ex)
                {
                    ProcessException(ex);
                }
            }
        }

        private void BindControl()
        {
            ddlDateFormat.DataValueField = "Key";
            ddlDateFormat.DataTextField = "Value";
            ddlDateFormat.DataSource = BlogList.DateFormat();
            ddlDateFormat.DataBind();
            imbSaveGeneralSetting.ImageUrl = GetTemplateImageUrl("imgsave.png", true);
        }

        public void ShowHidePanes(int userModuleID)
        {
            UserModuleID = userModuleID;
            BlogClass blogclass = new BlogClass();
            // GetTabStatus also fills blogclass.PortalID and BlogSettingID, which are read right
            // after it. On postback the controls already hold the posted values, so they are not
            // reloaded.
            if (blogclass.GetTabStatus(GetPortalID, userModuleID, "General"))
            {
                if (!IsPostBack)
                {
                    InitializeControl(blogclass.PortalID, blogclass.BlogSettingID);
                }
            }
            else
            {
                pnlGeneralMain.Visible = false;
            }
        }

        private void InitializeControl(int portalID, int blogSettingID)
        {
            try
            {
                ISingleResult<sp_BlogGetSettingKeyValueBySettingIDResult> result = dbBlog.sp_BlogGetSettingKeyValueBySettingID(portalID, blogSettingID, UserModuleID);
                foreach (sp_BlogGetSettingKeyValueBySettingIDResult entry in result)
                {
                    // Keys are trimmed only for matching, and keys with no case are ignored. The
                    // hidden field keeps the key exactly as returned, and the save writes it back
                    // under that name.
                    switch (entry.SettingKey.Trim())
                    {
                        case "BlogTitle":
                            txtBlogTitle.Text = entry.SettingValue;
                            hdfBlogTitle.Value = entry.SettingKey;
                            break;
                        case "BlogEmail":
                            txtBlogEmail.Text = entry.SettingValue;
                            hdfBlogEmail.Value = entry.SettingKey;
                            break;
                        case "DateFormat":
                            // Setting a value that is not among the bound date formats throws. The
                            // catch below then skips every remaining entry.
                            ddlDateFormat.SelectedValue = entry.SettingValue;
                            hdfDateFormat.Value = entry.SettingKey;
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                ProcessException(ex);
            }
        }

        private void SaveGeneralSetting()
        {
            BlogClass blog = new BlogClass();
            int blogSettingID = blog.GetBlogSettingIDbyName(GetPortalID, "General");
            // When no General setting id is found (0 or less), nothing is written and no message
            // appears.
            if (blogSettingID > 0)
            {
                // The choice is made once for all three values: if 3 values already exist for this
                // module, each one is updated; with 0, each one is inserted.
                bool update = blog.GetBlogSettingValuesByID(GetPortalID, blogSettingID, UserModuleID) > 0;
                SaveSetting(update, hdfBlogTitle.Value, txtBlogTitle.Text, blogSettingID);
                SaveSetting(update, hdfBlogEmail.Value, txtBlogEmail.Text, blogSettingID);
                SaveSetting(update, hdfDateFormat.Value, ddlDateFormat.SelectedValue, blogSettingID);
                ShowMessage(SageMessageTitle.Information.ToString(),
                              SageMessage.GetSageModuleLocalMessageByVertualPath("Modules/Blog/ModuleLocalText", "GeneralSetting"),
                              "",
                              SageMessageType.Success);
            }
        }

        private void SaveSetting(bool update, string settingName, string settingValue, int blogSettingid)
        {
            if (update)
            {
                dbBlog.sp_BlogSettingValueUpdate(blogSettingid, UserModuleID, settingName, settingValue, GetUsername, GetPortalID);
            }
            else
            {
                dbBlog.sp_BlogSettingValueInsert(blogSettingid, UserModuleID, settingName, settingValue, GetUsername, GetPortalID);
            }
        }
    }
}
