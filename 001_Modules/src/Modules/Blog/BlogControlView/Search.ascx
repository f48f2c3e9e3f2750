<%@ Control Language="C#" AutoEventWireup="true" Inherits="FentaTix.Modules.Blog.BlogControlView.Search" %>
<%@ Register Assembly="AjaxControlToolkit" Namespace="AjaxControlToolkit" TagPrefix="ajaxToolkit" %>
<div class="sfBlogSearch">
    <asp:ImageButton ID="imbRSS" runat="server" AlternateText="RSS" CausesValidation="false" OnClick="imbRSS_Click" />
    <asp:Panel ID="pnlSearch" runat="server">
        <asp:Panel ID="pnlBtnSearch" runat="server">
            <asp:TextBox ID="txtSearch" runat="server" />
            <asp:RequiredFieldValidator ID="rfvSearch" runat="server" ControlToValidate="txtSearch" ErrorMessage="*" ValidationGroup="BlogSearch" />
            <ajaxToolkit:TextBoxWatermarkExtender ID="wmeSearchText" runat="server" TargetControlID="txtSearch" WatermarkText="Search" />
            <asp:Button ID="btnSearch" runat="server" Text="Search" ValidationGroup="BlogSearch" OnClick="btnSearch_Click" />
        </asp:Panel>
    </asp:Panel>
</div>
