namespace FentaTix.Modules.Blog.BlogSetting
{
    public partial class CommentSetting
    {
        protected global::System.Web.UI.WebControls.Panel pnlMainComment;
        protected global::System.Web.UI.WebControls.Label lblCloseCommentAfter;
        protected global::System.Web.UI.WebControls.TextBox txtCloseCommentAfter;
        protected global::System.Web.UI.WebControls.HiddenField hdfCloseCommentAfter;
        protected global::System.Web.UI.WebControls.Label lblCommentEditor;
        protected global::System.Web.UI.WebControls.DropDownList ddlCommentEditor;
        protected global::System.Web.UI.WebControls.HiddenField hdfCommentEditor;
        protected global::System.Web.UI.WebControls.Label lblCommentorAllowed;
        protected global::System.Web.UI.WebControls.DropDownList ddlCommentorAllowed;
        protected global::System.Web.UI.WebControls.HiddenField hdfCommentorAllowed;
        protected global::System.Web.UI.WebControls.Label lblDisplayCaptcha;
        protected global::System.Web.UI.WebControls.RadioButtonList rdoDisplayCaptcha;
        protected global::System.Web.UI.WebControls.HiddenField hdfDisplayCaptcha;
        protected global::System.Web.UI.WebControls.Label lblDisplaySubscribeComment;
        protected global::System.Web.UI.WebControls.RadioButtonList rdoDisplaySubscribeComment;
        protected global::System.Web.UI.WebControls.HiddenField hdfDisplaySubscribeComment;
        protected global::System.Web.UI.WebControls.Label lblDisplayComment;
        protected global::System.Web.UI.WebControls.RadioButtonList rdoDisplayComment;
        protected global::System.Web.UI.WebControls.HiddenField hdfDisplayComment;
        protected global::System.Web.UI.WebControls.Label lblMaxNumberOfCommentRootLevel;
        protected global::System.Web.UI.WebControls.TextBox txtMaxNumberOfCommentRootLevel;
        protected global::System.Web.UI.WebControls.HiddenField hdfMaxNumberOfCommentRootLevel;
        protected global::System.Web.UI.WebControls.Label lblMaxNumberOfCommentDeepLevel;
        protected global::System.Web.UI.WebControls.TextBox txtMaxNumberOfCommentDeepLevel;
        protected global::System.Web.UI.WebControls.HiddenField hdfMaxNumberOfCommentDeepLevel;
        protected global::System.Web.UI.WebControls.Label lblIsCommentModerated;
        protected global::System.Web.UI.WebControls.RadioButtonList rdoIsCommentModerated;
        protected global::System.Web.UI.WebControls.HiddenField hdfIsCommentModerated;
        protected global::System.Web.UI.WebControls.Label lblModerateCommentIfNumberOfLinks;
        protected global::System.Web.UI.WebControls.TextBox txtModerateCommentIfNumberOfLinks;
        protected global::System.Web.UI.WebControls.HiddenField hdfModerateCommentIfNumberOfLinks;
        protected global::System.Web.UI.WebControls.Label lblModerateIfCommentContains;
        protected global::System.Web.UI.WebControls.TextBox txtModerateIfCommentContains;
        protected global::System.Web.UI.WebControls.HiddenField hdfModerateIfCommentContains;
        protected global::System.Web.UI.WebControls.Label lblEmailNotificationOnNewComment;
        protected global::System.Web.UI.WebControls.RadioButtonList rdoEmailNotificationOnNewComment;
        protected global::System.Web.UI.WebControls.HiddenField hdfEmailNotificationOnNewComment;
        protected global::System.Web.UI.WebControls.Label lblRemoveIfCommentContains;
        protected global::System.Web.UI.WebControls.TextBox txtRemoveIfCommentContains;
        protected global::System.Web.UI.WebControls.HiddenField hdfRemoveIfCommentContains;
        protected global::System.Web.UI.WebControls.Label lblEnableNestedComment;
        protected global::System.Web.UI.WebControls.RadioButtonList rdoEnableNestedComment;
        protected global::System.Web.UI.WebControls.HiddenField hdfEnableNestedComment;
        protected global::System.Web.UI.WebControls.Label lblFormatEmotion;
        protected global::System.Web.UI.WebControls.RadioButtonList rdoFormatEmotion;
        protected global::System.Web.UI.WebControls.HiddenField hdfFormatEmotion;
        protected global::System.Web.UI.WebControls.Label lblDisplayCommentsAtTop;
        protected global::System.Web.UI.WebControls.DropDownList ddlDisplayCommentsAtTop;
        protected global::System.Web.UI.WebControls.HiddenField hdfDisplayCommentsAtTop;
        protected global::System.Web.UI.WebControls.Label lblBlackListIfCommentContains;
        protected global::System.Web.UI.WebControls.TextBox txtBlackListIfCommentContains;
        protected global::System.Web.UI.WebControls.HiddenField hdfBlackListIfCommentContains;
        protected global::System.Web.UI.WebControls.ImageButton imbSaveCommentSetting;
        protected global::System.Web.UI.WebControls.Label lblSaveComment;
    }
}
