namespace FentaTix.Modules.Blog.BlogControlView
{
    public partial class SearchResult
    {
        protected global::System.Web.UI.WebControls.Label lblSearchTitle;
        protected global::System.Web.UI.WebControls.Panel pnlSearchResult;
        protected global::System.Web.UI.WebControls.GridView gdvSearchResult;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divPager;
        protected global::System.Web.UI.WebControls.Label lblBasePages;
        protected global::System.Web.UI.WebControls.TextBox txtPageNum;
        protected global::System.Web.UI.WebControls.RegularExpressionValidator revValidPAgenum;
        protected global::System.Web.UI.WebControls.LinkButton lnkCurrentPg;
        protected global::System.Web.UI.WebControls.Label lblof;
        protected global::System.Web.UI.WebControls.LinkButton lnkLastPg;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divPageNum;
        protected global::System.Web.UI.WebControls.LinkButton lnkNextPage;
        protected global::System.Web.UI.WebControls.LinkButton lnkPrevious;
    }
}
