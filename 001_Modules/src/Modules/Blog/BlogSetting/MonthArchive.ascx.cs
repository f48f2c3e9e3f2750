/*
 * Lets an administrator view and save a module's month-archive settings: the title, whether to
 * show the archive, the date display format, and the month and year order. On the first load it
 * binds the lists. It then asks BlogClass whether the "Archive" tab is enabled, and either loads
 * the stored key/value pairs into the controls or hides the panel. Loaded keys are kept in hidden
 * fields, and the save button reads them back to update or insert each of the five values through
 * stored procedures.
 */
using System;
using System.Data.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using FentaTix.Web;

namespace FentaTix.Modules.Blog.BlogSetting
{
    public partial class MonthArchive : BaseAdministrationUserControl
    {
        /// <summary>
        /// One data context per control instance, used for every read and write of the stored
        /// settings.
        /// </summary>
        BlogDataContext dbBlog = new BlogDataContext(SystemSetting.FentaTixConnectionString);
        /// <summary>
        /// Set from SageUserModuleID in Page_Load before anything else runs; every read and write
        /// is scoped to this module instance.
        /// </summary>
        int UserModuleID=0;
        #region Event Handler

        protected void Page_Load(object sender, EventArgs e)
        {
            // Unlike the click handler, this load has no try/catch. A non-numeric id, or a failure
            // in BindControl or GetTabStatus, propagates out of the control.
            UserModuleID = int.Parse(SageUserModuleID);
            if (!IsPostBack)
            {
                // Runs on the first request only, so a postback keeps the user's selections. It
                // must run before GetTabStatus so stored values can be selected among existing
                // items.
                BindControl();
            }
            // Runs on every request, so the panel stays hidden on postbacks when the tab is off.
            GetTabStatus(UserModuleID);
        }

