/*
 * Edits the recent-comment settings of one module instance. On the first request Page_Load binds
 * the radio list from BlogList.Question. GetTabStatus then loads four stored settings into the
 * inputs and keeps each setting's key in a hidden field. Saving looks up the RecentComment setting
 * ID, then updates all four rows if values already exist for this module, or inserts them if not.
 * Each value is written under the key held in its hidden field.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using FentaTix.Web;

namespace FentaTix.Modules.Blog.BlogSetting
{
    public partial class RecentComment : BaseAdministrationUserControl
    {
        BlogDataContext dbBlog = new BlogDataContext(SystemSetting.FentaTixConnectionString);
        
        /// <summary>
        /// Set from SageUserModuleID on every request before anything reads it; the insert and
        /// update calls also use it.
        /// </summary>
        private int UserModuleID = 0;
        protected void Page_Load(object sender, EventArgs e)
        {
            // A non-numeric SageUserModuleID makes int.Parse throw FormatException here, outside
            // any try block.
            UserModuleID = int.Parse(SageUserModuleID);
            if (!IsPostBack)
            {
                // Binding has to come before GetTabStatus below, because InitializeControl sets
                // rdoShowComment.SelectedValue, which needs the items to exist.
                BindShowRecentComment();
                imbSaveCommentSetting.ImageUrl = GetTemplateImageUrl("imgsave.png", true);
            }
            GetTabStatus(UserModuleID);
        }
        private void BindShowRecentComment()
        {
            rdoShowComment.DataValueField = "Key";
            rdoShowComment.DataTextField = "Value";
            rdoShowComment.DataSource = BlogList.Question();
            rdoShowComment.DataBind();
        }
        /// <summary>
        /// When the tab is off, the settings panel is hidden on every request. Stored values fill
        /// the inputs only on the first request, so posted edits are not overwritten.
        /// </summary>
        public void GetTabStatus(int userModuleID)
        {
            bool blnStatus = false;
            BlogClass blogclass = new BlogClass();
            blnStatus = blogclass.GetTabStatus(GetPortalID, userModuleID, "RecentComment");
            if (blnStatus)
            {
                if (!IsPostBack)
                {
                    InitializeControl(blogclass.PortalID, blogclass.BlogSettingID);
                }
            }
            else
            {
                pnlBlogCommentSetting.Visible = false;
            }
        }   

        private void InitializeControl(int portalID, int blogSettingID)
        {
            try
            {
                var lstRecentSetting = dbBlog.sp_BlogGetSettingKeyValueBySettingID(portalID, blogSettingID, UserModuleID);
                foreach (var objRecentSetting in lstRecentSetting)
                {
                    // Each case puts the value in its input and the key itself in a hidden field,
                    // so the save writes back under the same key that was read. A SelectedValue
                    // not among the bound items throws, and the catch ends the loop early.
                    switch (objRecentSetting.SettingKey.Trim())
                    {
                        case "NumberOfRecentComment":
                            txtNumberOfComment.Text= objRecentSetting.SettingValue;
                            hdfNumberOfComment.Value = objRecentSetting.SettingKey;
                            break;
                        case "RecentCommentsAssumptionDays":
                            txtAssumeThreadAsNew.Text = objRecentSetting.SettingValue;
                            hdfAssumeThreadAsNew.Value = objRecentSetting.SettingKey;
                            break;
                        case "RecentCommentTitle":
                            txtCommentTitle.Text = objRecentSetting.SettingValue;
                            hdfCommentTitle.Value = objRecentSetting.SettingKey;
                            break;
                        case "ShowRecentComment":
                            rdoShowComment.SelectedValue = objRecentSetting.SettingValue;
                            hdfShowComment.Value = objRecentSetting.SettingKey;
                            break;
                        
                    }
                }
            }
            catch (Exception ex)
            {
                ProcessException(ex);
            }
        }

        protected void imbSaveCommentSetting_Click(object sender, ImageClickEventArgs e)
        {
            if (Page.IsValid)
            {
                try
                {
                    SaveRecentCommentSetting();
                }
                catch (Exception ex)
                {
                    ProcessException(ex);
                }
            }
        }
        private void SaveRecentCommentSetting()
        {
            BlogClass blog = new BlogClass();
            int blogSettingId = 0;
            // A result of 0 or less means no setting definition was found; then nothing is saved
            // and no message is shown.
            blogSettingId = blog.GetBlogSettingIDbyName(GetPortalID, "RecentComment");
            if (blogSettingId > 0)
            {
                int count = 0;
                // Example: on the first save for a module the count is 0, so four inserts run;
                // after that it is above 0 and the same four rows are updated.
                count = blog.GetBlogSettingValuesByID(GetPortalID, blogSettingId, UserModuleID);
                if (count > 0)
                {
                    UpdateSetting(hdfAssumeThreadAsNew.Value, txtAssumeThreadAsNew.Text, blogSettingId);
                    UpdateSetting(hdfNumberOfComment.Value, txtNumberOfComment.Text, blogSettingId);
                    UpdateSetting(hdfCommentTitle.Value, txtCommentTitle.Text, blogSettingId);
                    UpdateSetting(hdfShowComment.Value, rdoShowComment.SelectedValue, blogSettingId);
                }
                else
                {
                    InsertSetting(hdfAssumeThreadAsNew.Value, txtAssumeThreadAsNew.Text, blogSettingId);
                    InsertSetting(hdfNumberOfComment.Value, txtNumberOfComment.Text, blogSettingId);
                    InsertSetting(hdfCommentTitle.Value, txtCommentTitle.Text, blogSettingId);
                    InsertSetting(hdfShowComment.Value, rdoShowComment.SelectedValue, blogSettingId);
                }
                // Shown after either branch; an exception from any write skips it and reaches the
                // catch in imbSaveCommentSetting_Click.
                ShowMessage(SageMessageTitle.Information.ToString(), SageMessage.GetSageModuleLocalMessageByVertualPath("Modules/Blog/ModuleLocalText", "RecentCommentSetting"), "", SageMessageType.Success);

            }
        }

        /// <summary>
        /// Passes the current username and portal along with the key and value; exceptions
        /// propagate unchanged to the caller.
        /// </summary>
        private void InsertSetting(string settingName,string settingValue,int blogSettingid)
        {
            try
            {
                dbBlog.sp_BlogSettingValueInsert(blogSettingid, UserModuleID, settingName, settingValue, GetUsername, GetPortalID);
            }
            catch (Exception)
            {
                throw;
            }
        }
        private void UpdateSetting(string settingName, string settingValue, int blogSettingid)
        {
            try
            {
                dbBlog.sp_BlogSettingValueUpdate (blogSettingid, UserModuleID, settingName, settingValue, GetUsername, GetPortalID);
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}
