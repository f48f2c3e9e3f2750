<%@ Control Language="C#" AutoEventWireup="true" Inherits="FentaTix.Modules.Blog.BlogSetting.RatingSetting" %>
<asp:Panel ID="pnlRatingSetting" runat="server">
    <table>
        <tr><td><asp:Label ID="lblShowRating" runat="server" Text="Show rating on listing" AssociatedControlID="rdoShowRating" /></td><td><asp:RadioButtonList ID="rdoShowRating" runat="server" RepeatDirection="Horizontal" /><asp:HiddenField ID="hdfShowRating" runat="server" Value="DisplayRatingOnListing" /></td></tr>
        <tr><td><asp:Label ID="lblDisplayStarRating" runat="server" Text="Show star rating" AssociatedControlID="rdoDisplayStarRating" /></td><td><asp:RadioButtonList ID="rdoDisplayStarRating" runat="server" RepeatDirection="Horizontal" /><asp:HiddenField ID="hdfDisplayStarRating" runat="server" Value="DisplayStarRatingWhileListing" /></td></tr>
        <tr><td><asp:Label ID="lblDisplayThumbRating" runat="server" Text="Show thumb rating" AssociatedControlID="rdoDisplayThumbRating" /></td><td><asp:RadioButtonList ID="rdoDisplayThumbRating" runat="server" RepeatDirection="Horizontal" /><asp:HiddenField ID="hdfDisplayThumbRating" runat="server" Value="DisplayThumbRatingWhileListing" /></td></tr>
        <tr><td><asp:Label ID="lblRatingViewDetail" runat="server" Text="Show rating detail" AssociatedControlID="rdoRatingViewDetail" /></td><td><asp:RadioButtonList ID="rdoRatingViewDetail" runat="server" RepeatDirection="Horizontal" /><asp:HiddenField ID="hdfRatingViewDetail" runat="server" Value="RatingViewDetail" /></td></tr>
        <tr><td><asp:Label ID="lblStarType" runat="server" Text="Star type" AssociatedControlID="ddlStarType" /></td><td><asp:DropDownList ID="ddlStarType" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlStarType_SelectedIndexChanged" /><asp:HiddenField ID="hdfStarType" runat="server" Value="StarRatingType" /></td></tr>
        <tr><td><asp:Label ID="lblNumberOfStars" runat="server" Text="Number of stars" AssociatedControlID="ddlNumberOfStars" /></td><td><asp:DropDownList ID="ddlNumberOfStars" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlNumberOfStars_SelectedIndexChanged" /><asp:HiddenField ID="hdfNumberOfStars" runat="server" Value="NumberOfStars" /></td></tr>
        <tr><td><asp:Label ID="lblTrackBy" runat="server" Text="Track rating by" AssociatedControlID="ddlTrackBy" /></td><td><asp:DropDownList ID="ddlTrackBy" runat="server" /><asp:HiddenField ID="hdfTrackBy" runat="server" Value="RatingTracking" /></td></tr>
        <tr><td><asp:Label ID="lblRatingTrackTime" runat="server" Text="Rating tracking time" AssociatedControlID="txtRatingTrackTime" /></td><td><asp:TextBox ID="txtRatingTrackTime" runat="server" /><asp:HiddenField ID="hdfRatingTrackTime" runat="server" Value="RatingTrackingTime" /></td></tr>
        <tr><td><asp:Label ID="lblRateUp" runat="server" Text="Rate up text" AssociatedControlID="txtRateUp" /></td><td><asp:TextBox ID="txtRateUp" runat="server" /><asp:HiddenField ID="hdfRateUp" runat="server" Value="RateUpText" /></td></tr>
        <tr><td><asp:Label ID="lblRateDown" runat="server" Text="Rate down text" AssociatedControlID="txtRateDown" /></td><td><asp:TextBox ID="txtRateDown" runat="server" /><asp:HiddenField ID="hdfRateDown" runat="server" Value="RateDownText" /></td></tr>
        <tr><td><asp:Label ID="lblVoteText" runat="server" Text="Vote text" AssociatedControlID="txtVoteText" /></td><td><asp:TextBox ID="txtVoteText" runat="server" /><asp:HiddenField ID="hdfVoteText" runat="server" Value="VoteText" /></td></tr>
    </table>
    <asp:Label ID="lblStarLabel" runat="server" Text="Star labels" /><asp:HiddenField ID="hdfStarLabel" runat="server" Value="StarLabel" />
    <table id="tblStarLabel" runat="server">
        <tr id="trRating1" runat="server"><td runat="server">0.5</td><td runat="server"><asp:TextBox ID="txtStar1" runat="server" /><asp:HiddenField ID="hdfStar1" runat="server" Value="0.5" /></td></tr>
        <tr id="trRating2" runat="server"><td runat="server">1</td><td runat="server"><asp:TextBox ID="txtStar2" runat="server" /><asp:HiddenField ID="hdfStar2" runat="server" Value="1" /></td></tr>
        <tr id="trRating3" runat="server"><td runat="server">1.5</td><td runat="server"><asp:TextBox ID="txtStar3" runat="server" /><asp:HiddenField ID="hdfStar3" runat="server" Value="1.5" /></td></tr>
        <tr id="trRating4" runat="server"><td runat="server">2</td><td runat="server"><asp:TextBox ID="txtStar4" runat="server" /><asp:HiddenField ID="hdfStar4" runat="server" Value="2" /></td></tr>
        <tr id="trRating5" runat="server"><td runat="server">2.5</td><td runat="server"><asp:TextBox ID="txtStar5" runat="server" /><asp:HiddenField ID="hdfStar5" runat="server" Value="2.5" /></td></tr>
        <tr id="trRating6" runat="server"><td runat="server">3</td><td runat="server"><asp:TextBox ID="txtStar6" runat="server" /><asp:HiddenField ID="hdfStar6" runat="server" Value="3" /></td></tr>
        <tr id="trRating7" runat="server"><td runat="server">3.5</td><td runat="server"><asp:TextBox ID="txtStar7" runat="server" /><asp:HiddenField ID="hdfStar7" runat="server" Value="3.5" /></td></tr>
        <tr id="trRating8" runat="server"><td runat="server">4</td><td runat="server"><asp:TextBox ID="txtStar8" runat="server" /><asp:HiddenField ID="hdfStar8" runat="server" Value="4" /></td></tr>
        <tr id="trRating9" runat="server"><td runat="server">4.5</td><td runat="server"><asp:TextBox ID="txtStar9" runat="server" /><asp:HiddenField ID="hdfStar9" runat="server" Value="4.5" /></td></tr>
        <tr id="trRating10" runat="server"><td runat="server">5</td><td runat="server"><asp:TextBox ID="txtStar10" runat="server" /><asp:HiddenField ID="hdfStar10" runat="server" Value="5" /></td></tr>
        <tr id="trRating11" runat="server"><td runat="server">5.5</td><td runat="server"><asp:TextBox ID="txtStar11" runat="server" /><asp:HiddenField ID="hdfStar11" runat="server" Value="5.5" /></td></tr>
        <tr id="trRating12" runat="server"><td runat="server">6</td><td runat="server"><asp:TextBox ID="txtStar12" runat="server" /><asp:HiddenField ID="hdfStar12" runat="server" Value="6" /></td></tr>
        <tr id="trRating13" runat="server"><td runat="server">6.5</td><td runat="server"><asp:TextBox ID="txtStar13" runat="server" /><asp:HiddenField ID="hdfStar13" runat="server" Value="6.5" /></td></tr>
        <tr id="trRating14" runat="server"><td runat="server">7</td><td runat="server"><asp:TextBox ID="txtStar14" runat="server" /><asp:HiddenField ID="hdfStar14" runat="server" Value="7" /></td></tr>
        <tr id="trRating15" runat="server"><td runat="server">7.5</td><td runat="server"><asp:TextBox ID="txtStar15" runat="server" /><asp:HiddenField ID="hdfStar15" runat="server" Value="7.5" /></td></tr>
        <tr id="trRating16" runat="server"><td runat="server">8</td><td runat="server"><asp:TextBox ID="txtStar16" runat="server" /><asp:HiddenField ID="hdfStar16" runat="server" Value="8" /></td></tr>
        <tr id="trRating17" runat="server"><td runat="server">8.5</td><td runat="server"><asp:TextBox ID="txtStar17" runat="server" /><asp:HiddenField ID="hdfStar17" runat="server" Value="8.5" /></td></tr>
        <tr id="trRating18" runat="server"><td runat="server">9</td><td runat="server"><asp:TextBox ID="txtStar18" runat="server" /><asp:HiddenField ID="hdfStar18" runat="server" Value="9" /></td></tr>
        <tr id="trRating19" runat="server"><td runat="server">9.5</td><td runat="server"><asp:TextBox ID="txtStar19" runat="server" /><asp:HiddenField ID="hdfStar19" runat="server" Value="9.5" /></td></tr>
        <tr id="trRating20" runat="server"><td runat="server">10</td><td runat="server"><asp:TextBox ID="txtStar20" runat="server" /><asp:HiddenField ID="hdfStar20" runat="server" Value="10" /></td></tr>
    </table>
    <asp:ImageButton ID="imbSaveRatingSetting" runat="server" AlternateText="Save" ValidationGroup="RatingSetting" OnClick="imbSaveRatingSetting_Click" />
    <asp:Label ID="lblSaveRating" runat="server" Text="Save" AssociatedControlID="imbSaveRatingSetting" />
</asp:Panel>
