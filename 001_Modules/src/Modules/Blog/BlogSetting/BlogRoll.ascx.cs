/*
 * Lets an administrator view and save the blog-roll settings of one module instance: the title,
 * whether to show the blog roll, the link order and the maximum number of links. Page_Load fills
 * the list controls on the first request. It then asks BlogClass whether the "BlogRoll" tab is
 * enabled, and either loads the stored key/value pairs into the controls or hides the panel. Each
 * loaded key is kept in a hidden field, and the save button reads those keys back to update or
 * insert each value through stored procedures.
 */
using System;
using System.Data.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using FentaTix.Web;

namespace FentaTix.Modules.Blog.BlogSetting
{
    public partial class BlogRoll : BaseAdministrationUserControl
    {
        /// <summary>
        /// One data context per control instance; every stored-procedure call in this class goes
        /// through it.
        /// </summary>
        BlogDataContext dbBlog = new BlogDataContext(SystemSetting.FentaTixConnectionString);
        /// <summary>
        /// Parsed from SageUserModuleID at the start of each request. It scopes every settings read
        /// and write to this module instance, so it must be set before any other method runs.
        /// </summary>
        int UserModuleID = 0;

        #region Event Handler

        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                // int.Parse throws on a missing or non-numeric id; that lands in ProcessException
                // below and the rest of the load is skipped.
                UserModuleID = int.Parse(SageUserModuleID);
                if (!IsPostBack)
                {
                    // Binding only on the first request keeps a postback from rebinding the lists
                    // and wiping the user's choices. It must run before GetTabStatus, because a
                    // stored value can only be selected once the list items exist.
                    BindControl();
                }
                // Runs on every request, so panel visibility is decided again on postbacks, while
                // stored values are loaded only on the first request.
                GetTabStatus(UserModuleID);
            }
            catch (Exception ex)
            {

                ProcessException(ex);
            }
        }

        protected void imbSaveBlogRollOrderSetting_Click(object sender, ImageClickEventArgs e)
        {
            // Nothing is saved unless the page validators pass: the required title and the pattern
            // on the link count.
            if (Page.IsValid)
            {
                try
                {
                    SaveBlogRollSetting();
                }
                catch (Exception ex)
                {
                    ProcessException(ex);
                }
            }
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Both lists store "Key" and show "Value", so the setting values saved later are keys from
        /// these lists.
        /// </summary>
        private void BindControl()
        {
            ddlBlogRollOrder.DataValueField = "Key";
            ddlBlogRollOrder.DataTextField = "Value";

            rdoShowBlogRoll.DataValueField = "Key";
            rdoShowBlogRoll.DataTextField = "Value";

            ddlBlogRollOrder.DataSource = BlogList.TagOrder();
            ddlBlogRollOrder.DataBind();

            rdoShowBlogRoll.DataSource = BlogList.Question();
            rdoShowBlogRoll.DataBind();

            imbSaveBlogRollOrderSetting.ImageUrl = GetTemplateImageUrl("imgsave.png", true);
        }

        public void GetTabStatus(int userModuleID)
        {
            bool status = false;
            BlogClass blogclass = new BlogClass();
            // PortalID and BlogSettingID are read from this same instance afterwards, so this call
            // has to come first.
            status = blogclass.GetTabStatus(GetPortalID, userModuleID, "BlogRoll");
            if (status == true)
            {
                if (!IsPostBack)
                {
                    // Loaded only on the first request, so values the user typed are not
                    // overwritten by stored ones on postback.
                    InitializeControl(blogclass.PortalID, blogclass.BlogSettingID);                   
                }
            }
            else
            {
                pnlBlogRollSetting.Visible = false;
            }
        }

        private void InitializeControl(int portalID, int blogSettingID)
        {
            try
            {
                // Each returned row is one key/value pair for this portal, setting group and
                // module.
                ISingleResult<sp_BlogGetSettingKeyValueBySettingIDResult> result = dbBlog.sp_BlogGetSettingKeyValueBySettingID(portalID, blogSettingID, UserModuleID);
                {
                    foreach (sp_BlogGetSettingKeyValueBySettingIDResult entry in result)
                    {
                        // The key is trimmed only for matching, and unknown keys are ignored. The
                        // hidden field keeps the key as returned, and that exact string becomes
                        // the setting name on save. If a stored value is not among a list's items,
                        // setting SelectedValue throws, and the catch below stops reading the
                        // remaining rows.
                        switch (entry.SettingKey.Trim())
                        {
                            case "BlogRollTitle":
                                txtBlogRollTitle.Text = entry.SettingValue;
                                hdfBlogRollTitle.Value = entry.SettingKey;
                                break;

                            case "DisplayBlogRoll":
                                rdoShowBlogRoll.SelectedValue = entry.SettingValue;
                                hdfShowBlogRoll.Value = entry.SettingKey;
                                break;

                            case "DisplayBlogRollOrder":
                                ddlBlogRollOrder.SelectedValue = entry.SettingValue;
                                hdfBlogRollOrder.Value = entry.SettingKey;
                                break;

                            case "MaxNumberOfLink":
                                // "0" means no limit: the box is ticked and the text box is left
                                // untouched. Any other value, for example "10", fills the text box
                                // and clears the tick.
                                if (entry.SettingValue == "0")
                                {
                                    chkBlogRollMaxNumLink.Checked = true;
                                }
                                else
                                {
                                    txtBlogRollMaxNumLink.Text = entry.SettingValue;
                                    chkBlogRollMaxNumLink.Checked = false;
                                }
                                hdfBlogRollMaxNumLink.Value = entry.SettingKey;                                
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

        /// <summary>
        /// Turns the checkbox and text box pair into the stored limit. Ticked gives "0". Unticked
        /// with "15" gives "15". Unticked with blank or whitespace-only text also gives "0".
        /// Non-blank text is returned as typed, without trimming.
        /// </summary>
        private string GetLimitValue(CheckBox chk, TextBox txt)
        {
            string val = string.Empty;
            if (chk.Checked)
            {
                val = "0";
            }
            else
            {
                val = txt.Text;
            }
            if (chk.Checked == false && txt.Text.Trim() == "")
            {
                val = "0";
            }
            return val;
        }

        private void SaveBlogRollSetting()
        {
            BlogClass blog = new BlogClass();
            int blogSettingID = 0;
            // A result of zero or less means no such setting group exists; then nothing is written
            // and no message appears.
            blogSettingID = blog.GetBlogSettingIDbyName(GetPortalID, "BlogRoll");
            if (blogSettingID > 0)
            {
                string val = string.Empty;
                val = GetLimitValue(chkBlogRollMaxNumLink, txtBlogRollMaxNumLink);
                int count = 0;
                // If any values are already stored for this module, all four are updated;
                // otherwise all four are inserted.
                count = blog.GetBlogSettingValuesByID(GetPortalID, blogSettingID, UserModuleID);
                if (count > 0)
                {
                    // Setting names come from the hidden fields filled in InitializeControl. Each
                    // call runs on its own: if one throws, the later ones are skipped, earlier
                    // writes stay, and the click handler reports the error.
                    UpdateSetting(hdfBlogRollTitle.Value, txtBlogRollTitle.Text, blogSettingID);
                    UpdateSetting(hdfShowBlogRoll.Value, rdoShowBlogRoll.SelectedValue, blogSettingID);
                    UpdateSetting(hdfBlogRollOrder.Value, ddlBlogRollOrder.SelectedValue, blogSettingID);
                    UpdateSetting(hdfBlogRollMaxNumLink.Value, val, blogSettingID);
                }
                else
                {
                    InsertSetting(hdfBlogRollTitle.Value, txtBlogRollTitle.Text, blogSettingID);
                    InsertSetting(hdfShowBlogRoll.Value, rdoShowBlogRoll.SelectedValue, blogSettingID);
                    InsertSetting(hdfBlogRollOrder.Value, ddlBlogRollOrder.SelectedValue, blogSettingID);
                    InsertSetting(hdfBlogRollMaxNumLink.Value, val, blogSettingID);
                }
                // Reached only after all four writes return without an exception.
                ShowMessage(SageMessageTitle.Information.ToString(),
                              SageMessage.GetSageModuleLocalMessageByVertualPath("Modules/Blog/ModuleLocalText", "BlogRollSetting"),
                              "",
                              SageMessageType.Success);
            }
        }

        /// <summary>
        /// Writes one named value tagged with the current user and portal; exceptions pass up
        /// unchanged to SaveBlogRollSetting.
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
        /// Calls the update procedure with the same arguments as InsertSetting; exceptions pass up
        /// unchanged.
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
    }
}
