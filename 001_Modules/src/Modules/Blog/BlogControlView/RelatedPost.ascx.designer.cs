namespace FentaTix.Modules.Blog.BlogControlView
{
    public partial class RelatedPost
    {
        protected global::System.Web.UI.WebControls.Panel pnlRelatedPost;
        protected global::System.Web.UI.WebControls.Label lblRelatedPost;
        protected global::System.Web.UI.WebControls.GridView gdvRelatedPost;
    }
}
