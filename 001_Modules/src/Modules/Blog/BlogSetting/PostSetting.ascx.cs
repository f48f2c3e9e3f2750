/*
 * Edits a blog's post settings for one portal and module, stored as key/value rows that hang off
 * the "Post" setting ID. On the first request Page_Load fills the radio lists and drop-downs from
 * BlogList. ShowHidePanes then loads the stored values into the controls and records each
 * setting's key in a matching hidden field. On every request ShowHidePanes also hides the
 * accordion panes whose panels are disabled, including those in the two child settings controls.
 * Saving chooses between updating and inserting all values, depending on whether any values exist
 * yet, and writes each control's value under the key held in its hidden field.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using FentaTix.Web;
using AjaxControlToolkit.HTMLEditor;

namespace FentaTix.Modules.Blog.BlogSetting
{
    public partial class BlogPostSetting : BaseAdministrationUserControl
    {
        #region Private declarations
        /// <summary>
        /// Shared by the load query and by the insert and update calls made while saving.
        /// </summary>
        BlogDataContext dbBlog = new BlogDataContext(SystemSetting.FentaTixConnectionString);
        /// <summary>
        /// Parsed from SageUserModuleID in Page_Load and again in ShowHidePanes. Every procedure
        /// call scopes its settings to this module.
        /// </summary>
        int UserModuleID = 0;
        #endregion
        #region Events
        #region Page_Load event
        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                UserModuleID = int.Parse(SageUserModuleID);
                // The child settings controls receive the module ID as a string before
                // ShowHidePanes runs their own status checks.
                RecentPostSetting1.SageUserModuleID = UserModuleID.ToString();
                RelatedPostSetting1.SageUserModuleID = UserModuleID.ToString();
                if (!IsPostBack)
                {
                    // BindControl must run before ShowHidePanes. InitializeControl sets
                    // SelectedValue on these lists, and that only works once their items are
                    // bound.
                    BindControl();
                }
                // Runs on every request, including postbacks, so panel and pane visibility is
                // worked out again each time.
                ShowHidePanes();
            }
            catch (Exception ex)
            {
                ProcessException(ex);
            }           
        }
        #endregion
        #region Save Button
        protected void imbSavePostSetting_Click(object sender, ImageClickEventArgs e)
        {
            // Page.IsValid is false if any validator on the page failed; in that case nothing is
            // saved and no message is shown.
            if (Page.IsValid)
            {
                try
                {
                    SavePostSetting();
                }
                catch (Exception ex)
                {
                    ProcessException(ex);
                }
            }
        }
        #endregion
        #endregion
        #region User defined functions
        #region ShowHidePanes
        /// <summary>
        /// Each accordion pane is hidden when its panel is hidden, and the main panel is hidden
        /// only when all three panels are. For example, if posts are enabled but related and recent
        /// posts are disabled, only AccordionPost stays visible.
        /// </summary>
        public void ShowHidePanes()
        {
            UserModuleID = int.Parse(SageUserModuleID);
            // GetTabStatus may hide pnlPostSetting, and the check just below depends on that
            // result.
            GetTabStatus();
            if (!pnlPostSetting.Visible)
            {
                AccordionPost.Visible = false;
            }
            RelatedPostSetting1.GetTabStatus(UserModuleID);
            // The child control must contain a Panel with this ID, because its Visible flag is
            // read directly.
            Panel pnlrel = (Panel)RelatedPostSetting1.FindControl("pnlBlogRelatedPostSetting");
            if (!pnlrel.Visible)
            {
                AccordionRelatedPost.Visible = false;
            }
            RecentPostSetting1.GetTabStatus(UserModuleID);
            Panel pnlrec = (Panel)RecentPostSetting1.FindControl("pnlBlogRecentPostSetting");
            if (!pnlrec.Visible)
            {
                AccordionRecentPost.Visible = false;
            }
            if (!pnlPostSetting.Visible && !pnlrel.Visible && !pnlrec.Visible)
            {
                pnlMainPost.Visible = false;
            }
        }
        #endregion
        #region Bind Controls
        /// <summary>
        /// The data source is bound with its Key field as the value and its Value field as the
        /// text, so whatever BlogList.Question returns must expose Key and Value.
        /// </summary>
        private void BindRadioButton(RadioButtonList rdo)
        {
            rdo.DataValueField = "Key";
            rdo.DataTextField = "Value";
            rdo.DataSource = BlogList.Question();
            rdo.DataBind();
        }
        private void BindEditorDropDown()
        {
            ddlEditorType.DataValueField = "Key";
            ddlEditorType.DataTextField = "Value";
            ddlEditorType.DataSource = BlogList.PostEditorType();
            ddlEditorType.DataBind();
        }
        private void BindDescriptionDropDown()
        {
            ddlDescription.DataValueField = "Key";
            ddlDescription.DataTextField = "Value";
            ddlDescription.DataSource = BlogList.Description();
            ddlDescription.DataBind();
        }
        /// <summary>
        /// The eight radio lists share one choice source, while the editor type and description
        /// drop-downs each have their own.
        /// </summary>
        private void BindControl()
        {
            BindRadioButton(rdoAllowDocumentUpload);
            BindRadioButton(rdoAllowImageUpload);
            BindRadioButton(rdoAllowVideoUpload);
            BindRadioButton(rdoDisplayAuthorOnListing);
            BindRadioButton(rdoDisplayBookMark);
            BindRadioButton(rdoDisplayCategoryOnListing);
            BindRadioButton(rdoDisplayDateOnListing);
            BindRadioButton(rdoDisplayTagsOnListing);
            BindEditorDropDown();
            BindDescriptionDropDown();
            imbSavePostSetting.ImageUrl = GetTemplateImageUrl("imgsave.png", true);
        }
        #region GetTabStatus
        private void GetTabStatus()
        {
            bool postEnabled = false;
            BlogClass blogclass = new BlogClass();
            // On the same BlogClass instance, this check comes before the PortalID and
            // BlogSettingID reads below, and those reads supply the arguments to
            // InitializeControl.
            postEnabled = blogclass.GetTabStatus(GetPortalID, UserModuleID, "Post");
            if (postEnabled)
            {
                // Stored values are loaded only on the first request, so a postback keeps what the
                // user entered instead of overwriting it.
                if (!IsPostBack)
                {
                    InitializeControl(blogclass.PortalID, blogclass.BlogSettingID);
                }
            }
            else
            {
                // Hiding this panel causes ShowHidePanes to hide AccordionPost as well.
                pnlPostSetting.Visible = false;
            }
        }
        #endregion
        #region Initialize Control
        private void InitializeControl(int portalID, int blogSettingID)
        {
            try
            {
                // Returns the saved key/value rows for this portal, setting ID and module. If no
                // rows come back, the controls keep their defaults and the hidden fields stay
                // empty.
                var sp = dbBlog.sp_BlogGetSettingKeyValueBySettingID(portalID, blogSettingID, UserModuleID);
                foreach (sp_BlogGetSettingKeyValueBySettingIDResult r in sp)
                {
                    // Keys are trimmed so padded keys still match. Rows with a key not listed here
                    // are ignored.
                    switch (r.SettingKey.Trim())
                    {
                        case "AllowDocumentUpload":
                            // Assigning a value that is not among the bound items makes the
                            // ASP.NET list throw, and the catch below then stops loading the
                            // remaining rows.
                            rdoAllowDocumentUpload.SelectedValue = r.SettingValue;
                            // The hidden field keeps the exact key that was loaded, and
                            // SavePostSetting writes the edited value back under that key.
                            hdfAllowDocumentUpload.Value = r.SettingKey;
                            break;
                        case "AllowImageUpload":
                            rdoAllowImageUpload.SelectedValue = r.SettingValue;
                            hdfAllowImageUpload.Value = r.SettingKey;
                            break;
                        case "AllowVideoUpload":
                            rdoAllowVideoUpload.SelectedValue = r.SettingValue;
                            hdfAllowVideoUpload.Value = r.SettingKey;
                            break;
                        case "BookMarkScript":
                            edtBookMarkScript.Content = r.SettingValue;
                            hdfBookMarkScript.Value = r.SettingKey;
                            break;
                        case "DefaultPostCategory":
                            txtDefaultCategory.Text = r.SettingValue;
                            hdfDefaultCategory.Value = r.SettingKey;
                            break;
                        case "DisplayAuthorOnListing":
                            rdoDisplayAuthorOnListing.SelectedValue = r.SettingValue;
                            hdfDisplayAuthorOnListing.Value = r.SettingKey;
                            break;
                        case "DisplayBookMark":
                            rdoDisplayBookMark.SelectedValue = r.SettingValue;
                            hdfDisplayBookMark.Value = r.SettingKey;
                            break;
                        case "DisplayCategoryOnListing":
                            rdoDisplayCategoryOnListing.SelectedValue = r.SettingValue;
                            hdfDisplayCategoryOnListing.Value = r.SettingKey;
                            break;
                        case "DisplayDateOnListing":
                            rdoDisplayDateOnListing.SelectedValue = r.SettingValue;
                            hdfDisplayDateOnListing.Value = r.SettingKey;
                            break;
                        case "DisplayShortDescription":
                            ddlDescription.SelectedValue = r.SettingValue;
                            hdfDescription.Value = r.SettingKey;
                            break;
                        case "DisplayTagsOnListing":
                            rdoDisplayTagsOnListing.SelectedValue = r.SettingValue;
                            hdfDisplayTagsOnListing.Value = r.SettingKey;
                            break;
                        case "DocumentType":
                            txtDocumentType.Text = r.SettingValue;
                            hdfDocumentType.Value = r.SettingKey;
                            break;
                        case "EditorType":
                            ddlEditorType.SelectedValue = r.SettingValue;
                            hdfEditorType.Value = r.SettingKey;
                            break;
                        case "ImageType":
                            txtImageType.Text = r.SettingValue;
                            hdfImageType.Value = r.SettingKey;
                            break;
                        case "MaxDocumentSizeKB":
                            txtMaxDocumentSize.Text = r.SettingValue;
                            hdfMaxDocumentSize.Value = r.SettingKey;
                            break;
                        case "MaxImageSizeKB":
                            txtMaxImageSize.Text = r.SettingValue;
                            hdfMaxImageSize.Value = r.SettingKey;
                            break;
                        case "MaxImageHeight":
                            txtMaxImageHeight.Text = r.SettingValue;
                            hdfMaxImageHeight.Value = r.SettingKey;
                            break;
                        case "MaxImageWidth":
                            txtMaxImageWidth.Text = r.SettingValue;
                            hdfMaxImageWidth.Value = r.SettingKey;
                            break;
                        case "MaxVideoSizeKB":
                            txtVideoSize.Text = r.SettingValue;
                            hdfVideoSize.Value = r.SettingKey;
                            break;
                        case "MultilineHeight":
                            txtMultilineHeight.Text = r.SettingValue;
                            hdfMultilineHeight.Value = r.SettingKey;
                            break;
                        case "NumberOfCharacters":
                            txtNumChar.Text = r.SettingValue;
                            hdfNumChar.Value = r.SettingKey;
                            break;
                        case "NumberofPostInBlog":
                            // "0" is the stored form of unlimited. For "0" the checkbox is ticked
                            // and the text box is left empty; for "20" the box stays unticked and
                            // shows 20.
                            if (r.SettingValue == "0")
                            {
                                chkUnlimited.Checked = true;
                            }
                            else
                            {
                                txtNumofPost.Text = r.SettingValue;
                            }
                            hdfNumofPost.Value = r.SettingKey;
                            break;
                        case "NumberOfPostPerPage":
                            txtNumOfPostPage.Text = r.SettingValue;
                            hdfNumOfPostPage.Value = r.SettingKey;
                            break;
                        case "ReadMorePageName":
                            txtReadMorePage.Text = r.SettingValue;
                            hdfReadMorePage.Value = r.SettingKey;
                            break;
                        case "ReadMoreText":
                            txtReadMoreLinkText.Text = r.SettingValue;
                            hdfReadMoreLinkText.Value = r.SettingKey;
                            break;
                        case "VideoType":
                            txtVideoType.Text = r.SettingValue;
                            hdfVideoType.Value = r.SettingKey;
                            break;
                        // VideoHeight and VideoWidth have no hidden field, so SavePostSetting
                        // writes them under literal key names.
                        case "VideoHeight":
                            txtVideoHeight.Text = r.SettingValue;
                            break;
                        case "VideoWidth":
                            txtVideoWidth.Text = r.SettingValue;
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                ProcessException(ex);
            }
        }
        #endregion
        #region Save Post Setting
        /// <summary>
        /// Turns the unlimited checkbox and the count box into one stored string. If the box is
        /// ticked, the result is "0". If the box is unticked and the text is "25", the result is
        /// "25". If the box is unticked and the text is blank or whitespace, the result is "0".
        /// Non-blank text is returned untrimmed, so " 25 " is stored as " 25 ".
        /// </summary>
        private string GetNumberOfPostValue()
        {
            string value = string.Empty;            
            if (chkUnlimited.Checked)
            {
                value = "0";
            }
            else
            {
                value = txtNumofPost.Text;
            }
            if (!chkUnlimited.Checked && txtNumofPost.Text.Trim() == "")
            {
                value = "0";
            }
            return value;
        }
        
        /// <summary>
        /// If no "Post" setting ID is found (id of 0 or less), nothing is written and no message
        /// appears.
        /// </summary>
        private void SavePostSetting()
        {
            BlogClass blog = new BlogClass();
            int id = 0;
            id = blog.GetBlogSettingIDbyName(GetPortalID, "Post");
            if (id > 0)
            {
                string postnum = GetNumberOfPostValue();
                int count = 0;
                // The count of existing values for this portal, setting ID and module decides the
                // path for all 28 settings together. If any values exist, all 28 are updated; if
                // none exist, all 28 are inserted.
                count = blog.GetBlogSettingValuesByID(GetPortalID, id, UserModuleID);
                if (count > 0)
                {
                    UpdateSetting(hdfAllowDocumentUpload.Value, rdoAllowDocumentUpload.SelectedValue, id);
                    UpdateSetting(hdfAllowImageUpload.Value, rdoAllowImageUpload.SelectedValue, id);
                    UpdateSetting(hdfAllowVideoUpload.Value, rdoAllowVideoUpload.SelectedValue, id);
                    UpdateSetting(hdfDescription.Value, ddlDescription.SelectedValue, id);
                    UpdateSetting(hdfDisplayAuthorOnListing.Value, rdoDisplayAuthorOnListing.SelectedValue, id);
                    UpdateSetting(hdfDisplayBookMark.Value, rdoDisplayBookMark.SelectedValue, id);
                    UpdateSetting(hdfDisplayCategoryOnListing.Value, rdoDisplayCategoryOnListing.SelectedValue, id);
                    UpdateSetting(hdfDisplayDateOnListing.Value, rdoDisplayDateOnListing.SelectedValue, id);
                    UpdateSetting(hdfDisplayTagsOnListing.Value, rdoDisplayTagsOnListing.SelectedValue, id);
                    UpdateSetting(hdfBookMarkScript.Value, edtBookMarkScript.Content, id);
                    UpdateSetting(hdfDefaultCategory.Value, txtDefaultCategory.Text, id);
                    UpdateSetting(hdfDocumentType.Value, txtDocumentType.Text, id);
                    UpdateSetting(hdfEditorType.Value, ddlEditorType.SelectedValue, id);
                    UpdateSetting(hdfImageType.Value, txtImageType.Text, id);
                    UpdateSetting(hdfMaxDocumentSize.Value, txtMaxDocumentSize.Text, id);
                    UpdateSetting(hdfMaxImageHeight.Value, txtMaxImageHeight.Text, id);
                    UpdateSetting(hdfMaxImageSize.Value, txtMaxImageSize.Text, id);
                    UpdateSetting(hdfMaxImageWidth.Value, txtMaxImageWidth.Text, id);
                    UpdateSetting(hdfMultilineHeight.Value, txtMultilineHeight.Text, id);
                    UpdateSetting(hdfNumChar.Value, txtNumChar.Text, id);
                    // postnum was computed once above, so the update and insert paths store the
                    // same value.
                    UpdateSetting(hdfNumofPost.Value, postnum, id);
                    UpdateSetting(hdfNumOfPostPage.Value, txtNumOfPostPage.Text, id);
                    UpdateSetting(hdfReadMoreLinkText.Value, txtReadMoreLinkText.Text, id);
                    UpdateSetting(hdfReadMorePage.Value, txtReadMorePage.Text, id);
                    UpdateSetting(hdfVideoSize.Value, txtVideoSize.Text, id);
                    UpdateSetting(hdfVideoType.Value, txtVideoType.Text, id);
                    // Literal keys are used here, matching the VideoHeight and VideoWidth cases in
                    // InitializeControl.
                    UpdateSetting("VideoHeight", txtVideoHeight.Text, id);
                    UpdateSetting("VideoWidth", txtVideoWidth.Text, id);
                }
                else
                {
                    InsertSetting(hdfAllowDocumentUpload.Value, rdoAllowDocumentUpload.SelectedValue, id);
                    InsertSetting(hdfAllowImageUpload.Value, rdoAllowImageUpload.SelectedValue, id);
                    InsertSetting(hdfAllowVideoUpload.Value, rdoAllowVideoUpload.SelectedValue, id);
                    InsertSetting(hdfDescription.Value, ddlDescription.SelectedValue, id);
                    InsertSetting(hdfDisplayAuthorOnListing.Value, rdoDisplayAuthorOnListing.SelectedValue, id);
                    InsertSetting(hdfDisplayBookMark.Value, rdoDisplayBookMark.SelectedValue, id);
                    InsertSetting(hdfDisplayCategoryOnListing.Value, rdoDisplayCategoryOnListing.SelectedValue, id);
                    InsertSetting(hdfDisplayDateOnListing.Value, rdoDisplayDateOnListing.SelectedValue, id);
                    InsertSetting(hdfDisplayTagsOnListing.Value, rdoDisplayTagsOnListing.SelectedValue, id);
                    InsertSetting(hdfBookMarkScript.Value, edtBookMarkScript.Content, id);
                    InsertSetting(hdfDefaultCategory.Value, txtDefaultCategory.Text, id);
                    InsertSetting(hdfDocumentType.Value, txtDocumentType.Text, id);
                    InsertSetting(hdfEditorType.Value, ddlEditorType.SelectedValue, id);
                    InsertSetting(hdfImageType.Value, txtImageType.Text, id);
                    InsertSetting(hdfMaxDocumentSize.Value, txtMaxDocumentSize.Text, id);
                    InsertSetting(hdfMaxImageHeight.Value, txtMaxImageHeight.Text, id);
                    InsertSetting(hdfMaxImageSize.Value, txtMaxImageSize.Text, id);
                    InsertSetting(hdfMaxImageWidth.Value, txtMaxImageWidth.Text, id);
                    InsertSetting(hdfMultilineHeight.Value, txtMultilineHeight.Text, id);
                    InsertSetting(hdfNumChar.Value, txtNumChar.Text, id);
                    InsertSetting(hdfNumofPost.Value, postnum, id);
                    InsertSetting(hdfNumOfPostPage.Value, txtNumOfPostPage.Text, id);
                    InsertSetting(hdfReadMoreLinkText.Value, txtReadMoreLinkText.Text, id);
                    InsertSetting(hdfReadMorePage.Value, txtReadMorePage.Text, id);
                    InsertSetting(hdfVideoSize.Value, txtVideoSize.Text, id);
                    InsertSetting(hdfVideoType.Value, txtVideoType.Text, id);
                    InsertSetting("VideoHeight", txtVideoHeight.Text, id);
                    InsertSetting("VideoWidth", txtVideoWidth.Text, id);
                }
                // Reached after either path finishes. If a write throws, the exception goes to the
                // click handler's ProcessException, this message is skipped, and the values
                // written before the failure remain stored.
                ShowMessage(SageMessageTitle.Information.ToString(), SageMessage.GetSageModuleLocalMessageByVertualPath("Modules/Blog/ModuleLocalText", "PostSetting"), "", SageMessageType.Success);
            }
        }

        /// <summary>
        /// Adds one key/value row under the given setting ID for this module and portal, recording
        /// the current user name. Any exception is rethrown unchanged to the caller.
        /// </summary>
        private void InsertSetting(string settingName, string settingValue, int blogSettingid)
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

        /// <summary>
        /// Changes the stored value for one key under the given setting ID for this module and
        /// portal, recording the current user name. Any exception is rethrown unchanged to the
        /// caller.
        /// </summary>
        private void UpdateSetting(string settingName, string settingValue, int blogSettingid)
        {
            try
            {
                dbBlog.sp_BlogSettingValueUpdate(blogSettingid, UserModuleID, settingName, settingValue, GetUsername, GetPortalID);
            }
            catch (Exception)
            {
                throw;
            }
        }
        #endregion
        #endregion
        #endregion
    }
}
