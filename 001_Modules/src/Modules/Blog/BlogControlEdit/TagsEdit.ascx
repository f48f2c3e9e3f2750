<%@ Control Language="C#" AutoEventWireup="true" Inherits="FentaTix.Modules.Blog.BlogControlEdit.TagsEdit" %>
<%@ Register TagPrefix="blog" Namespace="FentaTix.Modules.Blog.BlogControlEdit" Assembly="FentaTix" %>
<asp:UpdatePanel ID="UpdatePanel1" runat="server">
    <ContentTemplate>
        <asp:Panel ID="pnlTagsViewMode" runat="server" CssClass="sfBlogTagsEdit">
            <blog:RowGridView ID="gdvBlogTag" runat="server" AutoGenerateColumns="false" EmptyDataText="No tags"
                OnRowEditing="gdvBlogTag_RowEditing" OnRowCancelingEdit="gdvBlogTag_RowCancelingEdit" OnRowUpdating="gdvBlogTag_RowUpdating"
                OnRowCommand="gdvBlogTag_RowCommand" OnRowDeleting="gdvBlogTag_RowDeleting">
                <Columns>
                    <asp:TemplateField HeaderText="Tag">
                        <ItemTemplate><%# Eval("BlogTagTitle") %></ItemTemplate>
                        <EditItemTemplate>
                            <asp:TextBox ID="txtTagTitle" runat="server" Text='<%# Eval("BlogTagTitle") %>' />
                            <asp:RequiredFieldValidator ID="rfvTagTitle" runat="server" ControlToValidate="txtTagTitle" ErrorMessage="*" ValidationGroup="TagEdit" />
                            <asp:HiddenField ID="hdfBlogTagID" runat="server" Value='<%# Eval("BlogTagID") %>' />
                        </EditItemTemplate>
                    </asp:TemplateField>
                    <asp:TemplateField HeaderText="Active">
                        <ItemTemplate><%# Eval("IsActive") %></ItemTemplate>
                        <EditItemTemplate>
                            <asp:CheckBox ID="chkIsActive" runat="server" Checked='<%# Convert.ToBoolean(Eval("IsActive")) %>' />
                        </EditItemTemplate>
                    </asp:TemplateField>
                    <asp:TemplateField>
                        <ItemTemplate>
                            <asp:LinkButton ID="lnkEdit" runat="server" CommandName="Edit" Text="Edit" />
                            <asp:LinkButton ID="lnkDelete" runat="server" CommandName="Delete" CommandArgument='<%# Eval("BlogTagID") %>' Text="Delete" OnClientClick="return confirm('Delete this tag?');" />
                        </ItemTemplate>
                        <EditItemTemplate>
                            <asp:LinkButton ID="lnkUpdate" runat="server" CommandName="Update" Text="Update" ValidationGroup="TagEdit" />
                            <asp:LinkButton ID="lnkCancel" runat="server" CommandName="Cancel" Text="Cancel" />
                        </EditItemTemplate>
                    </asp:TemplateField>
                </Columns>
            </blog:RowGridView>
        </asp:Panel>
    </ContentTemplate>
</asp:UpdatePanel>
