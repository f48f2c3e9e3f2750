<%@ Control Language="C#" AutoEventWireup="true" Inherits="FentaTix.Modules.Blog.BlogSetting.RelatedPostSetting" %>
<asp:Panel ID="pnlBlogRelatedPostSetting" runat="server">
    <table>
        <tr><td><asp:Label ID="lblDisplayRelatedPost" runat="server" Text="Show related posts" AssociatedControlID="rdoShowRelatedPost" /></td>
            <td><asp:RadioButtonList ID="rdoShowRelatedPost" runat="server" RepeatDirection="Horizontal" /><asp:HiddenField ID="hdfShowRelatedPost" runat="server" Value="ShowRelatedPost" /></td></tr>
        <tr><td><asp:Label ID="lblRelatedPostTitle" runat="server" Text="Related posts title" AssociatedControlID="txtRelatedPostTitle" /></td>
            <td><asp:TextBox ID="txtRelatedPostTitle" runat="server" />
                <asp:RequiredFieldValidator ID="rfvTitle" runat="server" ControlToValidate="txtRelatedPostTitle" ErrorMessage="*" ValidationGroup="RelatedPostSetting" />
                <asp:HiddenField ID="hdfRelatedPostTitle" runat="server" Value="RelatedPostTitle" /></td></tr>
        <tr><td><asp:Label ID="lblShowDesc" runat="server" Text="Show description" AssociatedControlID="rdoShowDesc" /></td>
            <td><asp:RadioButtonList ID="rdoShowDesc" runat="server" RepeatDirection="Horizontal" /><asp:HiddenField ID="hdfShowDesc" runat="server" Value="ShowDesc" /></td></tr>
        <tr><td><asp:Label ID="lblDescLen" runat="server" Text="Description length" AssociatedControlID="txtDescLen" /></td>
            <td><asp:TextBox ID="txtDescLen" runat="server" />
                <asp:RequiredFieldValidator ID="rfvDescLen" runat="server" ControlToValidate="txtDescLen" ErrorMessage="*" ValidationGroup="RelatedPostSetting" />
                <asp:RegularExpressionValidator ID="revDescLen" runat="server" ControlToValidate="txtDescLen" ErrorMessage="Numbers only" ValidationExpression="^\d+$" ValidationGroup="RelatedPostSetting" />
                <asp:HiddenField ID="hdfDescLen" runat="server" Value="DescriptionLength" /></td></tr>
        <tr><td><asp:Label ID="lblNumberOfRelatedPost" runat="server" Text="Number of related posts" AssociatedControlID="txtNumberOfRelatedPost" /></td>
            <td><asp:TextBox ID="txtNumberOfRelatedPost" runat="server" />
                <asp:RequiredFieldValidator ID="rfvNumRelatedPost" runat="server" ControlToValidate="txtNumberOfRelatedPost" ErrorMessage="*" ValidationGroup="RelatedPostSetting" />
                <asp:RegularExpressionValidator ID="revNumRelatedPost" runat="server" ControlToValidate="txtNumberOfRelatedPost" ErrorMessage="Numbers only" ValidationExpression="^\d+$" ValidationGroup="RelatedPostSetting" />
                <asp:HiddenField ID="hdfNumberOfRelatedPost" runat="server" Value="NumberOfRelatedPost" /></td></tr>
    </table>
    <asp:ImageButton ID="imbSaveRelatedPostSetting" runat="server" AlternateText="Save" ValidationGroup="RelatedPostSetting" OnClick="imbSaveRelatedPostSetting_Click" />
    <asp:Label ID="lblSaveRelatedPost" runat="server" Text="Save" AssociatedControlID="imbSaveRelatedPostSetting" />
</asp:Panel>
