namespace FentaTix.Modules.Blog.BlogSetting
{
    public partial class BlogRoll
    {
        protected global::System.Web.UI.WebControls.Panel pnlBlogRollSetting;
        protected global::System.Web.UI.WebControls.Label lblDisplayBlogRoll;
        protected global::System.Web.UI.WebControls.RadioButtonList rdoShowBlogRoll;
        protected global::System.Web.UI.WebControls.HiddenField hdfShowBlogRoll;
        protected global::System.Web.UI.WebControls.Label lblBlogRollTitle;
        protected global::System.Web.UI.WebControls.TextBox txtBlogRollTitle;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator rfvTitle;
        protected global::System.Web.UI.WebControls.HiddenField hdfBlogRollTitle;
        protected global::System.Web.UI.WebControls.Label lblBlogRollOrder;
        protected global::System.Web.UI.WebControls.DropDownList ddlBlogRollOrder;
        protected global::System.Web.UI.WebControls.HiddenField hdfBlogRollOrder;
        protected global::System.Web.UI.WebControls.Label lblBlogRollMaxNumLink;
        protected global::System.Web.UI.WebControls.TextBox txtBlogRollMaxNumLink;
        protected global::System.Web.UI.WebControls.RegularExpressionValidator revBlogRollMaxLink;
        protected global::System.Web.UI.WebControls.CheckBox chkBlogRollMaxNumLink;
        protected global::System.Web.UI.WebControls.Label lblDisplayBlogRollMaxNumLink;
        protected global::System.Web.UI.WebControls.HiddenField hdfBlogRollMaxNumLink;
        protected global::System.Web.UI.WebControls.ImageButton imbSaveBlogRollOrderSetting;
        protected global::System.Web.UI.WebControls.Label lblSaveBlogRollOrder;
    }
}
