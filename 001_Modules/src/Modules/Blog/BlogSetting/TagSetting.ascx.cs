/*
 * Lets an administrator view and save a blog module's tag settings: whether tags show, their
 * title, the field they are ordered by and the sort direction. On first load three lists are
 * bound; then, if the Tag tab is enabled, the saved key/value pairs fill the controls, and hidden
 * fields record each loaded key. Saving resolves the Tag setting id, makes one insert-or-update
 * decision and writes all four values in turn, then shows a success message.
 */
using System;
using System.Data.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using FentaTix.Web;

namespace FentaTix.Modules.Blog.BlogSetting
{
    public partial class TagSetting : BaseAdministrationUserControl
    {
        BlogDataContext dbBlog = new BlogDataContext(SystemSetting.FentaTixConnectionString);
        int UserModuleID = 0;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Both the list binding and the setting lookup depend on this id, and the parse throws
            // if the id is not numeric.
            UserModuleID = int.Parse(SageUserModuleID);
            if (!IsPostBack)
            {
                // The yes/no, order-by and order lists are filled here, before GetTabStatus can
                // select saved values in them.
                BindControl();
            }
            GetTabStatus(UserModuleID);
        }

        protected void imbSaveTagSetting_Click(object sender, ImageClickEventArgs e)
        {
            if (Page.IsValid)
            {
                try
                {
                    SaveTagSetting();
                }
                catch (Exception ex)
                {
                    ProcessException(ex);
                }
            }
        }

        /// <summary>
        /// Binds a list with each item's value taken from the data's Key and its text from its
        /// Value.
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
            BindList(rdoShowTags, BlogList.Question());
            BindList(ddlTagOrderBy, BlogList.TagDisplay());
            BindList(ddlTagOrder, BlogList.TagOrder());
            imbSaveTagSetting.ImageUrl = GetTemplateImageUrl("imgsave.png", true);
        }

        public void GetTabStatus(int userModuleID)
        {
            UserModuleID = userModuleID;
            BlogClass blogclass = new BlogClass();
            // When the tab is enabled, the call also supplies the portal id and Tag setting id
            // read below. Otherwise the panel is hidden and nothing loads.
            if (blogclass.GetTabStatus(GetPortalID, UserModuleID, "Tag"))
            {
                if (!IsPostBack)
                {
                    InitializeControl(blogclass.PortalID, blogclass.BlogSettingID);
                }
            }
            else
            {
                pnlBlogtagSetting.Visible = false;
            }
        }

        private void InitializeControl(int portalID, int blogSettingID)
        {
            try
            {
                ISingleResult<sp_BlogGetSettingKeyValueBySettingIDResult> result = dbBlog.sp_BlogGetSettingKeyValueBySettingID(portalID, blogSettingID, UserModuleID);
                foreach (sp_BlogGetSettingKeyValueBySettingIDResult entry in result)
                {
                    // Keys are compared after trimming, and unmatched keys are ignored. The hidden
                    // fields store the key as returned and later supply the setting names for the
                    // save.
                    switch (entry.SettingKey.Trim())
                    {
                        case "ShowTags":
                            rdoShowTags.SelectedValue = entry.SettingValue;
                            hdfShowTags.Value = entry.SettingKey;
                            break;
                        case "TagsTitle":
                            txtTagsTitle.Text = entry.SettingValue;
                            hdfTagsTitle.Value = entry.SettingKey;
                            break;
                        case "TagOrderBy":
                            // An order-by value that is missing from the bound list throws. The
                            // catch below reports it, and the entries that follow are not applied.
                            ddlTagOrderBy.SelectedValue = entry.SettingValue;
                            hdfTagOrderBy.Value = entry.SettingKey;
                            break;
                        case "TagOrder":
                            ddlTagOrder.SelectedValue = entry.SettingValue;
                            hdfTagOrder.Value = entry.SettingKey;
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                ProcessException(ex);
            }
        }

        private void SaveTagSetting()
        {
            BlogClass blog = new BlogClass();
            int blogSettingID = blog.GetBlogSettingIDbyName(GetPortalID, "Tag");
            // Only a positive Tag setting id leads to writes and the success message.
            if (blogSettingID > 0)
            {
                // The count of existing values for this module decides the operation for all four
                // values: for example, 4 means four updates and 0 means four inserts.
                bool update = blog.GetBlogSettingValuesByID(GetPortalID, blogSettingID, UserModuleID) > 0;
                SaveSetting(update, hdfShowTags.Value, rdoShowTags.SelectedValue, blogSettingID);
                SaveSetting(update, hdfTagsTitle.Value, txtTagsTitle.Text, blogSettingID);
                SaveSetting(update, hdfTagOrderBy.Value, ddlTagOrderBy.SelectedValue, blogSettingID);
                SaveSetting(update, hdfTagOrder.Value, ddlTagOrder.SelectedValue, blogSettingID);
                ShowMessage(SageMessageTitle.Information.ToString(),
                              SageMessage.GetSageModuleLocalMessageByVertualPath("Modules/Blog/ModuleLocalText", "TagSetting"),
                              "",
                              SageMessageType.Success);
            }
        }

        /// <summary>
        /// Sends the update procedure when values already exist and the insert procedure otherwise,
        /// tagging each row with the module id, the current user name and the portal.
        /// </summary>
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
