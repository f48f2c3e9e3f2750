<%@ Control Language="C#" AutoEventWireup="true" Inherits="FentaTix.Modules.Blog.BlogControlView.AddComment" %>
<%@ Register Assembly="AjaxControlToolkit" Namespace="AjaxControlToolkit" TagPrefix="ajaxToolkit" %>
<%@ Register Assembly="AjaxControlToolkit" Namespace="AjaxControlToolkit.HTMLEditor" TagPrefix="ajaxEditor" %>
<asp:Panel ID="pnlCommentAdd" runat="server" CssClass="sfBlogComments">
    <a name="blogcomment"></a>
    <h3 id="commentCount" runat="server">Comments (<asp:Label ID="lblCommentCount" runat="server" Text="0" />)</h3>
    <div id="divComment" runat="server" class="cssClassComments"></div>
    <asp:HyperLink ID="hlkAddComment" runat="server" NavigateUrl="javascript:void(0)" Style="display:none" />
    <asp:Panel ID="pnlAddComment" runat="server" CssClass="sfBlogCommentPopup">
        <div id="divAlertField" runat="server" visible="false">
            <asp:Label ID="lblAlert" runat="server" />
        </div>
        <div id="divCommentHeader" runat="server"><h3>Leave a comment</h3></div>
        <div id="divNameAddField" runat="server">
            <p><asp:Label ID="lblName" runat="server" AssociatedControlID="txtName" Text="Name" /> <asp:TextBox ID="txtName" runat="server" /><asp:RequiredFieldValidator ID="rfvName" runat="server" ControlToValidate="txtName" ErrorMessage="*" ValidationGroup="BlogComment" /></p>
            <p><asp:Label ID="lblEmail" runat="server" AssociatedControlID="txtEmail" Text="Email" /> <asp:TextBox ID="txtEmail" runat="server" /><asp:RequiredFieldValidator ID="rfvEmail" runat="server" ControlToValidate="txtEmail" ErrorMessage="*" ValidationGroup="BlogComment" /></p>
            <p><asp:Label ID="lblURL" runat="server" AssociatedControlID="txtURL" Text="Website" /> <asp:TextBox ID="txtURL" runat="server" /></p>
        </div>
        <div id="divCommentField" runat="server">
            <div id="simpleTextBox" runat="server">
                <asp:TextBox ID="txtComment" runat="server" TextMode="MultiLine" Rows="6" />
                <asp:RequiredFieldValidator ID="rfvComment" runat="server" ControlToValidate="txtComment" ErrorMessage="*" ValidationGroup="BlogComment" />
            </div>
            <ajaxEditor:Editor ID="edtComment" runat="server" Rows="6" />
            <ajaxEditor:Editor ID="edtCommentWithoutEmotion" runat="server" Rows="6" Visible="false" />
        </div>
        <div id="divCaptcha" runat="server">
            <asp:UpdatePanel ID="CaptchaPanel" runat="server" UpdateMode="Conditional">
                <ContentTemplate>
                    <asp:Image ID="CaptchaImage" runat="server" AlternateText="Captcha" />
                    <asp:ImageButton ID="Refresh" runat="server" ImageUrl="~/Modules/Blog/images/refresh.png" AlternateText="Refresh" CausesValidation="false" OnClick="Refresh_Click" />
                    <asp:TextBox ID="CaptchaValue" runat="server" />
                    <asp:RequiredFieldValidator ID="rfvCaptchaValue" runat="server" ControlToValidate="CaptchaValue" ErrorMessage="*" ValidationGroup="BlogComment" />
                    <asp:CompareValidator ID="cvCaptchaValue" runat="server" ControlToValidate="CaptchaValue" Operator="Equal" ErrorMessage="Wrong code" ValidationGroup="BlogComment" />
                </ContentTemplate>
            </asp:UpdatePanel>
        </div>
        <p id="pSubscribe" runat="server">
            <asp:CheckBox ID="chkNotification" runat="server" />
            <asp:Label ID="lblCommentSubscription" runat="server" AssociatedControlID="chkNotification" Text="Notify me of new comments" />
        </p>
        <p id="pAddComment" runat="server">
            <asp:Button ID="btnAddComment" runat="server" Text="Add comment" ValidationGroup="BlogComment" OnClick="btnAddComment_Click" />
        </p>
    </asp:Panel>
    <ajaxToolkit:ModalPopupExtender ID="mpeComment" runat="server" TargetControlID="hlkAddComment" PopupControlID="pnlAddComment" />
</asp:Panel>
