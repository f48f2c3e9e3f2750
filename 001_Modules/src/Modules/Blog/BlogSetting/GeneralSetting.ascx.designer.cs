namespace FentaTix.Modules.Blog.BlogSetting
{
    public partial class GeneralSetting
    {
        protected global::System.Web.UI.WebControls.Panel pnlGeneralMain;
        protected global::System.Web.UI.WebControls.Label lblBlogTitle;
        protected global::System.Web.UI.WebControls.TextBox txtBlogTitle;
        protected global::System.Web.UI.WebControls.HiddenField hdfBlogTitle;
        protected global::System.Web.UI.WebControls.Label lblBlogEmail;
        protected global::System.Web.UI.WebControls.TextBox txtBlogEmail;
        protected global::System.Web.UI.WebControls.HiddenField hdfBlogEmail;
        protected global::System.Web.UI.WebControls.Label lblDateFormat;
        protected global::System.Web.UI.WebControls.DropDownList ddlDateFormat;
        protected global::System.Web.UI.WebControls.HiddenField hdfDateFormat;
        protected global::System.Web.UI.WebControls.ImageButton imbSaveGeneralSetting;
        protected global::System.Web.UI.WebControls.Label lblSaveGeneral;
    }
}
