<%@ Page Language="C#" Inherits="manage_CallStat_StatVisitorReport" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>访问者列表</title>
</head>
<body>
    <form id="form1" runat="server">
        <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" Width="100%">
            <Columns>
                <asp:BoundField HeaderText="编号" DataField="ID" />
                <asp:BoundField HeaderText="IP地址" DataField="IP" />
                <asp:TemplateField HeaderText="所在地">
                    <ItemTemplate><%# GetIP(Eval("IP").ToString()) %></ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField HeaderText="访问节点" DataField="CName" />
                <asp:BoundField HeaderText="访问时间" DataField="CallTime" />
            </Columns>
        </asp:GridView>
        <p>
            共 <asp:Label ID="Allnum" runat="server" /> 条记录
            <asp:Label ID="Toppage" runat="server" />
            <asp:Label ID="Prevpage" runat="server" />
            <asp:Label ID="Nextpage" runat="server" />
            <asp:Label ID="Endpage" runat="server" />
            第 <asp:Label ID="Nowpage" runat="server" />/<asp:Label ID="PageCount" runat="server" /> 页
            每页 <asp:Label ID="PageSize" runat="server" /> 条
            转到 <asp:DropDownList ID="DropDownList1" runat="server" AutoPostBack="true" EnableViewState="false"></asp:DropDownList> 页
        </p>
    </form>
</body>
</html>
