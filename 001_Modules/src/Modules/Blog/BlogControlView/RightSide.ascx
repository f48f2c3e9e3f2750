<%@ Control Language="C#" AutoEventWireup="true" Inherits="FentaTix.Web.BaseUserControl" %>
<%@ Register TagPrefix="blog" TagName="Search" Src="~/Modules/Blog/BlogControlView/Search.ascx" %>
<%@ Register TagPrefix="blog" TagName="Archive" Src="~/Modules/Blog/BlogControlView/Archive.ascx" %>
<%@ Register TagPrefix="blog" TagName="Tags" Src="~/Modules/Blog/BlogControl/Tags.ascx" %>
<%@ Register TagPrefix="blog" TagName="RecentComments" Src="~/Modules/Blog/BlogControl/RecentComments.ascx" %>
<script runat="server">
    protected void Page_Init(object sender, EventArgs e)
    {
        int userModuleID = int.Parse(SageUserModuleID);
        Search1.UserModuleID = userModuleID;
        Archive1.UserModuleID = userModuleID;
        Tags1.UserModuleID = userModuleID;
        RecentComments1.UserModuleID = userModuleID;
    }
</script>
<div class="sfBlogRightSide">
    <blog:Search ID="Search1" runat="server" />
    <blog:Archive ID="Archive1" runat="server" />
    <blog:Tags ID="Tags1" runat="server" />
    <blog:RecentComments ID="RecentComments1" runat="server" />
</div>
