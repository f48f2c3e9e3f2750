namespace FentaTix.Modules.Blog.BlogSetting
{
    public partial class Archive
    {
        protected global::System.Web.UI.WebControls.Panel pnlArchive;
        protected global::AjaxControlToolkit.Accordion AccordionArchive;
        protected global::AjaxControlToolkit.AccordionPane AccordionCategory;
        protected global::System.Web.UI.WebControls.Label lblCategory;
        protected CategorySetting CategorySetting1;
        protected global::AjaxControlToolkit.AccordionPane AccordionDate;
        protected global::System.Web.UI.WebControls.Label lblDate;
        protected MonthArchive MonthArchive1;
        protected global::AjaxControlToolkit.AccordionPane AccordionTag;
        protected global::System.Web.UI.WebControls.Label lblTags;
        protected TagSetting TagSetting1;
    }
}
