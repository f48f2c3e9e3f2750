namespace FentaTix.Modules.Blog.BlogSetting
{
    public partial class RecentPostSetting
    {
        protected global::System.Web.UI.WebControls.Panel pnlBlogRecentPostSetting;
    }
}
