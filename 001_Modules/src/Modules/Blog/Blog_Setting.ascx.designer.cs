namespace FentaTix.Modules.Blog
{
    public partial class Blog_Setting
    {
        protected global::System.Web.UI.UpdatePanel udpSetting;
        protected global::AjaxControlToolkit.TabContainer TabSetting;
        protected global::AjaxControlToolkit.TabPanel TabMainSetting;
        protected global::System.Web.UI.WebControls.Label lblMasterSetting;
        protected global::FentaTix.Modules.Blog.BlogSetting.BlogSetting BlogMasterSetting1;
        protected global::AjaxControlToolkit.TabPanel TabGeneral;
        protected global::System.Web.UI.WebControls.Label lblGeneralHeader;
        protected global::FentaTix.Modules.Blog.BlogSetting.GeneralSetting GeneralSetting1;
        protected global::AjaxControlToolkit.TabPanel TabPost;
        protected global::System.Web.UI.WebControls.Label lblPostHeader;
        protected global::FentaTix.Modules.Blog.BlogSetting.BlogPostSetting PostSetting1;
        protected global::AjaxControlToolkit.TabPanel TabComment;
        protected global::System.Web.UI.WebControls.Label lblCommentHeader;
        protected global::FentaTix.Modules.Blog.BlogSetting.CommentSetting CommentSetting1;
        protected global::AjaxControlToolkit.TabPanel TabArchive;
        protected global::System.Web.UI.WebControls.Label lblArchiveHeader;
        protected global::FentaTix.Modules.Blog.BlogSetting.Archive Archive1;
        protected global::AjaxControlToolkit.TabPanel TabBlogger;
        protected global::System.Web.UI.WebControls.Label lblBloggerHeader;
        protected global::FentaTix.Modules.Blog.BlogSetting.BloggerSetting BloggerSetting1;
        protected global::AjaxControlToolkit.TabPanel TabRss;
        protected global::System.Web.UI.WebControls.Label lblRssHeader;
        protected global::FentaTix.Modules.Blog.BlogSetting.RssSetting RssSetting1;
    }
}
