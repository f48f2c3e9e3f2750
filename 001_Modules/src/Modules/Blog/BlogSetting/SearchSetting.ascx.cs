/*
 * Edits and saves the search settings of a blog module instance. On first load every yes/no radio
 * list is bound to the same key/value list. If the Search tab is enabled, each setting row from
 * the key/value procedure then fills its matching input, and its setting key is kept in a paired
 * hidden field. On a valid save, the control looks up the Search setting id, updates or inserts
 * all sixteen values with the keys held in the hidden fields, then shows a localized confirmation.
 * When the tab is off, the panel is hidden on every request.
 */
using System;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using FentaTix.Web;

namespace FentaTix.Modules.Blog.BlogSetting
{
    public class SearchSetting : BaseAdministrationUserControl
    {
        /// <summary>
        /// Each setting has a label, an input (a radio list or a text box) and a hidden field that
        /// carries the setting key from load to save.
        /// </summary>
        protected Panel pnlSearchSetting;
        protected Label lblDisplaySearch;
        protected RadioButtonList rdoShowSearch;
        protected HiddenField hdfShowSearch;
        protected Label lblSearchTitle;
        protected RadioButtonList rdoSearchTitle;
        protected HiddenField hdfSearchTitle;
        protected Label lblSearchShortDesc;
        protected RadioButtonList rdoSearchShortDesc;
        protected HiddenField hdfSearchShortDesc;
        protected Label lblSearchLongDesc;
        protected RadioButtonList rdoSearchLongDesc;
        protected HiddenField hdfSearchLongDesc;
        protected Label lblSearchComment;
        protected RadioButtonList rdoSearchComment;
        protected HiddenField hdfSearchComment;
        protected Label lblSearchCategory;
        protected RadioButtonList rdoSearchCategory;
        protected HiddenField hdfSearchCategory;
        protected Label lblSearchTag;
        protected RadioButtonList rdoSearchTag;
        protected HiddenField hdfSearchTag;
        protected Label lblNumSearchPerPage;
        protected TextBox txtNumSearchPerPage;
        /// <summary>
        /// These validators decide Page.IsValid, which the save handler checks before writing
        /// anything.
        /// </summary>
        protected RequiredFieldValidator rfvNumPost;
        protected RegularExpressionValidator revNumSearch;
        protected HiddenField hdfNumSearchPerPage;
        protected Label lblSearchButtonText;
        protected TextBox txtSearchButtonText;
        protected HiddenField hdfSearchButtonText;
        protected Label lblSearchFieldText;
        protected TextBox txtSearchFieldText;
        protected HiddenField hdfSearchFieldText;
        protected Label lblShowDescription;
        protected RadioButtonList rdoShowDescription;
        protected HiddenField hdfShowDescription;
        protected Label lblNumChar;
        protected TextBox txtNumChar;
        protected RequiredFieldValidator rfvnumchar;
        protected RegularExpressionValidator RegularExpressionValidator1;
        protected HiddenField hdfNumChar;
        protected Label lblShowCategory;
        protected RadioButtonList rdoShowCategory;
        protected HiddenField hdfShowCategory;
        protected Label lblShowTags;
        protected RadioButtonList rdoShowTags;
        protected HiddenField hdfShowTags;
        protected Label lblShowType;
        protected RadioButtonList rdoShowType;
        protected HiddenField hdfShowType;
        protected Label lblShowUrl;
        protected RadioButtonList rdoShowUrl;
        protected HiddenField hdfShowUrl;
        protected HiddenField hdfSearchCondition;
        protected ImageButton imbSaveSearchSetting;
        protected Label lblSaveSearch;

        /// <summary>
        /// One data context per control instance, used for both loading and saving.
        /// </summary>
        BlogDataContext dbBlog = new BlogDataContext(SystemSetting.FentaTixConnectionString);
        /// <summary>
        /// Parsed from SageUserModuleID on every load; every setting procedure call here uses it.
        /// </summary>
        int UserModuleID = 0;

