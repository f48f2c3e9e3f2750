<%@ Control Language="C#" AutoEventWireup="true" Inherits="FentaTix.Modules.Blog.BlogControl.Tags" %>
<asp:Panel ID="pnlTags" runat="server" CssClass="sfBlogTags">
    <h2><asp:Label ID="lblTagTitle" runat="server" Text="Tags" /></h2>
    <asp:ListView ID="lstTagCloud" runat="server" OnItemCommand="lstTagCloud_ItemCommand" OnItemDataBound="lstTagCloud_ItemDataBound">
        <LayoutTemplate>
            <div class="sfTagCloud"><asp:PlaceHolder ID="itemPlaceholder" runat="server" /></div>
        </LayoutTemplate>
        <ItemTemplate>
            <asp:HiddenField ID="hdnCounter" runat="server" Value='<%# Eval("Counter") %>' />
            <asp:HiddenField ID="hdnMaxCounter" runat="server" Value='<%# Eval("MaxCounter") %>' />
            <asp:LinkButton ID="lnkTag" runat="server" CausesValidation="false" CommandName="Tag" CommandArgument='<%# Eval("BlogTagID") %>' Text='<%# Eval("BlogTagTitle") %>' />
        </ItemTemplate>
    </asp:ListView>
</asp:Panel>
