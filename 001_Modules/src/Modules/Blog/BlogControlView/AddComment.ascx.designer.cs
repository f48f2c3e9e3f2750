namespace FentaTix.Modules.Blog.BlogControlView
{
    public partial class AddComment
    {
        protected global::System.Web.UI.WebControls.Panel pnlCommentAdd;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl commentCount;
        protected global::System.Web.UI.WebControls.Label lblCommentCount;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divComment;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divAlertField;
        protected global::System.Web.UI.WebControls.Label lblAlert;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divCommentHeader;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divNameAddField;
        protected global::System.Web.UI.WebControls.TextBox txtName;
        protected global::System.Web.UI.WebControls.TextBox txtEmail;
        protected global::System.Web.UI.WebControls.TextBox txtURL;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divCommentField;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl simpleTextBox;
        protected global::System.Web.UI.WebControls.TextBox txtComment;
        protected global::AjaxControlToolkit.HTMLEditor.Editor edtComment;
        protected global::AjaxControlToolkit.HTMLEditor.Editor edtCommentWithoutEmotion;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divCaptcha;
        protected global::System.Web.UI.UpdatePanel CaptchaPanel;
        protected global::System.Web.UI.WebControls.Image CaptchaImage;
        protected global::System.Web.UI.WebControls.TextBox CaptchaValue;
        protected global::System.Web.UI.WebControls.CompareValidator cvCaptchaValue;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl pSubscribe;
        protected global::System.Web.UI.WebControls.CheckBox chkNotification;
        protected global::System.Web.UI.WebControls.Label lblCommentSubscription;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl pAddComment;
        protected global::AjaxControlToolkit.ModalPopupExtender mpeComment;
    }
}
