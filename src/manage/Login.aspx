<%@ Page Language="C#" Inherits="manage_Login" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>管理员登录</title>
</head>
<body>
    <form id="form1" runat="server">
        <p>用户名:<asp:TextBox ID="TxtUserName" runat="server"></asp:TextBox></p>
        <p>密码:<asp:TextBox ID="TxtPassword" runat="server" TextMode="Password"></asp:TextBox></p>
        <p><asp:Button ID="BtnLogin" runat="server" Text="登录" OnClick="BtnLogin_Click" /></p>
        <asp:Label ID="LblMessage" runat="server" ForeColor="Red"></asp:Label>
    </form>
</body>
</html>
