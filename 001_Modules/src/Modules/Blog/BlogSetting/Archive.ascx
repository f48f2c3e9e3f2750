<%@ Control Language="C#" AutoEventWireup="true" Inherits="FentaTix.Modules.Blog.BlogSetting.Archive" %>
<%@ Register Assembly="AjaxControlToolkit" Namespace="AjaxControlToolkit" TagPrefix="ajax" %>
<%@ Register Src="~/Modules/Blog/BlogSetting/CategorySetting.ascx" TagName="CategorySetting" TagPrefix="blog" %>
<%@ Register Src="~/Modules/Blog/BlogSetting/MonthArchive.ascx" TagName="MonthArchive" TagPrefix="blog" %>
<%@ Register Src="~/Modules/Blog/BlogSetting/TagSetting.ascx" TagName="TagSetting" TagPrefix="blog" %>
<asp:Panel ID="pnlArchive" runat="server">
    <ajax:Accordion ID="AccordionArchive" runat="server">
        <Panes>
            <ajax:AccordionPane ID="AccordionCategory" runat="server">
                <Header><asp:Label ID="lblCategory" runat="server" Text="Category" /></Header>
                <Content><blog:CategorySetting ID="CategorySetting1" runat="server" /></Content>
            </ajax:AccordionPane>
            <ajax:AccordionPane ID="AccordionDate" runat="server">
                <Header><asp:Label ID="lblDate" runat="server" Text="Date" /></Header>
                <Content><blog:MonthArchive ID="MonthArchive1" runat="server" /></Content>
            </ajax:AccordionPane>
            <ajax:AccordionPane ID="AccordionTag" runat="server">
                <Header><asp:Label ID="lblTags" runat="server" Text="Tags" /></Header>
                <Content><blog:TagSetting ID="TagSetting1" runat="server" /></Content>
            </ajax:AccordionPane>
        </Panes>
    </ajax:Accordion>
</asp:Panel>
