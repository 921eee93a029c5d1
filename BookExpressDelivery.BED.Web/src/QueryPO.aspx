<%@ Page language="c#" Codebehind="QueryPO.aspx.cs" AutoEventWireup="false" Inherits="BookExpressDelivery.BED.Web.QueryPO" %>
<html>
<head><title>定单查询</title></head>
<body>
<form runat="server">
<asp:Label id="lblTitle" runat="server" Text="我的定单" />
<asp:Table id="tbPOList" runat="server" GridLines="Both">
<asp:TableRow>
<asp:TableCell>定单编号</asp:TableCell>
<asp:TableCell>定购日期</asp:TableCell>
<asp:TableCell>金额</asp:TableCell>
<asp:TableCell>状态</asp:TableCell>
<asp:TableCell>详情</asp:TableCell>
</asp:TableRow>
</asp:Table>
<asp:Panel id="PODetailPane" runat="server" Visible="False">
<p>定单编号：<asp:TextBox id="txtPOCode" runat="server" ReadOnly="True" /></p>
<p>送货地址：<asp:TextBox id="txtShipTo" runat="server" ReadOnly="True" /></p>
<p>运费：<asp:TextBox id="txtFees" runat="server" ReadOnly="True" /></p>
<p>书款：<asp:TextBox id="txtActuralFees" runat="server" ReadOnly="True" /></p>
<p>实收金额：<asp:TextBox id="txtAllFees" runat="server" ReadOnly="True" /></p>
</asp:Panel>
<asp:Button id="btnReturn" runat="server" Text="返回" />
</form>
</body>
</html>
