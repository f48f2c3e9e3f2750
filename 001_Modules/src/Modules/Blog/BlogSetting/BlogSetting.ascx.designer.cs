namespace FentaTix.Modules.Blog.BlogSetting
{
    public partial class BlogSetting
    {
        protected global::System.Web.UI.WebControls.Panel pnlBlogRollEdit;
        protected global::System.Web.UI.WebControls.Label lblBlogGeneral;
        protected global::System.Web.UI.WebControls.RadioButtonList rdoGeneral;
        protected global::System.Web.UI.WebControls.HiddenField hdfGeneral;
        protected global::System.Web.UI.WebControls.Label lblBlogger;
        protected global::System.Web.UI.WebControls.RadioButtonList rdoBlogger;
        protected global::System.Web.UI.WebControls.HiddenField hdfBlogger;
        protected global::System.Web.UI.WebControls.Label lblBlogPost;
        protected global::System.Web.UI.WebControls.RadioButtonList rdoPost;
        protected global::System.Web.UI.WebControls.HiddenField hdfPost;
        protected global::System.Web.UI.WebControls.Label lblBlogRoll;
        protected global::System.Web.UI.WebControls.RadioButtonList rdoBlogRoll;
        protected global::System.Web.UI.WebControls.HiddenField hdfBlogRoll;
        protected global::System.Web.UI.WebControls.Label lblComment;
        protected global::System.Web.UI.WebControls.RadioButtonList rdoComment;
        protected global::System.Web.UI.WebControls.HiddenField hdfComment;
        protected global::System.Web.UI.WebControls.Label lblTemplate;
        protected global::System.Web.UI.WebControls.RadioButtonList rdoTemplate;
        protected global::System.Web.UI.WebControls.HiddenField hdfTemplate;
        protected global::System.Web.UI.WebControls.Label lblSearch;
        protected global::System.Web.UI.WebControls.RadioButtonList rdoSearch;
        protected global::System.Web.UI.WebControls.HiddenField hdfSearch;
        protected global::System.Web.UI.WebControls.Label lblRSS;
        protected global::System.Web.UI.WebControls.RadioButtonList rdoRSS;
        protected global::System.Web.UI.WebControls.HiddenField hdfRSS;
        protected global::System.Web.UI.WebControls.Label lblRecentPost;
        protected global::System.Web.UI.WebControls.RadioButtonList rdoRecentPost;
        protected global::System.Web.UI.WebControls.HiddenField hdfRecentPost;
        protected global::System.Web.UI.WebControls.Label lblRelatedPost;
        protected global::System.Web.UI.WebControls.RadioButtonList rdoRelatedPost;
        protected global::System.Web.UI.WebControls.HiddenField hdfRelatedPost;
        protected global::System.Web.UI.WebControls.Label lblRecentComment;
        protected global::System.Web.UI.WebControls.RadioButtonList rdoRecentComment;
        protected global::System.Web.UI.WebControls.HiddenField hdfRecentComment;
        protected global::System.Web.UI.WebControls.Label lblArchive;
        protected global::System.Web.UI.WebControls.RadioButtonList rdoArchive;
        protected global::System.Web.UI.WebControls.HiddenField hdfArchive;
        protected global::System.Web.UI.WebControls.Label lblTag;
        protected global::System.Web.UI.WebControls.RadioButtonList rdoTag;
        protected global::System.Web.UI.WebControls.HiddenField hdfTag;
        protected global::System.Web.UI.WebControls.Label lblRatingController;
        protected global::System.Web.UI.WebControls.RadioButtonList rdoRatingController;
        protected global::System.Web.UI.WebControls.HiddenField hdfRatingController;
        protected global::System.Web.UI.WebControls.Label lblCategory;
        protected global::System.Web.UI.WebControls.RadioButtonList rdoCategory;
        protected global::System.Web.UI.WebControls.HiddenField hdfCategory;
        protected global::System.Web.UI.WebControls.ImageButton imbSaveBlogRoll;
        protected global::System.Web.UI.WebControls.Label lblSaveBlogRoll;
    }
}
