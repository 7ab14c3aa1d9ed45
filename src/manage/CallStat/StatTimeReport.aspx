<%@ Page Language="C#" Inherits="manage_CallStat_StatTimeReport" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>访问时间报表</title>
</head>
<body>
    <form id="form1" runat="server">
        <h3><%= PageName %></h3>
        <p>访问节点:<asp:DropDownList ID="DropDownList1" runat="server" AutoPostBack="true" OnSelectedIndexChanged="DropDownList1_SelectedIndexChanged"></asp:DropDownList></p>
        <asp:HiddenField ID="HiddenCNID" runat="server" />
        <asp:HiddenField ID="Hiddentype" runat="server" />
        <asp:HiddenField ID="Hiddenw" runat="server" />
        <asp:Label ID="Label1" runat="server"></asp:Label>
    </form>
</body>
</html>
