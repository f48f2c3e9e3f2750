/*
 * Shows and saves the blog's comment settings for one user module. On the first load the choice
 * lists are bound. ShowHidePanes then asks BlogClass whether the "Comment" category is active. If
 * it is, InitializeControl fills each field from the stored values and keeps each setting's key in
 * a matching hidden field; if it is not, the whole panel is hidden. Saving writes every field back
 * under the key held in its hidden field, updating when the module already has values and
 * inserting otherwise.
 */
using System;
using System.Data.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using FentaTix.Web;

namespace FentaTix.Modules.Blog.BlogSetting
{
    public partial class CommentSetting : BaseAdministrationUserControl
    {
        /// <summary>
        /// One data context per instance of this control, used for both reads and writes.
        /// </summary>
        BlogDataContext dbBlog = new BlogDataContext(SystemSetting.FentaTixConnectionString);
        /// <summary>
        /// Parsed from SageUserModuleID on each load; InitializeControl and SaveSetting read it.
        /// </summary>
        int UserModuleID = 0;

        protected void Page_Load(object sender, EventArgs e)
        {
            // SageUserModuleID must hold an integer; otherwise int.Parse throws.
            UserModuleID = int.Parse(SageUserModuleID);
            if (!IsPostBack)
            {
                // The lists are bound before ShowHidePanes sets their SelectedValue, so each
                // stored value can find its item; on postback the items come back from view state.
                BindControl();
            }
            // Runs on postbacks too, so the panel stays hidden whenever the category is off.
            ShowHidePanes();
        }

        protected void imbSaveCommentSetting_Click(object sender, ImageClickEventArgs e)
        {
            // Nothing is saved when a validator on the page fails; an error while saving goes to
            // ProcessException instead of the page.
            if (Page.IsValid)
            {
                try
                {
                    SaveCommentSetting();
                }
                catch (Exception ex)
                {
                    ProcessException(ex);
                }
            }
        }

        /// <summary>
        /// Each item takes its value from the pair's Key and its text from the pair's Value.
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
            BindList(ddlCommentEditor, BlogList.EditorType());
            BindList(ddlCommentorAllowed, BlogList.AllowedUser());
            // The seven radio lists all share the items of BlogList.Question().
            BindList(rdoDisplayCaptcha, BlogList.Question());
            BindList(rdoDisplaySubscribeComment, BlogList.Question());
            BindList(rdoDisplayComment, BlogList.Question());
            BindList(rdoIsCommentModerated, BlogList.Question());
            BindList(rdoEmailNotificationOnNewComment, BlogList.Question());
            BindList(rdoEnableNestedComment, BlogList.Question());
            BindList(rdoFormatEmotion, BlogList.Question());
            BindList(ddlDisplayCommentsAtTop, BlogList.FirstDisplay());
            imbSaveCommentSetting.ImageUrl = GetTemplateImageUrl("imgsave.png", true);
        }

        public void ShowHidePanes()
        {
            // Parsed again here, so the method does not depend on Page_Load having run first.
            UserModuleID = int.Parse(SageUserModuleID);
            BlogClass blogclass = new BlogClass();
            // Besides the answer, GetTabStatus sets blogclass.PortalID and BlogSettingID, which
            // say where the values are read from.
            if (blogclass.GetTabStatus(GetPortalID, UserModuleID, "Comment"))
            {
                if (!IsPostBack)
                {
                    // The fields are filled on the first request only; after that they keep the
                    // user's input across postbacks.
                    InitializeControl(blogclass.PortalID, blogclass.BlogSettingID);
                }
            }
            else
            {
                pnlMainComment.Visible = false;
            }
        }

