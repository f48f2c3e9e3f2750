<%@ Control Language="C#" AutoEventWireup="true" Inherits="FentaTix.Modules.Blog.BlogControlView.EmoticonHelper" %>
<div class="sfEmoticonHelp">
    <asp:Repeater ID="HelpRepeater" runat="server">
        <HeaderTemplate><table class="sfEmoticons"><tr><th>Emoticon</th><th>Shortcut</th><th>Title</th></tr></HeaderTemplate>
        <ItemTemplate>
            <tr>
                <td><asp:Image ID="imgEmoticon" runat="server" ImageUrl='<%# Eval("EmoticonImageUrl") %>' AlternateText='<%# Eval("EmoticonTitle") %>' /></td>
                <td><%# HttpUtility.HtmlEncode((string)Eval("EmoticonShortcut")) %></td>
                <td><%# Eval("EmoticonTitle") %></td>
            </tr>
        </ItemTemplate>
        <FooterTemplate></table></FooterTemplate>
    </asp:Repeater>
</div>
