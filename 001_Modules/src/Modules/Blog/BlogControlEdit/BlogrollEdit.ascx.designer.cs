namespace FentaTix.Modules.Blog.BlogControlEdit
{
    public partial class BlogrollEdit
    {
        protected global::System.Web.UI.UpdatePanel UpdatePanel1;
        protected global::System.Web.UI.WebControls.Panel pnlBlogRollEdit;
        protected global::System.Web.UI.WebControls.Label lblBlogRollTitle;
        protected global::System.Web.UI.WebControls.TextBox txtBlogRollTitle;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator rfvBlogRoleTitle;
        protected global::System.Web.UI.WebControls.Label lblBlogRollDescription;
        protected global::System.Web.UI.WebControls.TextBox txtBlogRollDescription;
        protected global::System.Web.UI.WebControls.Label lblWebsite;
        protected global::System.Web.UI.WebControls.TextBox txtWebsite;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator rfvWebsite;
        protected global::System.Web.UI.WebControls.RegularExpressionValidator revWebsite;
        protected global::System.Web.UI.WebControls.Label lblIsActive;
        protected global::System.Web.UI.WebControls.CheckBox chkIsActive;
        protected global::System.Web.UI.WebControls.ImageButton imbSaveBlogRoll;
        protected global::System.Web.UI.WebControls.Label lblSaveBlogRoll;
        protected global::System.Web.UI.WebControls.ImageButton imbCancelBlogRoll;
        protected global::System.Web.UI.WebControls.Label lblCancelBlogRoll;
        protected global::System.Web.UI.WebControls.Panel pnlBlogRollList;
        protected global::System.Web.UI.WebControls.GridView gdvBlogRoll;
        protected global::System.Web.UI.WebControls.ImageButton imbAddBlogRoll;
        protected global::System.Web.UI.WebControls.Label lblAddBlogRoll;
    }
}
