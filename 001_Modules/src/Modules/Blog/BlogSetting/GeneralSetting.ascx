<%@ Control Language="C#" AutoEventWireup="true" Inherits="FentaTix.Modules.Blog.BlogSetting.GeneralSetting" %>
<asp:Panel ID="pnlGeneralMain" runat="server">
    <table>
        <tr>
            <td><asp:Label ID="lblBlogTitle" runat="server" Text="Blog title" AssociatedControlID="txtBlogTitle" /></td>
            <td><asp:TextBox ID="txtBlogTitle" runat="server" /><asp:HiddenField ID="hdfBlogTitle" runat="server" Value="BlogTitle" /></td>
        </tr>
        <tr>
            <td><asp:Label ID="lblBlogEmail" runat="server" Text="Blog e-mail" AssociatedControlID="txtBlogEmail" /></td>
            <td><asp:TextBox ID="txtBlogEmail" runat="server" /><asp:HiddenField ID="hdfBlogEmail" runat="server" Value="BlogEmail" /></td>
        </tr>
        <tr>
            <td><asp:Label ID="lblDateFormat" runat="server" Text="Date format" AssociatedControlID="ddlDateFormat" /></td>
            <td><asp:DropDownList ID="ddlDateFormat" runat="server" /><asp:HiddenField ID="hdfDateFormat" runat="server" Value="DateFormat" /></td>
        </tr>
    </table>
    <asp:ImageButton ID="imbSaveGeneralSetting" runat="server" AlternateText="Save" ValidationGroup="GeneralSetting" OnClick="imbSaveGeneralSetting_Click" />
    <asp:Label ID="lblSaveGeneral" runat="server" Text="Save" AssociatedControlID="imbSaveGeneralSetting" />
</asp:Panel>
