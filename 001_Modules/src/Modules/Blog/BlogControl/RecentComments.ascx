<%@ Control Language="C#" AutoEventWireup="true" Inherits="FentaTix.Modules.Blog.BlogControl.RecentComments" %>
<asp:Panel ID="pnlRecentComment" runat="server" CssClass="sfBlogRecentComments">
    <asp:HiddenField ID="hdnRecentComment" runat="server" />
    <h2><%= HttpUtility.HtmlEncode(hdnRecentComment.Value) %></h2>
    <asp:GridView ID="gdvRecentComment" runat="server" AutoGenerateColumns="false" ShowHeader="false" GridLines="None"
        DataKeyNames="BlogPostID" OnRowDataBound="gdvRecentComment_RowDataBound">
        <Columns>
            <asp:TemplateField>
                <ItemTemplate>
                    <asp:HiddenField ID="hdfBlogPostCommentID" runat="server" Value='<%# Eval("BlogPostCommentID") %>' />
                    <asp:HyperLink ID="hlkComments" runat="server" Text='<%# Eval("BlogPostComment") %>' />
                    <span class="sfCommentedBy"><%# HttpUtility.HtmlEncode(Eval("CommentedByName")) %></span>
                </ItemTemplate>
            </asp:TemplateField>
        </Columns>
    </asp:GridView>
</asp:Panel>
