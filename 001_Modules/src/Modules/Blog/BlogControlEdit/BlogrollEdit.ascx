<%@ Control Language="C#" AutoEventWireup="true" Inherits="FentaTix.Modules.Blog.BlogControlEdit.BlogrollEdit" %>
<%@ Register TagPrefix="blog" Namespace="FentaTix.Modules.Blog.BlogControlEdit" Assembly="FentaTix" %>
<asp:UpdatePanel ID="UpdatePanel1" runat="server">
    <ContentTemplate>
        <asp:Panel ID="pnlBlogRollEdit" runat="server" Visible="false" CssClass="sfBlogRollEdit">
            <table>
                <tr>
                    <td><asp:Label ID="lblBlogRollTitle" runat="server" Text="Title" AssociatedControlID="txtBlogRollTitle" /></td>
                    <td>
                        <asp:TextBox ID="txtBlogRollTitle" runat="server" />
                        <asp:RequiredFieldValidator ID="rfvBlogRoleTitle" runat="server" ControlToValidate="txtBlogRollTitle" ErrorMessage="*" ValidationGroup="BlogRoll" />
                    </td>
                </tr>
                <tr>
                    <td><asp:Label ID="lblBlogRollDescription" runat="server" Text="Description" AssociatedControlID="txtBlogRollDescription" /></td>
                    <td><asp:TextBox ID="txtBlogRollDescription" runat="server" TextMode="MultiLine" /></td>
                </tr>
                <tr>
                    <td><asp:Label ID="lblWebsite" runat="server" Text="Web site" AssociatedControlID="txtWebsite" /></td>
                    <td>
                        <asp:TextBox ID="txtWebsite" runat="server" />
                        <asp:RequiredFieldValidator ID="rfvWebsite" runat="server" ControlToValidate="txtWebsite" ErrorMessage="*" ValidationGroup="BlogRoll" />
                        <asp:RegularExpressionValidator ID="revWebsite" runat="server" ControlToValidate="txtWebsite" ErrorMessage="Not a web address" ValidationGroup="BlogRoll"
                            ValidationExpression="https?://([\w-]+\.)+[\w-]+(/[\w- ./?%&amp;=]*)?" />
                    </td>
                </tr>
                <tr>
                    <td><asp:Label ID="lblIsActive" runat="server" Text="Active" AssociatedControlID="chkIsActive" /></td>
                    <td><asp:CheckBox ID="chkIsActive" runat="server" /></td>
                </tr>
            </table>
            <asp:ImageButton ID="imbSaveBlogRoll" runat="server" AlternateText="Save" ValidationGroup="BlogRoll" OnClick="imbSaveBlogRoll_Click" />
            <asp:Label ID="lblSaveBlogRoll" runat="server" Text="Save" AssociatedControlID="imbSaveBlogRoll" />
            <asp:ImageButton ID="imbCancelBlogRoll" runat="server" AlternateText="Cancel" CausesValidation="false" OnClick="imbCancelBlogRoll_Click" />
            <asp:Label ID="lblCancelBlogRoll" runat="server" Text="Cancel" AssociatedControlID="imbCancelBlogRoll" />
        </asp:Panel>
        <asp:Panel ID="pnlBlogRollList" runat="server" CssClass="sfBlogRollList">
            <blog:RowGridView ID="gdvBlogRoll" runat="server" AutoGenerateColumns="false" EmptyDataText="No links"
                OnRowCommand="gdvBlogRoll_RowCommand" OnRowEditing="gdvBlogRoll_RowEditing" OnRowDeleting="gdvBlogRoll_RowDeleting">
                <Columns>
                    <asp:BoundField DataField="BlogRollTitle" HeaderText="Title" />
                    <asp:BoundField DataField="BlogRoleWebsite" HeaderText="Web site" />
                    <asp:BoundField DataField="BlogRollDescrtion" HeaderText="Description" />
                    <asp:BoundField DataField="IsActive" HeaderText="Active" />
                    <asp:TemplateField>
                        <ItemTemplate>
                            <asp:LinkButton ID="lnkEdit" runat="server" CausesValidation="false" CommandName="Edit" CommandArgument='<%# Eval("BlogRollTitle") %>' Text="Edit" />
                            <asp:LinkButton ID="lnkDelete" runat="server" CausesValidation="false" CommandName="Delete" CommandArgument='<%# Eval("BlogRollTitle") %>' Text="Delete" OnClientClick="return confirm('Delete this link?');" />
                        </ItemTemplate>
                    </asp:TemplateField>
                </Columns>
            </blog:RowGridView>
            <asp:ImageButton ID="imbAddBlogRoll" runat="server" AlternateText="Add" CausesValidation="false" OnClick="imbAddBlogRoll_Click" />
            <asp:Label ID="lblAddBlogRoll" runat="server" Text="Add" AssociatedControlID="imbAddBlogRoll" />
        </asp:Panel>
    </ContentTemplate>
</asp:UpdatePanel>
