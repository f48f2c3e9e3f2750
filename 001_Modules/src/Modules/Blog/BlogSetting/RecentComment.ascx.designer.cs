namespace FentaTix.Modules.Blog.BlogSetting
{
    public partial class RecentComment
    {
        protected global::System.Web.UI.WebControls.Panel pnlBlogCommentSetting;
        protected global::System.Web.UI.WebControls.Label lblDisplayComment;
        protected global::System.Web.UI.WebControls.RadioButtonList rdoShowComment;
        protected global::System.Web.UI.WebControls.HiddenField hdfShowComment;
        protected global::System.Web.UI.WebControls.Label lblCommentTitle;
        protected global::System.Web.UI.WebControls.TextBox txtCommentTitle;
        protected global::System.Web.UI.WebControls.HiddenField hdfCommentTitle;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator rfvtitle;
        protected global::System.Web.UI.WebControls.Label lblAssumeThreadAsNew;
        protected global::System.Web.UI.WebControls.TextBox txtAssumeThreadAsNew;
        protected global::System.Web.UI.WebControls.HiddenField hdfAssumeThreadAsNew;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator rfvNewThread;
        protected global::System.Web.UI.WebControls.RegularExpressionValidator revnumnew;
        protected global::System.Web.UI.WebControls.Label lblNumberOfComment;
        protected global::System.Web.UI.WebControls.TextBox txtNumberOfComment;
        protected global::System.Web.UI.WebControls.HiddenField hdfNumberOfComment;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator rfvNumComment;
        protected global::System.Web.UI.WebControls.RegularExpressionValidator revnumcomment;
        protected global::System.Web.UI.WebControls.ImageButton imbSaveCommentSetting;
        protected global::System.Web.UI.WebControls.Label lblSaveCommentPost;
    }
}