        protected void Page_Load(object sender, EventArgs e)
        {
            // This must run first, because GetTabStatus and the save path both use UserModuleID; a
            // non-numeric id throws here, outside any catch.
            UserModuleID = int.Parse(SageUserModuleID);
            // Lists are bound and values are loaded only on the first request; on postback, view
            // state keeps them, and binding again would replace the user's choices.
            if (!IsPostBack)
            {
                BindControl();
                imbSaveSearchSetting.ImageUrl = GetTemplateImageUrl("imgsave.png", true);
            }
            // Runs on every request so the panel is hidden on postbacks too; it loads stored
            // values only when the request is not a postback.
            GetTabStatus(UserModuleID);
        }
        /// <summary>
        /// Every radio list gets the same Question list, showing each entry's Value and posting its
        /// Key, so stored settings must equal those keys to be selected.
        /// </summary>
        private void BindRadioButton(RadioButtonList rdo)
        {
            rdo.DataValueField = "Key";
            rdo.DataTextField = "Value";
            rdo.DataSource = BlogList.Question();
            rdo.DataBind();
        }

        /// <summary>
        /// Must run before InitializeControlValue, because a stored value can only be selected once
        /// the list items exist.
        /// </summary>
        private void BindControl()
        {
            BindRadioButton(rdoSearchCategory);
            BindRadioButton(rdoSearchComment);
            BindRadioButton(rdoSearchLongDesc);
            BindRadioButton(rdoSearchShortDesc);
            BindRadioButton(rdoSearchTag);
            BindRadioButton(rdoSearchTitle);
            BindRadioButton(rdoShowCategory);
            BindRadioButton(rdoShowDescription);
            BindRadioButton(rdoShowSearch);
            BindRadioButton(rdoShowTags);
            BindRadioButton(rdoShowType);
            BindRadioButton(rdoShowUrl);
        }

        //Check for Setting Tab Status..
        public void GetTabStatus(int userModuleID)
        {
            bool status = false;
            BlogClass objBlog = new BlogClass();
            status = objBlog.GetTabStatus(GetPortalID, userModuleID, "Search");
            if (status)
            {
                if (!IsPostBack)
                {
                    InitializeControlValue(objBlog.PortalID, objBlog.BlogSettingID);
                }
            }
            else
            {
                // With the tab off, nothing is loaded and the whole settings panel is hidden.
                pnlSearchSetting.Visible = false;
            }
        }

