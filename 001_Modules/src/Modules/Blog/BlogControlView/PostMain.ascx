<%@ Control Language="C#" AutoEventWireup="true" Inherits="FentaTix.Modules.Blog.BlogControlView.PostMain" %>
<script type="text/javascript">var ServiceURL = '<%= ServiceURL %>';</script>
<h1 class="sfBlogTitle"><asp:Label ID="lblBlogTitle" runat="server" /></h1>
<asp:Panel ID="pnlPostView" runat="server" CssClass="sfBlogPostList">
    <asp:GridView ID="gdvPostList" runat="server" AutoGenerateColumns="false" ShowHeader="false" GridLines="None" AllowPaging="true"
        DataKeyNames="BlogPostID" OnPageIndexChanging="gdvPostList_PageIndexChanging" OnRowCommand="gdvPostList_RowCommand" OnRowDataBound="gdvPostList_RowDataBound">
        <PagerSettings Visible="false" />
        <Columns>
            <asp:TemplateField>
                <ItemTemplate>
                    <asp:HiddenField ID="hdfBlogPostID" runat="server" Value='<%# Eval("BlogPostID") %>' />
                    <asp:HiddenField ID="hdfPostID" runat="server" Value='<%# Eval("BlogPostID") %>' />
                    <h2 class="sfBlogPostTitle"><asp:HyperLink ID="hlkPostTitle" runat="server" Text='<%# Eval("BlogPostTitle") %>' /></h2>
                    <p class="sfBlogPostInfo">
                        <asp:Label ID="lblBy" runat="server" Text="By" />
                        <asp:Label ID="lblAuthor" runat="server" Text='<%# Eval("AddedBy") %>' />
                        <asp:Label ID="lblDate" runat="server" Text='<%# Eval("AddedOn") %>' />
                    </p>
                    <asp:Image ID="imgMain" runat="server" CssClass="sfBlogPostImage" AlternateText="" />
                    <asp:Label ID="lblShortDesc" runat="server" Text='<%# Eval("BlogPostShortDescription") %>' />
                    <asp:Label ID="lblLongDesc" runat="server" Text='<%# Eval("BlogPostLongDescription") %>' Visible="false" />
                    <asp:HyperLink ID="hpkReadMore" runat="server" Text="Read more" />
                    <span id="spnCat" runat="server" class="sfBlogCategories">Categories: <asp:Panel ID="pnlCategory" runat="server" CssClass="sfInline" /></span>
                    <span id="spnTag" runat="server" class="sfBlogTagList">Tags: <asp:Panel ID="pnlTags" runat="server" CssClass="sfInline" /></span>
                    <div id="divRating" runat="server" class="sfBlogRating">
                    <div id="divStar" runat="server" class="sfStarRating">
                        <input type="radio" id="star1" runat="server" name='<%# "star" + Eval("BlogPostID") %>' class="auto-submit-star" />
                        <input type="radio" id="star2" runat="server" name='<%# "star" + Eval("BlogPostID") %>' class="auto-submit-star" />
                        <input type="radio" id="star3" runat="server" name='<%# "star" + Eval("BlogPostID") %>' class="auto-submit-star" />
                        <input type="radio" id="star4" runat="server" name='<%# "star" + Eval("BlogPostID") %>' class="auto-submit-star" />
                        <input type="radio" id="star5" runat="server" name='<%# "star" + Eval("BlogPostID") %>' class="auto-submit-star" />
                        <input type="radio" id="star6" runat="server" name='<%# "star" + Eval("BlogPostID") %>' class="auto-submit-star" />
                        <input type="radio" id="star7" runat="server" name='<%# "star" + Eval("BlogPostID") %>' class="auto-submit-star" />
                        <input type="radio" id="star8" runat="server" name='<%# "star" + Eval("BlogPostID") %>' class="auto-submit-star" />
                        <input type="radio" id="star9" runat="server" name='<%# "star" + Eval("BlogPostID") %>' class="auto-submit-star" />
                        <input type="radio" id="star10" runat="server" name='<%# "star" + Eval("BlogPostID") %>' class="auto-submit-star" />
                        <input type="radio" id="star11" runat="server" name='<%# "star" + Eval("BlogPostID") %>' class="auto-submit-star" />
                        <input type="radio" id="star12" runat="server" name='<%# "star" + Eval("BlogPostID") %>' class="auto-submit-star" />
                        <input type="radio" id="star13" runat="server" name='<%# "star" + Eval("BlogPostID") %>' class="auto-submit-star" />
                        <input type="radio" id="star14" runat="server" name='<%# "star" + Eval("BlogPostID") %>' class="auto-submit-star" />
                        <input type="radio" id="star15" runat="server" name='<%# "star" + Eval("BlogPostID") %>' class="auto-submit-star" />
                        <input type="radio" id="star16" runat="server" name='<%# "star" + Eval("BlogPostID") %>' class="auto-submit-star" />
                        <input type="radio" id="star17" runat="server" name='<%# "star" + Eval("BlogPostID") %>' class="auto-submit-star" />
                        <input type="radio" id="star18" runat="server" name='<%# "star" + Eval("BlogPostID") %>' class="auto-submit-star" />
                        <input type="radio" id="star19" runat="server" name='<%# "star" + Eval("BlogPostID") %>' class="auto-submit-star" />
                        <input type="radio" id="star20" runat="server" name='<%# "star" + Eval("BlogPostID") %>' class="auto-submit-star" />
                        <asp:Label ID="lblStarVotesCount" runat="server" />
                        <asp:LinkButton ID="lnkRateViewDetail" runat="server" Text="Details" CausesValidation="false" />
                        <asp:GridView ID="gdvStarRatingDetail" runat="server" AutoGenerateColumns="false" GridLines="None" style="display:none">
                            <Columns>
                                <asp:BoundField HeaderText="Rating" DataField="Rating" />
                                <asp:BoundField HeaderText="By" DataField="AddedBy" />
                                <asp:TemplateField HeaderText="On">
                                    <ItemTemplate><asp:Label ID="lblRatedOn" runat="server" Text='<%# Eval("AddedOn") %>' /></ItemTemplate>
                                </asp:TemplateField>
                            </Columns>
                        </asp:GridView>
                    </div>
                    <div id="divThumb" runat="server" class="sfThumbRating">
                        <asp:ImageButton ID="imbLike" runat="server" AlternateText="Like" />
                        <asp:Label ID="lblLikeCount" runat="server" />
                        <asp:ImageButton ID="imbDislike" runat="server" AlternateText="Dislike" />
                        <asp:Label ID="lblDisLikeCount" runat="server" />
                        <asp:Label ID="lblVotes" runat="server" Text="Votes" />
                        <asp:LinkButton ID="lnkThumb" runat="server" Text="Details" CausesValidation="false" />
                        <asp:GridView ID="gdvThumbRatingDetail" runat="server" AutoGenerateColumns="false" GridLines="None" style="display:none">
                            <Columns>
                                <asp:TemplateField HeaderText="Rating">
                                    <ItemTemplate><%# ConvertBooltoRating(Convert.ToBoolean(Eval("Rating"))) %></ItemTemplate>
                                </asp:TemplateField>
                                <asp:BoundField HeaderText="By" DataField="AddedBy" />
                                <asp:TemplateField HeaderText="On">
                                    <ItemTemplate><asp:Label ID="lblRatedOn" runat="server" Text='<%# Eval("AddedOn") %>' /></ItemTemplate>
                                </asp:TemplateField>
                            </Columns>
                        </asp:GridView>
                    </div>
                    </div>
                    <div id="divComment" runat="server" class="sfBlogPostComment">
                        <asp:HyperLink ID="hypComments" runat="server" Text="Comments" /><asp:Label ID="lblCommentCount" runat="server" />
                    </div>
                </ItemTemplate>
            </asp:TemplateField>
        </Columns>
    </asp:GridView>
    <div id="divPager" runat="server" class="sfPager">
        <asp:LinkButton ID="lnkPrevious" runat="server" Text="Previous" CausesValidation="false" OnClick="lnkPrevious_Click" />
        <ul id="divPageNum" runat="server"></ul>
        <asp:LinkButton ID="lnkNextPage" runat="server" Text="Next" CausesValidation="false" OnClick="lnkNextPage_Click" />
        <asp:Label ID="lblBasePager" runat="server" Text="Page" />
        <asp:TextBox ID="txtPageNum" runat="server" Columns="3" AutoPostBack="true" ValidationGroup="BlogPager" OnTextChanged="txtPageNum_TextChanged" />
        <asp:RegularExpressionValidator ID="revValidPAgenum" runat="server" ControlToValidate="txtPageNum" ValidationExpression="\d+" ErrorMessage="*" ValidationGroup="BlogPager" />
        <asp:LinkButton ID="lnkCurrentPg" runat="server" CausesValidation="false" OnClick="lnkCurrentPg_Click" />
        <asp:Label ID="lblof" runat="server" Text="of" />
        <asp:LinkButton ID="lnkLastPg" runat="server" CausesValidation="false" OnClick="lnkLastPg_Click" />
    </div>
</asp:Panel>
