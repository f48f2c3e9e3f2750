<%@ Page Language="C#" AutoEventWireup="true" Inherits="FentaTix.SignIn.LoginPage" %>
<%-- Stand-in for the program's sign-in page: forms authentication of the users written in web.config. --%>
<!DOCTYPE html>
<html>
<head runat="server"><title>Sign in</title></head>
<body>
    <form id="form1" runat="server">
        <asp:Label ID="lblUserName" runat="server" AssociatedControlID="txtUserName" Text="User name" />
        <asp:TextBox ID="txtUserName" runat="server" />
        <asp:Label ID="lblPassword" runat="server" AssociatedControlID="txtPassword" Text="Password" />
        <asp:TextBox ID="txtPassword" runat="server" TextMode="Password" />
        <asp:Button ID="btnSignIn" runat="server" Text="Sign in" OnClick="btnSignIn_Click" />
        <asp:Label ID="lblFailure" runat="server" Visible="false" Text="The user name or password is wrong." />
    </form>
</body>
</html>
