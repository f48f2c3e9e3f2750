namespace FentaTix.Modules.Blog.BlogSetting
{
    public partial class RelatedPostSetting
    {
        protected global::System.Web.UI.WebControls.Panel pnlBlogRelatedPostSetting;
        protected global::System.Web.UI.WebControls.Label lblDisplayRelatedPost;
        protected global::System.Web.UI.WebControls.RadioButtonList rdoShowRelatedPost;
        protected global::System.Web.UI.WebControls.HiddenField hdfShowRelatedPost;
        protected global::System.Web.UI.WebControls.Label lblRelatedPostTitle;
        protected global::System.Web.UI.WebControls.TextBox txtRelatedPostTitle;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator rfvTitle;
        protected global::System.Web.UI.WebControls.HiddenField hdfRelatedPostTitle;
        protected global::System.Web.UI.WebControls.Label lblShowDesc;
        protected global::System.Web.UI.WebControls.RadioButtonList rdoShowDesc;
        protected global::System.Web.UI.WebControls.HiddenField hdfShowDesc;
        protected global::System.Web.UI.WebControls.Label lblDescLen;
        protected global::System.Web.UI.WebControls.TextBox txtDescLen;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator rfvDescLen;
        protected global::System.Web.UI.WebControls.RegularExpressionValidator revDescLen;
        protected global::System.Web.UI.WebControls.HiddenField hdfDescLen;
        protected global::System.Web.UI.WebControls.Label lblNumberOfRelatedPost;
        protected global::System.Web.UI.WebControls.TextBox txtNumberOfRelatedPost;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator rfvNumRelatedPost;
        protected global::System.Web.UI.WebControls.RegularExpressionValidator revNumRelatedPost;
        protected global::System.Web.UI.WebControls.HiddenField hdfNumberOfRelatedPost;
        protected global::System.Web.UI.WebControls.ImageButton imbSaveRelatedPostSetting;
        protected global::System.Web.UI.WebControls.Label lblSaveRelatedPost;
    }
}
