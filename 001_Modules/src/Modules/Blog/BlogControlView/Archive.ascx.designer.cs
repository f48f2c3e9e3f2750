namespace FentaTix.Modules.Blog.BlogControlView
{
    public partial class Archive
    {
        protected global::System.Web.UI.WebControls.Panel pnlArchive;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divCategoryView;
        protected global::System.Web.UI.WebControls.Label lblArchive;
        protected global::System.Web.UI.WebControls.Panel pnlArchiveByTree;
        protected global::System.Web.UI.WebControls.TreeView tvArchive;
        protected global::System.Web.UI.WebControls.Panel pnlArchiveByddl;
        protected global::System.Web.UI.WebControls.DropDownList ddlArchive;
        protected global::System.Web.UI.WebControls.Button btnArchiveGo;
    }
}
