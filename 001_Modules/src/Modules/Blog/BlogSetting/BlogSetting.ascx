<%@ Control Language="C#" AutoEventWireup="true" Inherits="FentaTix.Modules.Blog.BlogSetting.BlogSetting" %>
<asp:Panel ID="pnlBlogRollEdit" runat="server">
    <table>
        <tr>
            <td><asp:Label ID="lblBlogGeneral" runat="server" Text="General" AssociatedControlID="rdoGeneral" /></td>
            <td><asp:RadioButtonList ID="rdoGeneral" runat="server" RepeatDirection="Horizontal" /><asp:HiddenField ID="hdfGeneral" runat="server" Value="General" /></td>
        </tr>
        <tr>
            <td><asp:Label ID="lblBlogger" runat="server" Text="Blogger" AssociatedControlID="rdoBlogger" /></td>
            <td><asp:RadioButtonList ID="rdoBlogger" runat="server" RepeatDirection="Horizontal" /><asp:HiddenField ID="hdfBlogger" runat="server" Value="Blogger" /></td>
        </tr>
        <tr>
            <td><asp:Label ID="lblBlogPost" runat="server" Text="Post" AssociatedControlID="rdoPost" /></td>
            <td><asp:RadioButtonList ID="rdoPost" runat="server" RepeatDirection="Horizontal" /><asp:HiddenField ID="hdfPost" runat="server" Value="Post" /></td>
        </tr>
        <tr>
            <td><asp:Label ID="lblBlogRoll" runat="server" Text="Blog roll" AssociatedControlID="rdoBlogRoll" /></td>
            <td><asp:RadioButtonList ID="rdoBlogRoll" runat="server" RepeatDirection="Horizontal" /><asp:HiddenField ID="hdfBlogRoll" runat="server" Value="BlogRoll" /></td>
        </tr>
        <tr>
            <td><asp:Label ID="lblComment" runat="server" Text="Comment" AssociatedControlID="rdoComment" /></td>
            <td><asp:RadioButtonList ID="rdoComment" runat="server" RepeatDirection="Horizontal" /><asp:HiddenField ID="hdfComment" runat="server" Value="Comment" /></td>
        </tr>
        <tr>
            <td><asp:Label ID="lblTemplate" runat="server" Text="Template" AssociatedControlID="rdoTemplate" /></td>
            <td><asp:RadioButtonList ID="rdoTemplate" runat="server" RepeatDirection="Horizontal" /><asp:HiddenField ID="hdfTemplate" runat="server" Value="Template" /></td>
        </tr>
        <tr>
            <td><asp:Label ID="lblSearch" runat="server" Text="Search" AssociatedControlID="rdoSearch" /></td>
            <td><asp:RadioButtonList ID="rdoSearch" runat="server" RepeatDirection="Horizontal" /><asp:HiddenField ID="hdfSearch" runat="server" Value="Search" /></td>
        </tr>
        <tr>
            <td><asp:Label ID="lblRSS" runat="server" Text="RSS" AssociatedControlID="rdoRSS" /></td>
            <td><asp:RadioButtonList ID="rdoRSS" runat="server" RepeatDirection="Horizontal" /><asp:HiddenField ID="hdfRSS" runat="server" Value="RSS" /></td>
        </tr>
        <tr>
            <td><asp:Label ID="lblRecentPost" runat="server" Text="Recent post" AssociatedControlID="rdoRecentPost" /></td>
            <td><asp:RadioButtonList ID="rdoRecentPost" runat="server" RepeatDirection="Horizontal" /><asp:HiddenField ID="hdfRecentPost" runat="server" Value="RecentPost" /></td>
        </tr>
        <tr>
            <td><asp:Label ID="lblRelatedPost" runat="server" Text="Related post" AssociatedControlID="rdoRelatedPost" /></td>
            <td><asp:RadioButtonList ID="rdoRelatedPost" runat="server" RepeatDirection="Horizontal" /><asp:HiddenField ID="hdfRelatedPost" runat="server" Value="RelatedPost" /></td>
        </tr>
        <tr>
            <td><asp:Label ID="lblRecentComment" runat="server" Text="Recent comment" AssociatedControlID="rdoRecentComment" /></td>
            <td><asp:RadioButtonList ID="rdoRecentComment" runat="server" RepeatDirection="Horizontal" /><asp:HiddenField ID="hdfRecentComment" runat="server" Value="RecentComment" /></td>
        </tr>
        <tr>
            <td><asp:Label ID="lblArchive" runat="server" Text="Archive" AssociatedControlID="rdoArchive" /></td>
            <td><asp:RadioButtonList ID="rdoArchive" runat="server" RepeatDirection="Horizontal" /><asp:HiddenField ID="hdfArchive" runat="server" Value="Archive" /></td>
        </tr>
        <tr>
            <td><asp:Label ID="lblTag" runat="server" Text="Tag" AssociatedControlID="rdoTag" /></td>
            <td><asp:RadioButtonList ID="rdoTag" runat="server" RepeatDirection="Horizontal" /><asp:HiddenField ID="hdfTag" runat="server" Value="Tag" /></td>
        </tr>
        <tr>
            <td><asp:Label ID="lblRatingController" runat="server" Text="Rating" AssociatedControlID="rdoRatingController" /></td>
            <td><asp:RadioButtonList ID="rdoRatingController" runat="server" RepeatDirection="Horizontal" /><asp:HiddenField ID="hdfRatingController" runat="server" Value="RatingController" /></td>
        </tr>
        <tr>
            <td><asp:Label ID="lblCategory" runat="server" Text="Category" AssociatedControlID="rdoCategory" /></td>
            <td><asp:RadioButtonList ID="rdoCategory" runat="server" RepeatDirection="Horizontal" /><asp:HiddenField ID="hdfCategory" runat="server" Value="Category" /></td>
        </tr>
    </table>
    <asp:ImageButton ID="imbSaveBlogRoll" runat="server" AlternateText="Save" CausesValidation="false" OnClick="imbSaveBlogRoll_Click" />
    <asp:Label ID="lblSaveBlogRoll" runat="server" Text="Save" AssociatedControlID="imbSaveBlogRoll" />
</asp:Panel>