        protected void imbSaveArchiveSetting_Click(object sender, ImageClickEventArgs e)
        {
            // The title's required-field validator must pass before anything is saved.
            if (Page.IsValid)
            {
                try
                {
                    SaveArchiveSetting();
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
        /// All four controls store "Key" and show "Value". Month and year order share the same
        /// option list, so both save the same kind of key.
        /// </summary>
        private void BindControl()
        {
            ddlMonthOrder.DataValueField = "Key";
            ddlMonthOrder.DataTextField = "Value";

            ddlYearOrder.DataValueField = "Key";
            ddlYearOrder.DataTextField = "Value";

            rdoShowMonthArchive.DataValueField = "Key";
            rdoShowMonthArchive.DataTextField = "Value";

            ddlDisplayDateIn.DataValueField = "Key";
            ddlDisplayDateIn.DataTextField = "Value";

            ddlMonthOrder.DataSource = BlogList.TagOrder();
            ddlMonthOrder.DataBind();

            ddlYearOrder.DataSource = BlogList.TagOrder();
            ddlYearOrder.DataBind();

            rdoShowMonthArchive.DataSource = BlogList.Question();
            rdoShowMonthArchive.DataBind();

            ddlDisplayDateIn.DataSource = BlogList.ArchiveDisplay();
            ddlDisplayDateIn.DataBind();

            imbSaveArchiveSetting.ImageUrl = GetTemplateImageUrl("imgsave.png", true);
        }

        public void GetTabStatus(int userModuleID)
        {
            bool status = false;
            BlogClass blogclass = new BlogClass();
            // The portal and setting-group ids used below are read from this instance after the
            // call, so the call must come first.
            status = blogclass.GetTabStatus(GetPortalID, userModuleID, "Archive");
            if (status == true)
            {
                if (!IsPostBack)
                {
                    // Stored values are loaded only on the first request; loading them on postback
                    // would replace what the user just entered.
                    InitializeControl(blogclass.PortalID, blogclass.BlogSettingID);                  
                }
            }
            else
            {
                pnlBlogArchiveSetting.Visible = false;
            }
        }

        private void InitializeControl(int portalID, int blogSettingID)
        {
            try
            {
                // Returns one row per stored key for this portal, setting group and module; keys
                // not listed in the switch are skipped.
                ISingleResult<sp_BlogGetSettingKeyValueBySettingIDResult> result = dbBlog.sp_BlogGetSettingKeyValueBySettingID(portalID, blogSettingID, UserModuleID);
                {
                    foreach (sp_BlogGetSettingKeyValueBySettingIDResult entry in result)
                    {
                        // Matching uses the trimmed key. The hidden field keeps the key as
                        // returned, and that exact string is the name used on save. A stored value
                        // missing from a list makes SelectedValue throw, and the catch below stops
                        // the loop.
                        switch (entry.SettingKey.Trim())
                        {
                            case "DisplayMonthIn":
                                ddlDisplayDateIn.SelectedValue = entry.SettingValue;
                                hdfDisplayDateIn.Value = entry.SettingKey;
                                break;
                            case "MonthOrder":
                                ddlMonthOrder.SelectedValue = entry.SettingValue;
                                hdfMonthOrder.Value = entry.SettingKey;
                                break;
                            case "YearOrder":
                                ddlYearOrder.SelectedValue = entry.SettingValue;
                                hdfYearOrder.Value = entry.SettingKey;
                                break;
                            case "ArchiveTitle":
                                txtArchiveTitle.Text = entry.SettingValue;
                                hdfArchiveTitle.Value = entry.SettingKey;
                                break;
                            case "ShowArchive":
                                rdoShowMonthArchive.SelectedValue = entry.SettingValue;
                                hdfShowMonthArchive.Value = entry.SettingKey;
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

        private void SaveArchiveSetting()
        {
            BlogClass blog = new BlogClass();
            int blogSettingID = 0;
            // Zero or less means there is no "Archive" setting group: nothing is saved and no
            // message shows.
            blogSettingID = blog.GetBlogSettingIDbyName(GetPortalID, "Archive");
            if (blogSettingID > 0)
            {
                int count = 0;
                // If this module already has stored values, all five are updated; otherwise all
                // five are inserted. The choice is made for the whole group, not per key.
                count = blog.GetBlogSettingValuesByID(GetPortalID, blogSettingID, UserModuleID);
                if (count > 0)
                {
                    // Names come from the hidden fields set in InitializeControl. Each call is
                    // separate: a throw skips the remaining calls, leaves earlier writes in place
                    // and goes to the click handler's ProcessException.
                    UpdateSetting(hdfArchiveTitle.Value, txtArchiveTitle.Text, blogSettingID);
                    UpdateSetting(hdfDisplayDateIn.Value, ddlDisplayDateIn.SelectedValue, blogSettingID);
                    UpdateSetting(hdfMonthOrder.Value, ddlMonthOrder.SelectedValue, blogSettingID);
                    UpdateSetting(hdfShowMonthArchive.Value, rdoShowMonthArchive.SelectedValue, blogSettingID);
                    UpdateSetting(hdfYearOrder.Value, ddlYearOrder.SelectedValue, blogSettingID);
                }
                else
                {
                    InsertSetting(hdfArchiveTitle.Value, txtArchiveTitle.Text, blogSettingID);
                    InsertSetting(hdfDisplayDateIn.Value, ddlDisplayDateIn.SelectedValue, blogSettingID);
                    InsertSetting(hdfMonthOrder.Value, ddlMonthOrder.SelectedValue, blogSettingID);
                    InsertSetting(hdfShowMonthArchive.Value, rdoShowMonthArchive.SelectedValue, blogSettingID);
                    InsertSetting(hdfYearOrder.Value, ddlYearOrder.SelectedValue, blogSettingID);
                }
                // Shown only when every write returned without an exception.
                ShowMessage(SageMessageTitle.Information.ToString(),
                              SageMessage.GetSageModuleLocalMessageByVertualPath("Modules/Blog/ModuleLocalText", "MonthArchive"),
                              "",
                              SageMessageType.Success);
            }
        }

        /// <summary>
        /// Inserts one named value with the current user and portal; any exception reaches
        /// SaveArchiveSetting as is.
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
        /// Calls the update procedure with the same arguments as InsertSetting; exceptions reach
        /// the caller as is.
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
