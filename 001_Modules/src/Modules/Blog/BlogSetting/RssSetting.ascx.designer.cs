namespace FentaTix.Modules.Blog.BlogSetting
{
    public partial class RssSetting
    {
        protected global::System.Web.UI.WebControls.Panel pnlRssSetting;
        protected global::System.Web.UI.WebControls.Label lblShowRSS;
        protected global::System.Web.UI.WebControls.RadioButtonList rdoShowRSS;
        protected global::System.Web.UI.WebControls.HiddenField hdfShowRSS;
        protected global::System.Web.UI.WebControls.Label lblNumberOfFeed;
        protected global::System.Web.UI.WebControls.TextBox txtNumberOfFeed;
        protected global::System.Web.UI.WebControls.HiddenField hdfNumberOfFeed;
        protected global::System.Web.UI.WebControls.ImageButton imbSaveRssSetting;
        protected global::System.Web.UI.WebControls.Label lblSaveRssSetting;
    }
}
