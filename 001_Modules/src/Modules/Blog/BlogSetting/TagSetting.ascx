<%@ Control Language="C#" AutoEventWireup="true" Inherits="FentaTix.Modules.Blog.BlogSetting.TagSetting" %>
<asp:Panel ID="pnlBlogtagSetting" runat="server">
    <table>
        <tr>
            <td><asp:Label ID="lblShowTags" runat="server" Text="Show tags" AssociatedControlID="rdoShowTags" /></td>
            <td><asp:RadioButtonList ID="rdoShowTags" runat="server" RepeatDirection="Horizontal" /><asp:HiddenField ID="hdfShowTags" runat="server" Value="ShowTags" /></td>
        </tr>
        <tr>
            <td><asp:Label ID="lblTagsTitle" runat="server" Text="Tags title" AssociatedControlID="txtTagsTitle" /></td>
            <td><asp:TextBox ID="txtTagsTitle" runat="server" /><asp:HiddenField ID="hdfTagsTitle" runat="server" Value="TagsTitle" /></td>
        </tr>
        <tr>
            <td><asp:Label ID="lblTagOrderBy" runat="server" Text="Order tags by" AssociatedControlID="ddlTagOrderBy" /></td>
            <td><asp:DropDownList ID="ddlTagOrderBy" runat="server" /><asp:HiddenField ID="hdfTagOrderBy" runat="server" Value="TagOrderBy" /></td>
        </tr>
        <tr>
            <td><asp:Label ID="lblTagOrder" runat="server" Text="Tag order" AssociatedControlID="ddlTagOrder" /></td>
            <td><asp:DropDownList ID="ddlTagOrder" runat="server" /><asp:HiddenField ID="hdfTagOrder" runat="server" Value="TagOrder" /></td>
        </tr>
    </table>
    <asp:ImageButton ID="imbSaveTagSetting" runat="server" AlternateText="Save" ValidationGroup="TagSetting" OnClick="imbSaveTagSetting_Click" />
    <asp:Label ID="lblSaveTagSetting" runat="server" Text="Save" AssociatedControlID="imbSaveTagSetting" />
</asp:Panel>
