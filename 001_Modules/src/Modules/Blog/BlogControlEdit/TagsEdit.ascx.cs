/*
 * Lets an administrator list, edit and delete blog tags for the current portal and module in a
 * GridView. Page_Load parses the module ID, then asks BlogClass whether the "Tag" section is
 * enabled. If it is, the grid is bound on the first request only; if not, the tags panel is
 * hidden. Each grid event calls a stored procedure through the shared data context and then
 * rebinds the grid so it shows the stored rows.
 */
using System;
using System.Web.UI.WebControls;
using FentaTix.Web;

namespace FentaTix.Modules.Blog.BlogControlEdit
{
    public partial class TagsEdit : BaseAdministrationUserControl
    {
        #region Private Members
        /// <summary>
        /// One data context per control instance, shared by the grid's read query and by the update
        /// and delete procedures below.
        /// </summary>
        BlogDataContext dbBlog = new BlogDataContext(SystemSetting.FentaTixConnectionString);
        /// <summary>
        /// Filled by the update procedure through its ref parameter; the update handler treats 1 as
        /// success and anything else as failure.
        /// </summary>
        int? _status = 0;
        /// <summary>
        /// Parsed in Page_Load before any grid event handler runs, so every procedure call is
        /// scoped to this module.
        /// </summary>
        int UserModuleID = 0;
        bool isBlogTagDisplayed = false;
        #endregion
        #region Events
        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                // If SageUserModuleID is not numeric, int.Parse throws here, InitializeControls is
                // skipped and the exception goes to ProcessException.
                UserModuleID = int.Parse(SageUserModuleID);
                InitializeControls();
            }
            catch (Exception ex)
            {
                ProcessException(ex);
            }
        }
        #region BlogTag Grid Events
        protected void gdvBlogTag_RowEditing(object sender, GridViewEditEventArgs e)
        {
            // Setting EditIndex alone does not redraw the row; the rebind is what switches it to
            // the edit template.
            gdvBlogTag.EditIndex = e.NewEditIndex;
            BindBlogTagGrid();
        }

        protected void gdvBlogTag_RowCancelingEdit(object sender, GridViewCancelEditEventArgs e)
        {
            // An EditIndex of -1 leaves no row in edit mode.
            gdvBlogTag.EditIndex = -1;
            BindBlogTagGrid();
        }

        protected void gdvBlogTag_RowUpdating(object sender, GridViewUpdateEventArgs e)
        {
            // These IDs must match controls in the grid's edit template, because the values for
            // the update are read from them.
            TextBox txtbx = (TextBox)gdvBlogTag.Rows[e.RowIndex].FindControl("txtTagTitle");
            CheckBox ck = (CheckBox)gdvBlogTag.Rows[e.RowIndex].FindControl("chkIsActive");
            HiddenField hdf = (HiddenField)gdvBlogTag.Rows[e.RowIndex].FindControl("hdfBlogTagID");
            bool IsActive = false;
            if (ck.Checked)
            {
                IsActive = true;
            }
            // The tag ID comes from the row's hidden field, so an empty or non-numeric value makes
            // int.Parse throw.
            dbBlog.sp_BlogTagUpdate(txtbx.Text, UserModuleID,GetPortalID,GetUsername,IsActive, int.Parse(hdf.Value), ref _status);
            if (_status == 1)
            {
                gdvBlogTag.EditIndex = -1;
                BindBlogTagGrid();
                ShowMessage(SageMessageTitle.Information.ToString(), SageMessage.GetSageModuleLocalMessageByVertualPath("Modules/Blog/ModuleLocalText", "BlogTagUpdate"), "", SageMessageType.Success);
            }
            else
            {
                // On failure EditIndex is left unchanged, so the row stays in edit mode with the
                // user's input still in it.
                ShowMessage(SageMessageTitle.Warning.ToString(), SageMessage.GetSageModuleLocalMessageByVertualPath("Modules/Blog/ModuleLocalText", "BlogTagUpdateFail"), "", SageMessageType.Alert);
            }       
        }

        protected void gdvBlogTag_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            if (e.CommandName == "Delete")
            {
                // The command argument must hold the numeric tag ID of the row.
                dbBlog.sp_BlogTagDeleteByBlogTagID(int.Parse(e.CommandArgument.ToString()), UserModuleID, GetPortalID,GetUsername);
                ShowMessage(SageMessageTitle.Information.ToString(), SageMessage.GetSageModuleLocalMessageByVertualPath("Modules/Blog/ModuleLocalText", "BlogTagDelete"), "", SageMessageType.Success);
                BindBlogTagGrid();
            }
        }

        protected void gdvBlogTag_RowDeleting(object sender, GridViewDeleteEventArgs e)
        {
            
        }
        #endregion
        #endregion
        #region Private Methods
        /// <summary>
        /// InitializeBlogTag must run first, because it sets the flag that the next check reads.
        /// </summary>
        private void InitializeControls()
        {
            InitializeBlogTag();
            if (isBlogTagDisplayed)
            {
                // Binding happens only on the first request; on postbacks the grid is rebuilt from
                // view state, and the handlers above rebind after each change.
                if (!IsPostBack)
                {
                    BindBlogTagGrid();
                }
            }
        }
        private void InitializeBlogTag()
        {
            bool tagEnabled = false;
            BlogClass blogclass = new BlogClass();
            tagEnabled = blogclass.GetTabStatus(GetPortalID, UserModuleID, "Tag");
            if (tagEnabled)
            {
                isBlogTagDisplayed = true;
            }
            else
            {
                // When the section is disabled the flag stays false, so the grid is never bound.
                pnlTagsViewMode.Visible = false;
            }
        }
        private bool ConvertToBool(string value)
        {
            bool result = false;
            if (value.ToLower() == "true")
            {
                result = true;              
            }
            return result;
        }
        private void BindBlogTagGrid()
        {
            // Reloads every tag for this portal and module, so the grid reflects the database
            // after each edit or delete.
            gdvBlogTag.DataSource = dbBlog.sp_BlogTagsGetAll(GetPortalID,UserModuleID,false);
            gdvBlogTag.DataBind();
        }
        #endregion
    }
}
