<%@ Control Language="C#" AutoEventWireup="true" Inherits="FentaTix.Modules.Blog.BlogSetting.CategorySetting" %>
<asp:Panel ID="pnlBlogCategorySetting" runat="server">
</asp:Panel>