        //Initializing the content..
        private void InitializeControlValue(int portalID, int blogSettingID)
        {
            try
            {
                var result = dbBlog.sp_BlogGetSettingKeyValueBySettingID(portalID, blogSettingID, UserModuleID);
                foreach (sp_BlogGetSettingKeyValueBySettingIDResult item in result)
                {
                    // The trimmed key picks which input receives the value; keys not listed here
                    // are ignored.
                    switch (item.SettingKey.Trim())
                    {
                        case "DisplaySearch":
                            // Setting Text on a list control selects the item with that value, the
                            // same as the SelectedValue assignments further down. A value not
                            // among the bound items throws, and the catch below passes it to
                            // ProcessException.
                            rdoShowSearch.Text = item.SettingValue;
                            // The hidden field stores the key, not the value, so the save writes
                            // back under the same key name.
                            hdfShowSearch.Value = item.SettingKey;
                            break;                        
                        case "NumberOfCharacter":
                            // Text boxes take the stored value as raw text; the validators check
                            // it only when the form is saved.
                            txtNumChar.Text = item.SettingValue;
                            hdfNumChar.Value = item.SettingKey;
                            break;
                        case "NumberOfSearchedResultPerPage":
                            txtNumSearchPerPage.Text = item.SettingValue;
                            hdfNumSearchPerPage.Value = item.SettingKey;
                            break;
                        case "SearchButtonText":
                            txtSearchButtonText.Text = item.SettingValue;
                            hdfSearchButtonText.Value = item.SettingKey;
                            break;
                        case "SearchFieldText":
                            txtSearchFieldText.Text = item.SettingValue;
                            hdfSearchFieldText.Value = item.SettingKey;
                            break;
                        case "ShowCategory":
                            rdoShowCategory.Text = item.SettingValue;
                            hdfShowCategory.Value = item.SettingKey;
                            break;
                        case "ShowDescription":
                            rdoShowDescription.Text = item.SettingValue;
                            hdfShowDescription.Value = item.SettingKey;
                            break;
                        case "ShowTags":
                            rdoShowTags.Text = item.SettingValue;
                            hdfShowTags.Value = item.SettingKey;
                            break;
                        case "ShowType":
                            rdoShowType.Text = item.SettingValue;
                            hdfShowType.Value = item.SettingKey;
                            break;
                        case "ShowUrl":
                            rdoShowUrl.Text = item.SettingValue;
                            hdfShowUrl.Value = item.SettingKey;
                            break;
                        case "SearchComment":
                            rdoSearchComment.SelectedValue = item.SettingValue;
                            hdfSearchComment.Value = item.SettingKey;
                            break;
                        case "SearchTitle":
                            rdoSearchTitle.SelectedValue = item.SettingValue;
                            hdfSearchTitle.Value = item.SettingKey;
                            break;
                        case "SearchShortDesc":
                            rdoSearchShortDesc.SelectedValue = item.SettingValue;
                            hdfSearchShortDesc.Value = item.SettingKey;
                            break;
                        case "SearchLongDesc":
                            rdoSearchLongDesc.SelectedValue = item.SettingValue;
                            hdfSearchLongDesc.Value = item.SettingKey;
                            break;
                        case "SearchCategory":
                            rdoSearchCategory.SelectedValue = item.SettingValue;
                            hdfSearchCategory.Value = item.SettingKey;
                            break;
                        case "SearchTag":
                            rdoSearchTag.SelectedValue = item.SettingValue;
                            hdfSearchTag.Value = item.SettingKey;
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                ProcessException(ex);
            }
        }

        protected void imbSaveSearchSetting_Click(object sender, ImageClickEventArgs e)
        {
            // Saves only when the required and pattern validators all pass; otherwise the form
            // stays as posted.
            if (Page.IsValid)
            {
                try
                {
                    SaveSearchSetting();
                }
                catch (Exception ex)
                {
                    ProcessException(ex);
                }
            }
        }

        private void SaveSearchSetting()
        {
            BlogClass objBlog = new BlogClass();
            int blogSettingId = 0;
            // The setting id is found by name; zero or less means no Search setting exists, and
            // then nothing is saved and no message is shown.
            blogSettingId = objBlog.GetBlogSettingIDbyName(GetPortalID, "Search");
            if (blogSettingId > 0)
            {
                int count = 0;
                // A count above zero means this module already has rows for the setting, so each
                // value is updated; otherwise all of them are inserted.
                count = objBlog.GetBlogSettingValuesByID(GetPortalID, blogSettingId, UserModuleID);
                if (count > 0)
                {
                    // Each call pairs the key from a hidden field filled at load time with the
                    // text box text or the selected radio value.
                    UpdateSetting(hdfNumChar.Value, txtNumChar.Text, blogSettingId);
                    UpdateSetting(hdfNumSearchPerPage.Value, txtNumSearchPerPage.Text, blogSettingId);
                    UpdateSetting(hdfSearchButtonText.Value, txtSearchButtonText.Text, blogSettingId);
                    UpdateSetting(hdfSearchCategory.Value, rdoSearchCategory.SelectedValue, blogSettingId);
                    UpdateSetting(hdfSearchComment.Value, rdoSearchComment.SelectedValue, blogSettingId);
                    UpdateSetting(hdfSearchFieldText.Value, txtSearchFieldText.Text, blogSettingId);
                    UpdateSetting(hdfSearchLongDesc.Value, rdoSearchLongDesc.SelectedValue, blogSettingId);
                    UpdateSetting(hdfSearchShortDesc.Value, rdoSearchShortDesc.SelectedValue, blogSettingId);
                    UpdateSetting(hdfSearchTag.Value, rdoSearchTag.SelectedValue, blogSettingId);
                    UpdateSetting(hdfSearchTitle.Value, rdoSearchTitle.SelectedValue, blogSettingId);
                    UpdateSetting(hdfShowCategory.Value, rdoShowCategory.SelectedValue, blogSettingId);
                    UpdateSetting(hdfShowDescription.Value, rdoShowDescription.SelectedValue, blogSettingId);
                    UpdateSetting(hdfShowSearch.Value, rdoShowSearch.SelectedValue, blogSettingId);
                    UpdateSetting(hdfShowTags.Value, rdoShowTags.SelectedValue, blogSettingId);
                    UpdateSetting(hdfShowType.Value, rdoShowType.SelectedValue, blogSettingId);
                    UpdateSetting(hdfShowUrl.Value, rdoShowUrl.SelectedValue, blogSettingId);
                }
                else
                {
                    // The insert path writes the same sixteen key and value pairs as the update
                    // path above.
                    InsertSetting(hdfNumChar.Value, txtNumChar.Text, blogSettingId);
                    InsertSetting(hdfNumSearchPerPage.Value, txtNumSearchPerPage.Text, blogSettingId);
                    InsertSetting(hdfSearchButtonText.Value, txtSearchButtonText.Text, blogSettingId);
                    InsertSetting(hdfSearchCategory.Value, rdoSearchCategory.SelectedValue, blogSettingId);
                    InsertSetting(hdfSearchComment.Value, rdoSearchComment.SelectedValue, blogSettingId);
                    InsertSetting(hdfSearchFieldText.Value, txtSearchFieldText.Text, blogSettingId);
                    InsertSetting(hdfSearchLongDesc.Value, rdoSearchLongDesc.SelectedValue, blogSettingId);
                    InsertSetting(hdfSearchShortDesc.Value, rdoSearchShortDesc.SelectedValue, blogSettingId);
                    InsertSetting(hdfSearchTag.Value, rdoSearchTag.SelectedValue, blogSettingId);
                    InsertSetting(hdfSearchTitle.Value, rdoSearchTitle.SelectedValue, blogSettingId);
                    InsertSetting(hdfShowCategory.Value, rdoShowCategory.SelectedValue, blogSettingId);
                    InsertSetting(hdfShowDescription.Value, rdoShowDescription.SelectedValue, blogSettingId);
                    InsertSetting(hdfShowSearch.Value, rdoShowSearch.SelectedValue, blogSettingId);
                    InsertSetting(hdfShowTags.Value, rdoShowTags.SelectedValue, blogSettingId);
                    InsertSetting(hdfShowType.Value, rdoShowType.SelectedValue, blogSettingId);
                    InsertSetting(hdfShowUrl.Value, rdoShowUrl.SelectedValue, blogSettingId);
                }

                // Reached only after all sixteen calls return; a throw skips the message and goes
                // to the click handler's ProcessException.
                ShowMessage(SageMessageTitle.Information.ToString(), SageMessage.GetSageModuleLocalMessageByVertualPath("Modules/Blog/ModuleLocalText", "SearchSetting"), "", SageMessageType.Alert);
            }
        }

        /// <summary>
        /// Rethrows, so a failure stops the remaining calls and reaches the click handler's catch.
        /// </summary>
        private void InsertSetting(string settingName, string settingValue, int blogSettingid)
        {
            try
            {
                // Each row is stored with the current user name and portal id as well as the
                // module id.
                dbBlog.sp_BlogSettingValueInsert(blogSettingid, UserModuleID, settingName, settingValue, GetUsername, GetPortalID);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Same shape as InsertSetting, calling the update procedure instead.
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
    }
}
