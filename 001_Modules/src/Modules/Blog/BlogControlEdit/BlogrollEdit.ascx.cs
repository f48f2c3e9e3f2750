/*
 * Provides the admin screen for a blog roll, the list of linked websites shown with the blog,
 * switching between a grid panel and an edit-form panel. On each load it parses the module ID,
 * checks whether the "BlogRoll" tab is enabled, and reads the MaxNumberOfLink setting into
 * ViewState. Grid row commands either delete a row or load it into the form. The edited title is
 * stored in ViewState["BlogRollTitle"], which tells Save whether to add or update. All data access
 * goes through stored procedures on one BlogDataContext, scoped by portal and module ID.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using FentaTix.Modules.Blog;
using FentaTix.Web;
using FentaTix.Web.Utilities;

namespace FentaTix.Modules.Blog.BlogControlEdit
{
    public partial class BlogrollEdit : BaseAdministrationUserControl
    {
        #region "Members"
        /// <summary>
        /// One data context per control instance, shared by every stored-procedure call below.
        /// </summary>
        BlogDataContext dbBlog = new BlogDataContext(SystemSetting.FentaTixConnectionString);
        /// <summary>
        /// Output value that sp_BlogRollCheckTitle fills through ref. Both the add and rename paths
        /// overwrite it, and only a non-null zero counts as "title not yet used".
        /// </summary>
        int? _titleCount = 0;
        /// <summary>
        /// Set from SageUserModuleID at the start of every request. It scopes all settings and
        /// blog-roll queries, so it must be set before anything else runs.
        /// </summary>
        int UserModuleID = 0;
        /// <summary>
        /// Becomes true only when InitializeBlogRoll finds the tab enabled. It gates the first grid
        /// bind.
        /// </summary>
        bool isBlogrollDisplayed = false;
        #endregion

        #region "Events"
        /// <summary>
        /// The module ID is parsed before InitializeControls because the settings and grid queries
        /// read it. Any exception, including a parse failure, goes to ProcessException, and the
        /// remaining setup is skipped.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                UserModuleID = int.Parse(SageUserModuleID);
                InitializeControls();
                LoadImage();
            }
            catch(Exception ex)
            {
                ProcessException(ex);
            }
        }

        private void LoadImage()
        {
            imbAddBlogRoll.ImageUrl = GetTemplateImageUrl("imgadd.png", true);
            imbSaveBlogRoll.ImageUrl = GetTemplateImageUrl("imgsave.png", true);
            imbCancelBlogRoll.ImageUrl = GetTemplateImageUrl("imgcancel.png", true);

        }
        #endregion

        #region "Private methods"
        /// <summary>
        /// Settings are loaded on every request, but the grid is bound only here, on the first
        /// request.
        /// </summary>
        private void InitializeControls()
        {
            InitializeBlogRoll();//Initialize Blogroll
        
            if (isBlogrollDisplayed)
            {
                // On postbacks the grid keeps its rows across requests. Handlers rebind it
                // themselves after adding, updating or deleting.
                if(!IsPostBack)
                {
                    BindBlogRollGrid();
                }
            }
        }
        #region "BlogRoll"
        /// <summary>
        /// When the tab is enabled, the settings lookup uses the PortalID and BlogSettingID that
        /// GetTabStatus leaves on the model. When it is disabled, both panels are hidden.
        /// </summary>
        private void InitializeBlogRoll()
        {
            bool blogrollEnabled = false;
            BlogClass model = new BlogClass();
            blogrollEnabled = model.GetTabStatus(GetPortalID, UserModuleID, "BlogRoll");
            if (blogrollEnabled)
            {
                isBlogrollDisplayed = true;
                InitializeBlogRoll(model.PortalID, model.BlogSettingID);
            }
            else
            {
                pnlBlogRollList.Visible = false;
                pnlBlogRollEdit.Visible = false;
            }
        }

        private void InitializeBlogRoll(int portalId, int blogSettingId)
        {
            try
            {
                // MaxNumberOfLink is the only setting kept, matched after trimming the key. It
                // goes into ViewState so the Save postback can read it.
                var blogSetting = dbBlog.sp_BlogGetSettingKeyValueBySettingID(portalId, blogSettingId, UserModuleID);
                foreach (var item in blogSetting)
                {
                    switch (item.SettingKey.Trim())
                    {
                        case "MaxNumberOfLink":
                            ViewState["MaxNumberOfLink"] = item.SettingValue;
                            break;                     
                    }
                }
            }
            catch (Exception ex)
            {
                ProcessException(ex);
            }
        }

        private void BindBlogRollGrid()
        {
            // The "ASC" argument sets the row order. The add path also calls this procedure with
            // the same arguments to count existing rows.
            gdvBlogRoll.DataSource = dbBlog.sp_BlogRollGetAll(UserModuleID, GetPortalID, false,"ASC");
            gdvBlogRoll.DataBind();

        }
        #endregion
        #endregion

        #region BlogRoll Event
        /// <summary>
        /// ViewState["BlogRollTitle"] being null selects the add path. A non-null value holds the
        /// original title of the row being edited and selects the update path.
        /// </summary>
        protected void imbSaveBlogRoll_Click(object sender, ImageClickEventArgs e)
        {
            bool isActive = false;
            try
            {
                if (chkIsActive.Checked)
                {
                    isActive = true;
                }

                if (ViewState["BlogRollTitle"] == null)
                {
                    
                     dbBlog.sp_BlogRollCheckTitle(ref _titleCount, txtBlogRollTitle.Text.Trim(), GetPortalID, UserModuleID);
                    if (_titleCount == 0 && _titleCount != null)
                    {
                        int noOfBlogRoll = dbBlog.sp_BlogRollGetAll(UserModuleID, GetPortalID, false, "ASC").Count();
                        // A limit of "0" means unlimited. With limit "5", four existing rows allow
                        // a save, while five show the BlogRollLimit message with "5" appended.
                        if (int.Parse(ViewState["MaxNumberOfLink"].ToString()) != 0)
                        {
                            if (noOfBlogRoll >= int.Parse(ViewState["MaxNumberOfLink"].ToString()))
                            {
                                ShowMessage(SageMessageTitle.Information.ToString(), SageMessage.GetSageModuleLocalMessageByVertualPath("Modules/Blog/ModuleLocalText", "BlogRollLimit") + ViewState["MaxNumberOfLink"].ToString(), "", SageMessageType.Alert);
                            }
                            else
                            {
                                SaveBlogRoll(isActive);
                            }
                        }
                        else
                        {
                            SaveBlogRoll(isActive);
                        }
                
                    }
                    else
                    {
                        ShowMessage(SageMessageTitle.Information.ToString(), SageMessage.GetSageModuleLocalMessageByVertualPath("Modules/Blog/ModuleLocalText", "BlogRollRepeatTitle"), "", SageMessageType.Alert);
                    }
                }
                else
                {
                    // The update path rebinds the grid here; SaveBlogRoll rebinds on the add path.
                    UpdateBlogRoll(isActive);
                    BindBlogRollGrid();
                }
            }
            catch (Exception ex)
            {
                ProcessException(ex);
            }
        }

        /// <summary>
        /// If the title is unchanged apart from case, such as "news" to "News", the duplicate check
        /// is skipped and the row is updated directly. A renamed title must first return a zero
        /// count. The old title from ViewState is passed alongside the new one to identify the row.
        /// </summary>
        private void UpdateBlogRoll(bool isActive)
        {
            if (txtBlogRollTitle.Text.Trim().ToLower() != ViewState["BlogRollTitle"].ToString().ToLower())
            {
                dbBlog.sp_BlogRollCheckTitle(ref _titleCount, txtBlogRollTitle.Text.Trim(), GetPortalID, UserModuleID);
                if (_titleCount == 0 && _titleCount != null)
                {
                    dbBlog.sp_BlogRollUpdate(txtBlogRollTitle.Text.Trim(), ViewState["BlogRollTitle"].ToString(), txtBlogRollDescription.Text.Trim(), isActive, txtWebsite.Text.Trim(), UserModuleID, GetPortalID, GetUsername);
                    ShowMessage(SageMessageTitle.Notification.ToString(), SageMessage.GetSageModuleLocalMessageByVertualPath("Modules/Blog/ModuleLocalText", "BlogRollUpdate"), "", SageMessageType.Success);
                    ViewMode();

                }
                else
                {
                    ShowMessage(SageMessageTitle.Information.ToString(), SageMessage.GetSageModuleLocalMessageByVertualPath("Modules/Blog/ModuleLocalText", "BlogRollRepeatTitle"), "", SageMessageType.Alert);
                }
            }
            else
            {
                dbBlog.sp_BlogRollUpdate(txtBlogRollTitle.Text.Trim(), ViewState["BlogRollTitle"].ToString(), txtBlogRollDescription.Text.Trim(), isActive, txtWebsite.Text.Trim(), UserModuleID, GetPortalID, GetUsername);
                ShowMessage(SageMessageTitle.Notification.ToString(), SageMessage.GetSageModuleLocalMessageByVertualPath("Modules/Blog/ModuleLocalText", "BlogRollUpdate"), "", SageMessageType.Success);
                ViewMode();
            }
        }

        private void SaveBlogRoll(bool isActive)
        {
             // After inserting, it shows success, returns to the list panel and rebinds so the new
             // row appears.
             dbBlog.sp_BlogRollAdd(txtBlogRollTitle.Text.Trim(), UserModuleID, txtBlogRollDescription.Text, txtWebsite.Text, GetPortalID, isActive, GetUsername);
            ShowMessage(SageMessageTitle.Notification.ToString(), SageMessage.GetSageModuleLocalMessageByVertualPath("Modules/Blog/ModuleLocalText", "BlogRollAdd"), "", SageMessageType.Success);
            ViewMode();
            BindBlogRollGrid();  
        }

        /// <summary>
        /// Clearing the ViewState title makes the next Save take the add path.
        /// </summary>
        protected void imbAddBlogRoll_Click(object sender, ImageClickEventArgs e)
        {
            EditMode();
            ViewState["BlogRollTitle"] = null;
            ClearForm();
        }

        private void ClearForm()
        {
            txtBlogRollDescription.Text = "";
            txtBlogRollTitle.Text = "";
            txtWebsite.Text = "";
            chkIsActive.Checked = false;
        }

        /// <summary>
        /// Cancel only swaps the panels. The form contents and ViewState title stay as they were
        /// until Add or Edit resets them.
        /// </summary>
        protected void imbCancelBlogRoll_Click(object sender, ImageClickEventArgs e)
        {
            pnlBlogRollList.Visible = true;
            pnlBlogRollEdit.Visible = false;
        }

        /// <summary>
        /// CommandArgument carries the blog roll title, which serves as the row key for both edit
        /// and delete. Storing it in ViewState makes the next Save an update of that row.
        /// </summary>
        protected void gdvBlogRoll_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            string blogRollTitle = e.CommandArgument.ToString();
            if (e.CommandName == "Edit")
            {
                EditMode();
                ViewState["BlogRollTitle"] = blogRollTitle;
                LoadDataToBlogRollControl(blogRollTitle);
            }
            else if (e.CommandName == "Delete")
            {
                dbBlog.sp_BlogRollDelete(blogRollTitle, GetUsername, UserModuleID, GetPortalID);
                ShowMessage(SageMessageTitle.Notification.ToString(), SageMessage.GetSageModuleLocalMessageByVertualPath("Modules/Blog/ModuleLocalText", "BlogRollDelete"), "", SageMessageType.Success);
                BindBlogRollGrid();
            }
        }

        /// <summary>
        /// Every returned row is copied into the controls in turn, so if several rows match, the
        /// last one's values remain.
        /// </summary>
        private void LoadDataToBlogRollControl(string blogRollTitle)
        {
            var blogRollList = dbBlog.sp_BlogRollGetByBlogRollTitle(blogRollTitle,UserModuleID,GetPortalID);
            foreach (var item in blogRollList)
            {
                txtBlogRollTitle.Text = item.BlogRollTitle;
                txtWebsite.Text = item.BlogRoleWebsite;
                txtBlogRollDescription.Text = item.BlogRollDescrtion;
                chkIsActive.Checked = item.IsActive.Value;
            }

        }

        private void ViewMode()
        {

            pnlBlogRollEdit.Visible = false;
            pnlBlogRollList.Visible = true;
        }

        private void EditMode()
        {

            pnlBlogRollEdit.Visible = true;
            pnlBlogRollList.Visible = false;
        }

        /// <summary>
        /// GridView raises RowEditing and RowDeleting for commands named "Edit" and "Delete" and
        /// throws if they are not handled. These empty handlers let RowCommand do the real work.
        /// </summary>
        protected void gdvBlogRoll_RowEditing(object sender, GridViewEditEventArgs e)
        {

        }
        protected void gdvBlogRoll_RowDeleting(object sender, GridViewDeleteEventArgs e)
        {

        }
        #endregion
    }
}
