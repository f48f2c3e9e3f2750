<%@ Page Language="C#" AutoEventWireup="true" Inherits="FentaTix.Web.Default" EnableViewState="true" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>FentaTix</title>
    <script type="text/javascript" src="<%= ResolveUrl("~/jquery.js") %>"></script>
    <asp:Literal ID="FentaTixModuleCSSlinks" runat="server" />
</head>
<body>
    <form id="form1" runat="server">
        <asp:ScriptManager ID="ScriptManager1" runat="server" />
        <asp:PlaceHolder ID="FentaTixMessages" runat="server" />
        <asp:PlaceHolder ID="phdModule" runat="server" />
    </form>
</body>
</html>
