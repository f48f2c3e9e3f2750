namespace FentaTix.Modules.Blog.BlogSetting
{
    public partial class CategorySetting
    {
        protected global::System.Web.UI.WebControls.Panel pnlBlogCategorySetting;
    }
}
