<%@ Control Language="C#" AutoEventWireup="true" Inherits="FentaTix.Modules.Blog.ViewBlogDetail" %>
<%@ Register TagPrefix="blog" TagName="RelatedPost" Src="~/Modules/Blog/BlogControlView/RelatedPost.ascx" %>
<%@ Register TagPrefix="blog" TagName="AddComment" Src="~/Modules/Blog/BlogControlView/AddComment.ascx" %>
<script type="text/javascript">var ServiceURL = '<%= ServiceURL %>';</script>
<asp:Panel ID="pnlDetailSec" runat="server" CssClass="sfBlogDetail">
    <asp:GridView ID="gdvDetail" runat="server" AutoGenerateColumns="false" ShowHeader="false" GridLines="None"
        DataKeyNames="BlogPostID" OnRowCommand="gdvDetail_RowCommand" OnRowDataBound="gdvDetail_RowDataBound">
        <Columns>
            <asp:TemplateField>
                <ItemTemplate>
                    <asp:HiddenField ID="hdfPostID" runat="server" Value='<%# Eval("BlogPostID") %>' />
                    <h2 class="sfBlogPostTitle"><%# Eval("BlogPostTitle") %></h2>
                    <p class="sfBlogPostInfo">
                        <asp:Label ID="lblBy" runat="server" Text="By" />
                        <asp:Label ID="lblAuthor" runat="server" Text='<%# Eval("AddedBy") %>' />
                        <asp:Label ID="lblDate" runat="server" Text='<%# Eval("AddedOn") %>' />
                    </p>
                    <span id="spnCat" runat="server" class="sfBlogCategories">Categories: <asp:Panel ID="pnlCategory" runat="server" CssClass="sfInline" /></span>
                    <span id="spnTag" runat="server" class="sfBlogTagList">Tags: <asp:Panel ID="pnlTags" runat="server" CssClass="sfInline" /></span>
                    <div class="sfBlogPostBody"><%# Eval("BlogPostLongDescription") %></div>
                    <div id="postImage" runat="server" class="sfBlogPostImages">
                        <asp:ListView ID="lstImage" runat="server" OnItemDataBound="lstImage_ItemDataBound">
                            <LayoutTemplate><asp:PlaceHolder ID="itemPlaceholder" runat="server" /></LayoutTemplate>
                            <ItemTemplate>
                                <div class="sfBlogPostImage">
                                    <a href="#" onclick="this.nextSibling.style.display='block';return false;"><img src='<%# ReturnURL((string)Eval("SmallImagePath"), (string)Eval("ImageExtension")) %>' alt="" /></a><div class="sfBlogImagePopup" style="display:none">
                                        <asp:Image ID="imgClose" runat="server" AlternateText="Close" onclick="this.parentNode.style.display='none';" />
                                        <img src='<%# ReturnURL((string)Eval("LargeImagePath"), (string)Eval("ImageExtension")) %>' alt="" />
                                    </div>
                                </div>
                            </ItemTemplate>
                        </asp:ListView>
                    </div>
                    <div id="postFile" runat="server" class="sfBlogPostFiles">
                        <asp:ListView ID="lstDocument" runat="server">
                            <LayoutTemplate><ul><asp:PlaceHolder ID="itemPlaceholder" runat="server" /></ul></LayoutTemplate>
                            <ItemTemplate>
                                <li><a href='<%# ReturnURL((string)Eval("DocumentPath"), (string)Eval("DocumentExtension")) %>'><%# GetFileName((string)Eval("DocumentPath"), (string)Eval("DocumentExtension")) %></a></li>
                            </ItemTemplate>
                        </asp:ListView>
                    </div>
                    <div id="postVideo" runat="server" class="sfBlogPostVideos">
                        <asp:ListView ID="lstVideo" runat="server" OnItemDataBound="lstVideo_ItemDataBound">
                            <LayoutTemplate><asp:PlaceHolder ID="itemPlaceholder" runat="server" /></LayoutTemplate>
                            <ItemTemplate>
                                <asp:HiddenField ID="hdfVideoPath" runat="server" Value='<%# Eval("VideoPath") %>' />
                                <asp:HiddenField ID="hdnVideoExtension" runat="server" Value='<%# Eval("VideoExtension") %>' />
                                <div id="flvVideo" runat="server"></div>
                            </ItemTemplate>
                        </asp:ListView>
                    </div>
                    <div id="divBookMark" runat="server" class="sfBlogBookMark"></div>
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
                        <asp:LinkButton ID="lnkComment" runat="server" CommandName="Comment" Text="Add a comment" CausesValidation="false" />
                    </div>
                </ItemTemplate>
            </asp:TemplateField>
        </Columns>
    </asp:GridView>
    <blog:RelatedPost ID="RelatedPost1" runat="server" />
    <blog:AddComment ID="AddComment1" runat="server" />
</asp:Panel>
