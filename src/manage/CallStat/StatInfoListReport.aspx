<%@ Page Language="C#" Inherits="manage_CallStat_StatInfoListReport" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>访问统计概况</title>
</head>
<body>
    <form id="form1" runat="server">
        <asp:Label ID="Label1" runat="server"></asp:Label>
    </form>
</body>
</html>
