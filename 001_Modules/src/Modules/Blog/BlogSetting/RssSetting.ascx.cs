/*
 * Lets an administrator view and save a blog module's RSS settings: whether the feed is shown and
 * how many items it carries. On first load the yes/no list is bound, and then, if the RSS tab is
 * enabled, the saved values fill the controls, with hidden fields recording the key loaded for
 * each one. The save button writes both values back through a single insert-or-update decision.
 */
using System;
using System.Data.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using FentaTix.Web;

namespace FentaTix.Modules.Blog.BlogSetting
{
    public partial class RssSetting : BaseAdministrationUserControl
    {
        BlogDataContext dbBlog = new BlogDataContext(SystemSetting.FentaTixConnectionString);
        int UserModuleID = 0;

        protected void Page_Load(object sender, EventArgs e)
        {
            // The parse throws on a null or non-numeric id; GetTabStatus below parses the same id
            // again on its own.
            UserModuleID = int.Parse(SageUserModuleID);
            if (!IsPostBack)
            {
                // The yes/no items have to be bound before InitializeControl selects the saved
                // value.
                BindControl();
            }
            GetTabStatus();
        }

        protected void imbSaveRssSetting_Click(object sender, ImageClickEventArgs e)
        {
            if (Page.IsValid)
            {
                try
                {
                    SaveRssSetting();
                }
                catch (Exception ex)
                {
                    ProcessException(ex);
                }
            }
        }

        /// <summary>
        /// Any list control is bound the same way: each item's value comes from the data's Key and
        /// its text from its Value.
        /// </summary>
        private void BindList(ListControl list, object dataSource)
        {
            list.DataValueField = "Key";
            list.DataTextField = "Value";
            list.DataSource = dataSource;
            list.DataBind();
        }

        private void BindControl()
        {
            BindList(rdoShowRSS, BlogList.Question());
            imbSaveRssSetting.ImageUrl = GetTemplateImageUrl("imgsave.png", true);
        }

        public void GetTabStatus()
        {
            UserModuleID = int.Parse(SageUserModuleID);
            BlogClass blogclass = new BlogClass();
            // A true result also leaves the portal id and RSS setting id on blogclass for
            // InitializeControl to use. A false result hides the whole panel.
            if (blogclass.GetTabStatus(GetPortalID, UserModuleID, "RSS"))
            {
                if (!IsPostBack)
                {
                    InitializeControl(blogclass.PortalID, blogclass.BlogSettingID);
                }
            }
            else
            {
                pnlRssSetting.Visible = false;
            }
        }

        private void InitializeControl(int portalID, int blogSettingID)
        {
            try
            {
                ISingleResult<sp_BlogGetSettingKeyValueBySettingIDResult> result = dbBlog.sp_BlogGetSettingKeyValueBySettingID(portalID, blogSettingID, UserModuleID);
                foreach (sp_BlogGetSettingKeyValueBySettingIDResult entry in result)
                {
                    // Matching uses the trimmed key, while the hidden field stores the key
                    // untrimmed for use as the setting name on save.
                    switch (entry.SettingKey.Trim())
                    {
                        case "ShowRSS":
                            // A saved value that matches no bound option makes this setter throw.
                            // The exception lands in the catch, and later entries are skipped.
                            rdoShowRSS.SelectedValue = entry.SettingValue;
                            hdfShowRSS.Value = entry.SettingKey;
                            break;
                        case "NumberOfFeed":
                            txtNumberOfFeed.Text = entry.SettingValue;
                            hdfNumberOfFeed.Value = entry.SettingKey;
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                ProcessException(ex);
            }
        }

        private void SaveRssSetting()
        {
            BlogClass blog = new BlogClass();
            int blogSettingID = blog.GetBlogSettingIDbyName(GetPortalID, "RSS");
            // When the RSS setting id is not positive, the method saves nothing and shows no
            // message.
            if (blogSettingID > 0)
            {
                // If any value already exists for this module, both settings are updated;
                // otherwise both are inserted.
                bool update = blog.GetBlogSettingValuesByID(GetPortalID, blogSettingID, UserModuleID) > 0;
                SaveSetting(update, hdfShowRSS.Value, rdoShowRSS.SelectedValue, blogSettingID);
                SaveSetting(update, hdfNumberOfFeed.Value, txtNumberOfFeed.Text, blogSettingID);
                ShowMessage(SageMessageTitle.Information.ToString(),
                              SageMessage.GetSageModuleLocalMessageByVertualPath("Modules/Blog/ModuleLocalText", "RssSetting"),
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
