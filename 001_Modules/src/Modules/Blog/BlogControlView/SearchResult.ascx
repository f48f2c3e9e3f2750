<%@ Control Language="C#" AutoEventWireup="true" Inherits="FentaTix.Modules.Blog.BlogControlView.SearchResult" %>
<h2 class="sfBlogSearchTitle"><asp:Label ID="lblSearchTitle" runat="server" Text="Search results for: " /></h2>
<asp:Panel ID="pnlSearchResult" runat="server" CssClass="sfBlogSearchResult">
    <asp:GridView ID="gdvSearchResult" runat="server" AutoGenerateColumns="false" ShowHeader="false" GridLines="None" AllowPaging="true"
        OnPageIndexChanging="gdvSearchResult_PageIndexChanging" OnRowCommand="gdvSearchResult_RowCommand" OnRowDataBound="gdvSearchResult_RowDataBound">
        <PagerSettings Visible="false" />
        <Columns>
            <asp:TemplateField>
                <ItemTemplate>
                    <asp:HiddenField ID="hdfBlogPostID" runat="server" Value='<%# Eval("BlogPostID") %>' />
                    <asp:Panel ID="pnlBlogPost" runat="server" CssClass="sfSearchPost">
                        <span id="spnType" runat="server" class="sfSearchType"><asp:Literal ID="ltrType" runat="server" Text='<%# GetType(Convert.ToInt32(Eval("TypeID")), "Post") %>' /></span>
                        <asp:HyperLink ID="hlkTitle" runat="server" Text='<%# Eval("BlogPostTitle") %>' />
                        <asp:Label ID="lblDesc" runat="server" Text='<%# Eval("BlogPostLongDescription") %>' />
                        <div id="URL" runat="server" class="sfSearchUrl"><asp:HyperLink ID="hpkURL" runat="server" /></div>
                        <span id="spnCat" runat="server" class="sfBlogCategories">Categories: <asp:Panel ID="pnlCategory" runat="server" CssClass="sfInline" /></span>
                        <span id="spnTag" runat="server" class="sfBlogTagList">Tags: <asp:Panel ID="pnlTags" runat="server" CssClass="sfInline" /></span>
                    </asp:Panel>
                    <asp:GridView ID="gdvComment" runat="server" AutoGenerateColumns="false" ShowHeader="false" GridLines="None"
                        OnRowCommand="gdvComment_RowCommand" OnRowDataBound="gdvComment_RowDataBound">
                        <Columns>
                            <asp:TemplateField>
                                <ItemTemplate>
                                    <span id="spnType" runat="server" class="sfSearchType">Comment</span>
                                    <a href='<%# CommentNavigate(Convert.ToInt32(Eval("BlogPostID")), Convert.ToInt32(Eval("BlogPostCommentID"))) %>'><%# GetTitle(Convert.ToInt32(Eval("BlogPostID"))) %></a>
                                    <asp:Label ID="lblComment" runat="server" Text='<%# Eval("BlogPostComment") %>' />
                                    <div id="URL" runat="server" class="sfSearchUrl"><%# CommentNavigationText(Convert.ToInt32(Eval("BlogPostID")), Convert.ToInt32(Eval("BlogPostCommentID"))) %></div>
                                </ItemTemplate>
                            </asp:TemplateField>
                        </Columns>
                    </asp:GridView>
                </ItemTemplate>
            </asp:TemplateField>
        </Columns>
    </asp:GridView>
    <div id="divPager" runat="server" class="sfPager">
        <asp:LinkButton ID="lnkPrevious" runat="server" Text="Previous" CausesValidation="false" OnClick="lnkPrevious_Click" />
        <ul id="divPageNum" runat="server"></ul>
        <asp:LinkButton ID="lnkNextPage" runat="server" Text="Next" CausesValidation="false" OnClick="lnkNextPage_Click" />
        <asp:Label ID="lblBasePages" runat="server" Text="Page" />
        <asp:TextBox ID="txtPageNum" runat="server" Columns="3" AutoPostBack="true" ValidationGroup="BlogPager" OnTextChanged="txtPageNum_TextChanged" />
        <asp:RegularExpressionValidator ID="revValidPAgenum" runat="server" ControlToValidate="txtPageNum" ValidationExpression="\d+" ErrorMessage="*" ValidationGroup="BlogPager" />
        <asp:LinkButton ID="lnkCurrentPg" runat="server" CausesValidation="false" OnClick="lnkCurrentPg_Click" />
        <asp:Label ID="lblof" runat="server" Text="of" />
        <asp:LinkButton ID="lnkLastPg" runat="server" CausesValidation="false" OnClick="lnkLastPg_Click" />
    </div>
</asp:Panel>
