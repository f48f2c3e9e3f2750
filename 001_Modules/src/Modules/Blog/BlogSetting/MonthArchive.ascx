<%@ Control Language="C#" AutoEventWireup="true" Inherits="FentaTix.Modules.Blog.BlogSetting.MonthArchive" %>
<asp:Panel ID="pnlBlogArchiveSetting" runat="server">
    <table>
        <tr><td><asp:Label ID="lblDisplayArchive" runat="server" Text="Show archive" AssociatedControlID="rdoShowMonthArchive" /></td>
            <td><asp:RadioButtonList ID="rdoShowMonthArchive" runat="server" RepeatDirection="Horizontal" /><asp:HiddenField ID="hdfShowMonthArchive" runat="server" Value="ShowArchive" /></td></tr>
        <tr><td><asp:Label ID="lblArchiveTitle" runat="server" Text="Archive title" AssociatedControlID="txtArchiveTitle" /></td>
            <td><asp:TextBox ID="txtArchiveTitle" runat="server" /><asp:HiddenField ID="hdfArchiveTitle" runat="server" Value="ArchiveTitle" />
                <asp:RequiredFieldValidator ID="rfvtitle" runat="server" ControlToValidate="txtArchiveTitle" ErrorMessage="*" ValidationGroup="MonthArchive" /></td></tr>
        <tr><td><asp:Label ID="lblDisplayMonthIn" runat="server" Text="Display months in" AssociatedControlID="ddlDisplayDateIn" /></td>
            <td><asp:DropDownList ID="ddlDisplayDateIn" runat="server" /><asp:HiddenField ID="hdfDisplayDateIn" runat="server" Value="DisplayMonthIn" /></td></tr>
        <tr><td><asp:Label ID="lblYearOrder" runat="server" Text="Year order" AssociatedControlID="ddlYearOrder" /></td>
            <td><asp:DropDownList ID="ddlYearOrder" runat="server" /><asp:HiddenField ID="hdfYearOrder" runat="server" Value="YearOrder" /></td></tr>
        <tr><td><asp:Label ID="lblMonthOrder" runat="server" Text="Month order" AssociatedControlID="ddlMonthOrder" /></td>
            <td><asp:DropDownList ID="ddlMonthOrder" runat="server" /><asp:HiddenField ID="hdfMonthOrder" runat="server" Value="MonthOrder" /></td></tr>
    </table>
    <asp:ImageButton ID="imbSaveArchiveSetting" runat="server" AlternateText="Save" ValidationGroup="MonthArchive" OnClick="imbSaveArchiveSetting_Click" />
    <asp:Label ID="lblSaveArchive" runat="server" Text="Save" AssociatedControlID="imbSaveArchiveSetting" />
</asp:Panel>
