<%@ Control Language="C#" AutoEventWireup="true" Inherits="FentaTix.Modules.Blog.BlogSetting.BloggerSetting" %>
<asp:Panel ID="pnlBlog" runat="server">
</asp:Panel>
