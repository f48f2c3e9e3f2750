/*
 * Lets an administrator view and save a module's related-post settings: the title, whether to show
 * related posts, whether to show a description, the description length and the number of posts. On
 * the first load it binds two yes/no lists. It then asks BlogClass whether the "RelatedPost" tab
 * is enabled, and either loads the stored key/value pairs or hides the panel. Hidden fields
 * remember each loaded key, and the save button reads them back to update or insert the five
 * values through stored procedures.
 */
using System;
using System.Data.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using FentaTix.Web;

namespace FentaTix.Modules.Blog.BlogSetting
{
    public partial class RelatedPostSetting : BaseAdministrationUserControl
    {
        /// <summary>
        /// Data context for this control instance, used for every settings read and write.
        /// </summary>
        BlogDataContext dbBlog = new BlogDataContext(SystemSetting.FentaTixConnectionString);
        /// <summary>
        /// Filled in Page_Load from SageUserModuleID; it ties every setting to this module
        /// instance.
        /// </summary>
        int UserModuleID = 0;
        #region Event handler

        protected void Page_Load(object sender, EventArgs e)
        {
            // This load has no try/catch, so a non-numeric id throws out of it.
            UserModuleID = int.Parse(SageUserModuleID);
            if (!IsPostBack)
            {
                // Bound once so a postback does not reset the radio selections. It must run before
                // GetTabStatus so stored values can be selected.
                BindControl();
            }
            // Evaluated on every request, keeping the panel hidden across postbacks when the tab
            // is disabled.
            GetTabStatus(UserModuleID);
        }
       
        protected void imbSaveRelatedPostSetting_Click(object sender, ImageClickEventArgs e)
        {
            // The title, description length and post count each have a required-field validator,
            // and the two numbers also have a pattern validator. Saving happens only when all of
            // them pass.
            if (Page.IsValid)
            {
                try
                {
                    SaveRelatedPostSetting();
                }
                catch (Exception ex)
                {
                    ProcessException(ex);
                }
            }
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Both radio lists take the same yes/no options, storing "Key" and showing "Value".
        /// </summary>
        private void BindControl()
        {            
            rdoShowRelatedPost.DataValueField = "Key";
            rdoShowRelatedPost.DataTextField = "Value";

            rdoShowDesc.DataValueField = "Key";
            rdoShowDesc.DataTextField = "Value";

            rdoShowRelatedPost.DataSource = BlogList.Question();
            rdoShowRelatedPost.DataBind();

            rdoShowDesc.DataSource = BlogList.Question();
            rdoShowDesc.DataBind();

            imbSaveRelatedPostSetting.ImageUrl = GetTemplateImageUrl("imgsave.png", true);
        }

        public void GetTabStatus(int userModuleID)
        {
            bool status = false;
            BlogClass blogclass = new BlogClass();
            // PortalID and BlogSettingID are read from this instance after the call, so the call
            // must run first.
            status = blogclass.GetTabStatus(GetPortalID, userModuleID, "RelatedPost");
            if (status == true)
            {
                if (!IsPostBack)
                {
                    // Loaded only on the first request, so what the user typed survives a
                    // postback.
                    InitializeControl(blogclass.PortalID, blogclass.BlogSettingID);                    
                }
            }
            else
            {
                pnlBlogRelatedPostSetting.Visible = false;
            }
        }

        private void InitializeControl(int portalID, int blogSettingID)
        {
            try
            {
                // Returns one row per stored key for this portal, setting group and module.
                ISingleResult<sp_BlogGetSettingKeyValueBySettingIDResult> result = dbBlog.sp_BlogGetSettingKeyValueBySettingID(portalID, blogSettingID, UserModuleID);
                {
                    foreach (sp_BlogGetSettingKeyValueBySettingIDResult entry in result)
                    {
                        // The key is trimmed for matching only; the hidden field keeps it as
                        // returned, and that is the name written on save. Unknown keys are
                        // ignored. A stored yes/no value that is not in the radio list throws, and
                        // the catch stops reading further rows.
                        switch (entry.SettingKey.Trim())
                        {
                            case "DescriptionLength":
                                // Numbers are shown as stored text; nothing is parsed here.
                                txtDescLen.Text = entry.SettingValue;
                                hdfDescLen.Value = entry.SettingKey;
                                break;
                            case "NumberOfRelatedPost":
                                txtNumberOfRelatedPost.Text = entry.SettingValue;
                                hdfNumberOfRelatedPost.Value = entry.SettingKey;
                                break;
                            case "RelatedPostTitle":
                                txtRelatedPostTitle.Text = entry.SettingValue;
                                hdfRelatedPostTitle.Value = entry.SettingKey;
                                break;
                            case "ShowDesc":
                                rdoShowDesc.SelectedValue = entry.SettingValue;
                                hdfShowDesc.Value = entry.SettingKey;
                                break;
                            case "ShowRelatedPost":
                                rdoShowRelatedPost.SelectedValue = entry.SettingValue;
                                hdfShowRelatedPost.Value = entry.SettingKey;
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

        private void SaveRelatedPostSetting()
        {
            BlogClass blog = new BlogClass();
            int blogSettingID = 0;
            // Zero or less means no "RelatedPost" setting group exists, so the save does nothing
            // and shows no message.
            blogSettingID=blog.GetBlogSettingIDbyName(GetPortalID, "RelatedPost");
            if (blogSettingID > 0)
            {
                int count = 0;
                // If any values are already stored for this module, all five go through update; if
                // none are, all five go through insert.
                count = blog.GetBlogSettingValuesByID(GetPortalID, blogSettingID, UserModuleID);
                if (count > 0)
                {
                    // The two numeric text boxes are saved as typed; their format is checked only
                    // by the pattern validators on the page. Each call is separate, so a throw
                    // skips the rest while earlier writes stay.
                    UpdateSetting(hdfDescLen.Value, txtDescLen.Text, blogSettingID);
                    UpdateSetting(hdfNumberOfRelatedPost.Value, txtNumberOfRelatedPost.Text, blogSettingID);
                    UpdateSetting(hdfRelatedPostTitle.Value, txtRelatedPostTitle.Text, blogSettingID);
                    UpdateSetting(hdfShowDesc.Value, rdoShowDesc.SelectedValue, blogSettingID);
                    UpdateSetting(hdfShowRelatedPost.Value, rdoShowRelatedPost.SelectedValue, blogSettingID);
                }
                else
                {
                    InsertSetting(hdfDescLen.Value, txtDescLen.Text, blogSettingID);
                    InsertSetting(hdfNumberOfRelatedPost.Value, txtNumberOfRelatedPost.Text, blogSettingID);
                    InsertSetting(hdfRelatedPostTitle.Value, txtRelatedPostTitle.Text, blogSettingID);
                    InsertSetting(hdfShowDesc.Value, rdoShowDesc.SelectedValue, blogSettingID);
                    InsertSetting(hdfShowRelatedPost.Value, rdoShowRelatedPost.SelectedValue, blogSettingID);
                }
                // Reached only when all five writes returned without an exception.
                ShowMessage(SageMessageTitle.Information.ToString(),
                              SageMessage.GetSageModuleLocalMessageByVertualPath("Modules/Blog/ModuleLocalText", "RelatedPostSetting"),
                              "",
                              SageMessageType.Success);
            }
        }

        /// <summary>
        /// Inserts one named value with the current user and portal; exceptions go to the caller
        /// unchanged.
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
        /// Calls the update procedure with the same arguments as InsertSetting; exceptions go to
        /// the caller unchanged.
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
