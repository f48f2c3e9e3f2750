namespace FentaTix.Modules.Blog.BlogSetting
{
    public partial class BloggerSetting
    {
        protected global::System.Web.UI.WebControls.Panel pnlBlog;
    }
}
