<%@ Control Language="C#" AutoEventWireup="true" Inherits="FentaTix.Modules.Blog.BlogControlView.Archive" %>
<asp:Panel ID="pnlArchive" runat="server" CssClass="sfBlogArchive">
    <div id="divCategoryView" runat="server">
        <h2><asp:Label ID="lblArchive" runat="server" Text="Archive" /></h2>
        <asp:Panel ID="pnlArchiveByTree" runat="server">
            <asp:TreeView ID="tvArchive" runat="server" OnSelectedNodeChanged="tvArchive_SelectedNodeChanged" />
        </asp:Panel>
        <asp:Panel ID="pnlArchiveByddl" runat="server">
            <asp:DropDownList ID="ddlArchive" runat="server" />
            <asp:Button ID="btnArchiveGo" runat="server" Text="Go" CausesValidation="false" OnClick="btnArchiveGo_Click" />
        </asp:Panel>
    </div>
</asp:Panel>
