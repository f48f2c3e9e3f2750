<%@ Control Language="C#" AutoEventWireup="true" Inherits="FentaTix.Modules.Blog.Blog_Setting" %>
<%@ Register Assembly="AjaxControlToolkit" Namespace="AjaxControlToolkit" TagPrefix="ajax" %>
<%@ Register Src="~/Modules/Blog/BlogSetting/BlogSetting.ascx" TagName="BlogSetting" TagPrefix="blog" %>
<%@ Register Src="~/Modules/Blog/BlogSetting/GeneralSetting.ascx" TagName="GeneralSetting" TagPrefix="blog" %>
<%@ Register Src="~/Modules/Blog/BlogSetting/PostSetting.ascx" TagName="PostSetting" TagPrefix="blog" %>
<%@ Register Src="~/Modules/Blog/BlogSetting/CommentSetting.ascx" TagName="CommentSetting" TagPrefix="blog" %>
<%@ Register Src="~/Modules/Blog/BlogSetting/Archive.ascx" TagName="Archive" TagPrefix="blog" %>
<%@ Register Src="~/Modules/Blog/BlogSetting/BloggerSetting.ascx" TagName="BloggerSetting" TagPrefix="blog" %>
<%@ Register Src="~/Modules/Blog/BlogSetting/RssSetting.ascx" TagName="RssSetting" TagPrefix="blog" %>
<asp:UpdatePanel ID="udpSetting" runat="server">
    <ContentTemplate>
        <ajax:TabContainer ID="TabSetting" runat="server" ActiveTabIndex="0">
            <ajax:TabPanel ID="TabMainSetting" runat="server" HeaderText="Master Setting">
                <ContentTemplate>
                    <h2><asp:Label ID="lblMasterSetting" runat="server" Text="Master Setting" /></h2>
                    <blog:BlogSetting ID="BlogMasterSetting1" runat="server" />
                </ContentTemplate>
            </ajax:TabPanel>
            <ajax:TabPanel ID="TabGeneral" runat="server" HeaderText="General">
                <ContentTemplate>
                    <h2><asp:Label ID="lblGeneralHeader" runat="server" Text="General" /></h2>
                    <blog:GeneralSetting ID="GeneralSetting1" runat="server" />
                </ContentTemplate>
            </ajax:TabPanel>
            <ajax:TabPanel ID="TabPost" runat="server" HeaderText="Post">
                <ContentTemplate>
                    <h2><asp:Label ID="lblPostHeader" runat="server" Text="Post" /></h2>
                    <blog:PostSetting ID="PostSetting1" runat="server" />
                </ContentTemplate>
            </ajax:TabPanel>
            <ajax:TabPanel ID="TabComment" runat="server" HeaderText="Comment">
                <ContentTemplate>
                    <h2><asp:Label ID="lblCommentHeader" runat="server" Text="Comment" /></h2>
                    <blog:CommentSetting ID="CommentSetting1" runat="server" />
                </ContentTemplate>
            </ajax:TabPanel>
            <ajax:TabPanel ID="TabArchive" runat="server" HeaderText="Archive">
                <ContentTemplate>
                    <h2><asp:Label ID="lblArchiveHeader" runat="server" Text="Archive" /></h2>
                    <blog:Archive ID="Archive1" runat="server" />
                </ContentTemplate>
            </ajax:TabPanel>
            <ajax:TabPanel ID="TabBlogger" runat="server" HeaderText="Blogger">
                <ContentTemplate>
                    <h2><asp:Label ID="lblBloggerHeader" runat="server" Text="Blogger" /></h2>
                    <blog:BloggerSetting ID="BloggerSetting1" runat="server" />
                </ContentTemplate>
            </ajax:TabPanel>
            <ajax:TabPanel ID="TabRss" runat="server" HeaderText="RSS">
                <ContentTemplate>
                    <h2><asp:Label ID="lblRssHeader" runat="server" Text="RSS" /></h2>
                    <blog:RssSetting ID="RssSetting1" runat="server" />
                </ContentTemplate>
            </ajax:TabPanel>
        </ajax:TabContainer>
    </ContentTemplate>
</asp:UpdatePanel>
