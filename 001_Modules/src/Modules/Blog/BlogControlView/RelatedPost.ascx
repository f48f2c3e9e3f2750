<%@ Control Language="C#" AutoEventWireup="true" Inherits="FentaTix.Modules.Blog.BlogControlView.RelatedPost" %>
<asp:Panel ID="pnlRelatedPost" runat="server" CssClass="sfBlogRelatedPost">
    <h2><asp:Label ID="lblRelatedPost" runat="server" Text="Related Posts" /></h2>
    <asp:GridView ID="gdvRelatedPost" runat="server" AutoGenerateColumns="false" ShowHeader="false" GridLines="None"
        DataKeyNames="BlogPostID" OnRowDataBound="gdvRelatedPost_RowDataBound">
        <Columns>
            <asp:TemplateField>
                <ItemTemplate>
                    <asp:HyperLink ID="hpkPostTitle" runat="server" Text='<%# Eval("BlogPostTitle") %>' />
                    <asp:Label ID="lblPostDesc" runat="server" CssClass="sfPostDesc" Text='<%# Eval("BlogPostShortDescription") %>' />
                </ItemTemplate>
            </asp:TemplateField>
        </Columns>
    </asp:GridView>
</asp:Panel>
