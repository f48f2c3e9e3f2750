namespace FentaTix.Modules.Blog.BlogSetting
{
    public partial class RatingSetting
    {
        protected global::System.Web.UI.WebControls.Panel pnlRatingSetting;
        protected global::System.Web.UI.WebControls.RadioButtonList rdoShowRating;
        protected global::System.Web.UI.WebControls.HiddenField hdfShowRating;
        protected global::System.Web.UI.WebControls.RadioButtonList rdoDisplayStarRating;
        protected global::System.Web.UI.WebControls.HiddenField hdfDisplayStarRating;
        protected global::System.Web.UI.WebControls.RadioButtonList rdoDisplayThumbRating;
        protected global::System.Web.UI.WebControls.HiddenField hdfDisplayThumbRating;
        protected global::System.Web.UI.WebControls.RadioButtonList rdoRatingViewDetail;
        protected global::System.Web.UI.WebControls.HiddenField hdfRatingViewDetail;
        protected global::System.Web.UI.WebControls.DropDownList ddlStarType;
        protected global::System.Web.UI.WebControls.HiddenField hdfStarType;
        protected global::System.Web.UI.WebControls.DropDownList ddlNumberOfStars;
        protected global::System.Web.UI.WebControls.HiddenField hdfNumberOfStars;
        protected global::System.Web.UI.WebControls.DropDownList ddlTrackBy;
        protected global::System.Web.UI.WebControls.HiddenField hdfTrackBy;
        protected global::System.Web.UI.WebControls.TextBox txtRatingTrackTime;
        protected global::System.Web.UI.WebControls.HiddenField hdfRatingTrackTime;
        protected global::System.Web.UI.WebControls.TextBox txtRateUp;
        protected global::System.Web.UI.WebControls.HiddenField hdfRateUp;
        protected global::System.Web.UI.WebControls.TextBox txtRateDown;
        protected global::System.Web.UI.WebControls.HiddenField hdfRateDown;
        protected global::System.Web.UI.WebControls.TextBox txtVoteText;
        protected global::System.Web.UI.WebControls.HiddenField hdfVoteText;
        protected global::System.Web.UI.WebControls.HiddenField hdfStarLabel;
        protected global::System.Web.UI.WebControls.ImageButton imbSaveRatingSetting;
    }
}
