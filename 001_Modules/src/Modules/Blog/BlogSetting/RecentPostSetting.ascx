<%@ Control Language="C#" AutoEventWireup="true" Inherits="FentaTix.Modules.Blog.BlogSetting.RecentPostSetting" %>
<asp:Panel ID="pnlBlogRecentPostSetting" runat="server">
</asp:Panel>
