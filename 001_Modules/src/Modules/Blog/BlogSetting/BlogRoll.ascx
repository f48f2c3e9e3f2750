<%@ Control Language="C#" AutoEventWireup="true" Inherits="FentaTix.Modules.Blog.BlogSetting.BlogRoll" %>
<asp:Panel ID="pnlBlogRollSetting" runat="server">
    <table>
        <tr><td><asp:Label ID="lblDisplayBlogRoll" runat="server" Text="Show blog roll" AssociatedControlID="rdoShowBlogRoll" /></td>
            <td><asp:RadioButtonList ID="rdoShowBlogRoll" runat="server" RepeatDirection="Horizontal" /><asp:HiddenField ID="hdfShowBlogRoll" runat="server" Value="DisplayBlogRoll" /></td></tr>
        <tr><td><asp:Label ID="lblBlogRollTitle" runat="server" Text="Blog roll title" AssociatedControlID="txtBlogRollTitle" /></td>
            <td><asp:TextBox ID="txtBlogRollTitle" runat="server" />
                <asp:RequiredFieldValidator ID="rfvTitle" runat="server" ControlToValidate="txtBlogRollTitle" ErrorMessage="*" ValidationGroup="BlogRollSetting" />
                <asp:HiddenField ID="hdfBlogRollTitle" runat="server" Value="BlogRollTitle" /></td></tr>
        <tr><td><asp:Label ID="lblBlogRollOrder" runat="server" Text="Blog roll order" AssociatedControlID="ddlBlogRollOrder" /></td>
            <td><asp:DropDownList ID="ddlBlogRollOrder" runat="server" /><asp:HiddenField ID="hdfBlogRollOrder" runat="server" Value="DisplayBlogRollOrder" /></td></tr>
        <tr><td><asp:Label ID="lblBlogRollMaxNumLink" runat="server" Text="Maximum number of links" AssociatedControlID="txtBlogRollMaxNumLink" /></td>
            <td><asp:TextBox ID="txtBlogRollMaxNumLink" runat="server" />
                <asp:RegularExpressionValidator ID="revBlogRollMaxLink" runat="server" ControlToValidate="txtBlogRollMaxNumLink" ErrorMessage="Numbers only" ValidationExpression="^\d+$" ValidationGroup="BlogRollSetting" />
                <asp:CheckBox ID="chkBlogRollMaxNumLink" runat="server" /><asp:Label ID="lblDisplayBlogRollMaxNumLink" runat="server" Text="Unlimited" AssociatedControlID="chkBlogRollMaxNumLink" />
                <asp:HiddenField ID="hdfBlogRollMaxNumLink" runat="server" Value="MaxNumberOfLink" /></td></tr>
    </table>
    <asp:ImageButton ID="imbSaveBlogRollOrderSetting" runat="server" AlternateText="Save" ValidationGroup="BlogRollSetting" OnClick="imbSaveBlogRollOrderSetting_Click" />
    <asp:Label ID="lblSaveBlogRollOrder" runat="server" Text="Save" AssociatedControlID="imbSaveBlogRollOrderSetting" />
</asp:Panel>
