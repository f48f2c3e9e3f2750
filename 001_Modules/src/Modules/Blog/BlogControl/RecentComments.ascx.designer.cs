namespace FentaTix.Modules.Blog.BlogControl
{
    public partial class RecentComments
    {
        protected global::System.Web.UI.WebControls.Panel pnlRecentComment;
        protected global::System.Web.UI.WebControls.HiddenField hdnRecentComment;
        protected global::System.Web.UI.WebControls.GridView gdvRecentComment;
    }
}