        private void InitializeControl(int portalID, int blogSettingID)
        {
            try
            {
                // When the portal has no category of its own, these values may come from portal
                // 0's category, as GetTabStatus decides.
                ISingleResult<sp_BlogGetSettingKeyValueBySettingIDResult> result = dbBlog.sp_BlogGetSettingKeyValueBySettingID(portalID, blogSettingID, UserModuleID);
                foreach (sp_BlogGetSettingKeyValueBySettingIDResult entry in result)
                {
                    // Stored keys are trimmed before matching; a key with no case here is ignored.
                    switch (entry.SettingKey.Trim())
                    {
                        case "CloseCommentAfter":
                            txtCloseCommentAfter.Text = entry.SettingValue;
                            // The hidden field keeps the key name, which SaveSetting later uses as
                            // the setting name; a key not returned here leaves its field as the
                            // markup set it, and that is the name that gets saved.
                            hdfCloseCommentAfter.Value = entry.SettingKey;
                            break;
                        case "CommentEditor":
                            // A stored value that is not among the bound items makes this throw,
                            // and the remaining entries are not read.
                            ddlCommentEditor.SelectedValue = entry.SettingValue;
                            hdfCommentEditor.Value = entry.SettingKey;
                            break;
                        case "CommentorAllowed":
                            ddlCommentorAllowed.SelectedValue = entry.SettingValue;
                            hdfCommentorAllowed.Value = entry.SettingKey;
                            break;
                        case "DisplayCaptcha":
                            rdoDisplayCaptcha.SelectedValue = entry.SettingValue;
                            hdfDisplayCaptcha.Value = entry.SettingKey;
                            break;
                        case "DisplaySubscribeComment":
                            rdoDisplaySubscribeComment.SelectedValue = entry.SettingValue;
                            hdfDisplaySubscribeComment.Value = entry.SettingKey;
                            break;
                        case "DisplayComment":
                            rdoDisplayComment.SelectedValue = entry.SettingValue;
                            hdfDisplayComment.Value = entry.SettingKey;
                            break;
                        case "MaxNumberOfCommentRootLevel":
                            txtMaxNumberOfCommentRootLevel.Text = entry.SettingValue;
                            hdfMaxNumberOfCommentRootLevel.Value = entry.SettingKey;
                            break;
                        case "MaxNumberOfCommentDeepLevel":
                            txtMaxNumberOfCommentDeepLevel.Text = entry.SettingValue;
                            hdfMaxNumberOfCommentDeepLevel.Value = entry.SettingKey;
                            break;
                        case "IsCommentModerated":
                            rdoIsCommentModerated.SelectedValue = entry.SettingValue;
                            hdfIsCommentModerated.Value = entry.SettingKey;
                            break;
                        case "ModerateCommentIfNumberOfLinks":
                            txtModerateCommentIfNumberOfLinks.Text = entry.SettingValue;
                            hdfModerateCommentIfNumberOfLinks.Value = entry.SettingKey;
                            break;
                        case "ModerateIfCommentContains":
                            txtModerateIfCommentContains.Text = entry.SettingValue;
                            hdfModerateIfCommentContains.Value = entry.SettingKey;
                            break;
                        case "EmailNotificationOnNewComment":
                            rdoEmailNotificationOnNewComment.SelectedValue = entry.SettingValue;
                            hdfEmailNotificationOnNewComment.Value = entry.SettingKey;
                            break;
                        case "RemoveIfCommentContains":
                            txtRemoveIfCommentContains.Text = entry.SettingValue;
                            hdfRemoveIfCommentContains.Value = entry.SettingKey;
                            break;
                        case "EnableNestedComment":
                            rdoEnableNestedComment.SelectedValue = entry.SettingValue;
                            hdfEnableNestedComment.Value = entry.SettingKey;
                            break;
                        case "FormatEmotion":
                            rdoFormatEmotion.SelectedValue = entry.SettingValue;
                            hdfFormatEmotion.Value = entry.SettingKey;
                            break;
                        case "DisplayCommentsAtTop":
                            ddlDisplayCommentsAtTop.SelectedValue = entry.SettingValue;
                            hdfDisplayCommentsAtTop.Value = entry.SettingKey;
                            break;
                        case "BlackListIfCommentContains":
                            txtBlackListIfCommentContains.Text = entry.SettingValue;
                            hdfBlackListIfCommentContains.Value = entry.SettingKey;
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                ProcessException(ex);
            }
        }

        private void SaveCommentSetting()
        {
            BlogClass blog = new BlogClass();
            // Saving targets the portal's own "Comment" category; when there is none (0), nothing
            // is saved and no message is shown.
            int blogSettingID = blog.GetBlogSettingIDbyName(GetPortalID, "Comment");
            if (blogSettingID > 0)
            {
                // One count decides for all seventeen settings: if the module has any value saved,
                // every one is updated, otherwise every one is inserted.
                bool update = blog.GetBlogSettingValuesByID(GetPortalID, blogSettingID, UserModuleID) > 0;
                // Each value is saved under the key kept in its hidden field at first load; if a
                // write throws, the ones after it are skipped.
                SaveSetting(update, hdfCloseCommentAfter.Value, txtCloseCommentAfter.Text, blogSettingID);
                SaveSetting(update, hdfCommentEditor.Value, ddlCommentEditor.SelectedValue, blogSettingID);
                SaveSetting(update, hdfCommentorAllowed.Value, ddlCommentorAllowed.SelectedValue, blogSettingID);
                SaveSetting(update, hdfDisplayCaptcha.Value, rdoDisplayCaptcha.SelectedValue, blogSettingID);
                SaveSetting(update, hdfDisplaySubscribeComment.Value, rdoDisplaySubscribeComment.SelectedValue, blogSettingID);
                SaveSetting(update, hdfDisplayComment.Value, rdoDisplayComment.SelectedValue, blogSettingID);
                SaveSetting(update, hdfMaxNumberOfCommentRootLevel.Value, txtMaxNumberOfCommentRootLevel.Text, blogSettingID);
                SaveSetting(update, hdfMaxNumberOfCommentDeepLevel.Value, txtMaxNumberOfCommentDeepLevel.Text, blogSettingID);
                SaveSetting(update, hdfIsCommentModerated.Value, rdoIsCommentModerated.SelectedValue, blogSettingID);
                SaveSetting(update, hdfModerateCommentIfNumberOfLinks.Value, txtModerateCommentIfNumberOfLinks.Text, blogSettingID);
                SaveSetting(update, hdfModerateIfCommentContains.Value, txtModerateIfCommentContains.Text, blogSettingID);
                SaveSetting(update, hdfEmailNotificationOnNewComment.Value, rdoEmailNotificationOnNewComment.SelectedValue, blogSettingID);
                SaveSetting(update, hdfRemoveIfCommentContains.Value, txtRemoveIfCommentContains.Text, blogSettingID);
                SaveSetting(update, hdfEnableNestedComment.Value, rdoEnableNestedComment.SelectedValue, blogSettingID);
                SaveSetting(update, hdfFormatEmotion.Value, rdoFormatEmotion.SelectedValue, blogSettingID);
                SaveSetting(update, hdfDisplayCommentsAtTop.Value, ddlDisplayCommentsAtTop.SelectedValue, blogSettingID);
                SaveSetting(update, hdfBlackListIfCommentContains.Value, txtBlackListIfCommentContains.Text, blogSettingID);
                // The confirmation text is read by the key "CommentSetting" from the module's
                // local text file, and shows only after every write has returned.
                ShowMessage(SageMessageTitle.Information.ToString(),
                              SageMessage.GetSageModuleLocalMessageByVertualPath("Modules/Blog/ModuleLocalText", "CommentSetting"),
                              "",
                              SageMessageType.Success);
            }
        }

        private void SaveSetting(bool update, string settingName, string settingValue, int blogSettingid)
        {
            // Both procedures also receive the signed-in user's name and the current portal.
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
