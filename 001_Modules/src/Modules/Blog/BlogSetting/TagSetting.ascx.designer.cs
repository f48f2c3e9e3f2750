namespace FentaTix.Modules.Blog.BlogSetting
{
    public partial class TagSetting
    {
        protected global::System.Web.UI.WebControls.Panel pnlBlogtagSetting;
        protected global::System.Web.UI.WebControls.Label lblShowTags;
        protected global::System.Web.UI.WebControls.RadioButtonList rdoShowTags;
        protected global::System.Web.UI.WebControls.HiddenField hdfShowTags;
        protected global::System.Web.UI.WebControls.Label lblTagsTitle;
        protected global::System.Web.UI.WebControls.TextBox txtTagsTitle;
        protected global::System.Web.UI.WebControls.HiddenField hdfTagsTitle;
        protected global::System.Web.UI.WebControls.Label lblTagOrderBy;
        protected global::System.Web.UI.WebControls.DropDownList ddlTagOrderBy;
        protected global::System.Web.UI.WebControls.HiddenField hdfTagOrderBy;
        protected global::System.Web.UI.WebControls.Label lblTagOrder;
        protected global::System.Web.UI.WebControls.DropDownList ddlTagOrder;
        protected global::System.Web.UI.WebControls.HiddenField hdfTagOrder;
        protected global::System.Web.UI.WebControls.ImageButton imbSaveTagSetting;
        protected global::System.Web.UI.WebControls.Label lblSaveTagSetting;
    }
}
