namespace FentaTix.Modules.Blog.BlogControlView
{
    public partial class Search
    {
        protected global::System.Web.UI.WebControls.ImageButton imbRSS;
        protected global::System.Web.UI.WebControls.Panel pnlSearch;
        protected global::System.Web.UI.WebControls.Panel pnlBtnSearch;
        protected global::System.Web.UI.WebControls.TextBox txtSearch;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator rfvSearch;
        protected global::AjaxControlToolkit.TextBoxWatermarkExtender wmeSearchText;
        protected global::System.Web.UI.WebControls.Button btnSearch;
    }
}
