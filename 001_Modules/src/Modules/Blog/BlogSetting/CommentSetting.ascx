<%@ Control Language="C#" AutoEventWireup="true" Inherits="FentaTix.Modules.Blog.BlogSetting.CommentSetting" %>
<asp:Panel ID="pnlMainComment" runat="server">
    <table>
        <tr>
            <td><asp:Label ID="lblCloseCommentAfter" runat="server" Text="Close comment after (days, 0 never)" AssociatedControlID="txtCloseCommentAfter" /></td>
            <td><asp:TextBox ID="txtCloseCommentAfter" runat="server" /><asp:HiddenField ID="hdfCloseCommentAfter" runat="server" Value="CloseCommentAfter" /></td>
        </tr>
        <tr>
            <td><asp:Label ID="lblCommentEditor" runat="server" Text="Comment editor" AssociatedControlID="ddlCommentEditor" /></td>
            <td><asp:DropDownList ID="ddlCommentEditor" runat="server" /><asp:HiddenField ID="hdfCommentEditor" runat="server" Value="CommentEditor" /></td>
        </tr>
        <tr>
            <td><asp:Label ID="lblCommentorAllowed" runat="server" Text="Who may comment" AssociatedControlID="ddlCommentorAllowed" /></td>
            <td><asp:DropDownList ID="ddlCommentorAllowed" runat="server" /><asp:HiddenField ID="hdfCommentorAllowed" runat="server" Value="CommentorAllowed" /></td>
        </tr>
        <tr>
            <td><asp:Label ID="lblDisplayCaptcha" runat="server" Text="Display captcha" AssociatedControlID="rdoDisplayCaptcha" /></td>
            <td><asp:RadioButtonList ID="rdoDisplayCaptcha" runat="server" RepeatDirection="Horizontal" /><asp:HiddenField ID="hdfDisplayCaptcha" runat="server" Value="DisplayCaptcha" /></td>
        </tr>
        <tr>
            <td><asp:Label ID="lblDisplaySubscribeComment" runat="server" Text="Display subscribe to comments" AssociatedControlID="rdoDisplaySubscribeComment" /></td>
            <td><asp:RadioButtonList ID="rdoDisplaySubscribeComment" runat="server" RepeatDirection="Horizontal" /><asp:HiddenField ID="hdfDisplaySubscribeComment" runat="server" Value="DisplaySubscribeComment" /></td>
        </tr>
        <tr>
            <td><asp:Label ID="lblDisplayComment" runat="server" Text="Display comments" AssociatedControlID="rdoDisplayComment" /></td>
            <td><asp:RadioButtonList ID="rdoDisplayComment" runat="server" RepeatDirection="Horizontal" /><asp:HiddenField ID="hdfDisplayComment" runat="server" Value="DisplayComment" /></td>
        </tr>
        <tr>
            <td><asp:Label ID="lblMaxNumberOfCommentRootLevel" runat="server" Text="Maximum comments at root level (0 unlimited)" AssociatedControlID="txtMaxNumberOfCommentRootLevel" /></td>
            <td><asp:TextBox ID="txtMaxNumberOfCommentRootLevel" runat="server" /><asp:HiddenField ID="hdfMaxNumberOfCommentRootLevel" runat="server" Value="MaxNumberOfCommentRootLevel" /></td>
        </tr>
        <tr>
            <td><asp:Label ID="lblMaxNumberOfCommentDeepLevel" runat="server" Text="Maximum depth of nested comments" AssociatedControlID="txtMaxNumberOfCommentDeepLevel" /></td>
            <td><asp:TextBox ID="txtMaxNumberOfCommentDeepLevel" runat="server" /><asp:HiddenField ID="hdfMaxNumberOfCommentDeepLevel" runat="server" Value="MaxNumberOfCommentDeepLevel" /></td>
        </tr>
        <tr>
            <td><asp:Label ID="lblIsCommentModerated" runat="server" Text="Moderate comments" AssociatedControlID="rdoIsCommentModerated" /></td>
            <td><asp:RadioButtonList ID="rdoIsCommentModerated" runat="server" RepeatDirection="Horizontal" /><asp:HiddenField ID="hdfIsCommentModerated" runat="server" Value="IsCommentModerated" /></td>
        </tr>
        <tr>
            <td><asp:Label ID="lblModerateCommentIfNumberOfLinks" runat="server" Text="Moderate a comment with this many links (0 never)" AssociatedControlID="txtModerateCommentIfNumberOfLinks" /></td>
            <td><asp:TextBox ID="txtModerateCommentIfNumberOfLinks" runat="server" /><asp:HiddenField ID="hdfModerateCommentIfNumberOfLinks" runat="server" Value="ModerateCommentIfNumberOfLinks" /></td>
        </tr>
        <tr>
            <td><asp:Label ID="lblModerateIfCommentContains" runat="server" Text="Moderate a comment that contains (comma separated)" AssociatedControlID="txtModerateIfCommentContains" /></td>
            <td><asp:TextBox ID="txtModerateIfCommentContains" runat="server" /><asp:HiddenField ID="hdfModerateIfCommentContains" runat="server" Value="ModerateIfCommentContains" /></td>
        </tr>
        <tr>
            <td><asp:Label ID="lblEmailNotificationOnNewComment" runat="server" Text="E-mail the blogger on a new comment" AssociatedControlID="rdoEmailNotificationOnNewComment" /></td>
            <td><asp:RadioButtonList ID="rdoEmailNotificationOnNewComment" runat="server" RepeatDirection="Horizontal" /><asp:HiddenField ID="hdfEmailNotificationOnNewComment" runat="server" Value="EmailNotificationOnNewComment" /></td>
        </tr>
        <tr>
            <td><asp:Label ID="lblRemoveIfCommentContains" runat="server" Text="Remove a comment that contains (comma separated)" AssociatedControlID="txtRemoveIfCommentContains" /></td>
            <td><asp:TextBox ID="txtRemoveIfCommentContains" runat="server" /><asp:HiddenField ID="hdfRemoveIfCommentContains" runat="server" Value="RemoveIfCommentContains" /></td>
        </tr>
        <tr>
            <td><asp:Label ID="lblEnableNestedComment" runat="server" Text="Enable nested comments" AssociatedControlID="rdoEnableNestedComment" /></td>
            <td><asp:RadioButtonList ID="rdoEnableNestedComment" runat="server" RepeatDirection="Horizontal" /><asp:HiddenField ID="hdfEnableNestedComment" runat="server" Value="EnableNestedComment" /></td>
        </tr>
        <tr>
            <td><asp:Label ID="lblFormatEmotion" runat="server" Text="Format emoticons" AssociatedControlID="rdoFormatEmotion" /></td>
            <td><asp:RadioButtonList ID="rdoFormatEmotion" runat="server" RepeatDirection="Horizontal" /><asp:HiddenField ID="hdfFormatEmotion" runat="server" Value="FormatEmotion" /></td>
        </tr>
        <tr>
            <td><asp:Label ID="lblDisplayCommentsAtTop" runat="server" Text="Comments shown first" AssociatedControlID="ddlDisplayCommentsAtTop" /></td>
            <td><asp:DropDownList ID="ddlDisplayCommentsAtTop" runat="server" /><asp:HiddenField ID="hdfDisplayCommentsAtTop" runat="server" Value="DisplayCommentsAtTop" /></td>
        </tr>
        <tr>
            <td><asp:Label ID="lblBlackListIfCommentContains" runat="server" Text="Black list a commenter whose comment contains (comma separated)" AssociatedControlID="txtBlackListIfCommentContains" /></td>
            <td><asp:TextBox ID="txtBlackListIfCommentContains" runat="server" /><asp:HiddenField ID="hdfBlackListIfCommentContains" runat="server" Value="BlackListIfCommentContains" /></td>
        </tr>
    </table>
    <asp:ImageButton ID="imbSaveCommentSetting" runat="server" AlternateText="Save" ValidationGroup="CommentSetting" OnClick="imbSaveCommentSetting_Click" />
    <asp:Label ID="lblSaveComment" runat="server" Text="Save" AssociatedControlID="imbSaveCommentSetting" />
</asp:Panel>
