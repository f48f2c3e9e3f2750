namespace FentaTix.Modules.Blog.BlogSetting
{
    public partial class MonthArchive
    {
        protected global::System.Web.UI.WebControls.Panel pnlBlogArchiveSetting;
        protected global::System.Web.UI.WebControls.Label lblDisplayArchive;
        protected global::System.Web.UI.WebControls.RadioButtonList rdoShowMonthArchive;
        protected global::System.Web.UI.WebControls.HiddenField hdfShowMonthArchive;
        protected global::System.Web.UI.WebControls.Label lblArchiveTitle;
        protected global::System.Web.UI.WebControls.TextBox txtArchiveTitle;
        protected global::System.Web.UI.WebControls.HiddenField hdfArchiveTitle;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator rfvtitle;
        protected global::System.Web.UI.WebControls.Label lblDisplayMonthIn;
        protected global::System.Web.UI.WebControls.DropDownList ddlDisplayDateIn;
        protected global::System.Web.UI.WebControls.HiddenField hdfDisplayDateIn;
        protected global::System.Web.UI.WebControls.Label lblYearOrder;
        protected global::System.Web.UI.WebControls.DropDownList ddlYearOrder;
        protected global::System.Web.UI.WebControls.HiddenField hdfYearOrder;
        protected global::System.Web.UI.WebControls.Label lblMonthOrder;
        protected global::System.Web.UI.WebControls.DropDownList ddlMonthOrder;
        protected global::System.Web.UI.WebControls.HiddenField hdfMonthOrder;
        protected global::System.Web.UI.WebControls.ImageButton imbSaveArchiveSetting;
        protected global::System.Web.UI.WebControls.Label lblSaveArchive;
    }
}
