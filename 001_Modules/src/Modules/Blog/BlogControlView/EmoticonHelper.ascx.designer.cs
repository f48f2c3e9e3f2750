namespace FentaTix.Modules.Blog.BlogControlView
{
    public partial class EmoticonHelper
    {
        protected global::System.Web.UI.WebControls.Repeater HelpRepeater;
    }
}
