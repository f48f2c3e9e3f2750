<%@ Control Language="C#" AutoEventWireup="true" Inherits="FentaTix.Modules.Blog.BlogSetting.RssSetting" %>
<asp:Panel ID="pnlRssSetting" runat="server">
    <table>
        <tr>
            <td><asp:Label ID="lblShowRSS" runat="server" Text="Show RSS" AssociatedControlID="rdoShowRSS" /></td>
            <td><asp:RadioButtonList ID="rdoShowRSS" runat="server" RepeatDirection="Horizontal" /><asp:HiddenField ID="hdfShowRSS" runat="server" Value="ShowRSS" /></td>
        </tr>
        <tr>
            <td><asp:Label ID="lblNumberOfFeed" runat="server" Text="Number of posts in the feed" AssociatedControlID="txtNumberOfFeed" /></td>
            <td><asp:TextBox ID="txtNumberOfFeed" runat="server" /><asp:HiddenField ID="hdfNumberOfFeed" runat="server" Value="NumberOfFeed" /></td>
        </tr>
    </table>
    <asp:ImageButton ID="imbSaveRssSetting" runat="server" AlternateText="Save" ValidationGroup="RssSetting" OnClick="imbSaveRssSetting_Click" />
    <asp:Label ID="lblSaveRssSetting" runat="server" Text="Save" AssociatedControlID="imbSaveRssSetting" />
</asp:Panel>
