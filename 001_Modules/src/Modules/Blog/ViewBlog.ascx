<%@ Control Language="C#" AutoEventWireup="true" Inherits="FentaTix.Modules.Blog.ViewBlog" %>
<div class="sfBlog">
    <div class="sfBlogMain">
        <asp:PlaceHolder ID="phdMainPost" runat="server" />
    </div>
    <div class="sfBlogRightPane">
        <asp:PlaceHolder ID="phdRightPane" runat="server" />
    </div>
</div>
