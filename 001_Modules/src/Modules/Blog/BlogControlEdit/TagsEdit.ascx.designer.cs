namespace FentaTix.Modules.Blog.BlogControlEdit
{
    public partial class TagsEdit
    {
        protected global::System.Web.UI.UpdatePanel UpdatePanel1;
        protected global::System.Web.UI.WebControls.Panel pnlTagsViewMode;
        protected global::System.Web.UI.WebControls.GridView gdvBlogTag;
    }
}
