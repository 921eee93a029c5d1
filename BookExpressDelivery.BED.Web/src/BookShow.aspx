<%@ Page language="c#" Codebehind="BookShow.aspx.cs" AutoEventWireup="false" Inherits="BookExpressDelivery.BED.Web.BookShow" %>
<html>
<head><title>图书列表</title></head>
<body>
<form runat="server">
<asp:Table id="tblBookList" runat="server" GridLines="Both">
<asp:TableRow>
<asp:TableCell>编号</asp:TableCell>
<asp:TableCell>书名</asp:TableCell>
<asp:TableCell>作者</asp:TableCell>
<asp:TableCell>出版日期</asp:TableCell>
<asp:TableCell>出版社</asp:TableCell>
<asp:TableCell>价格</asp:TableCell>
<asp:TableCell>选择</asp:TableCell>
<asp:TableCell>详情</asp:TableCell>
</asp:TableRow>
</asp:Table>
<p>客户编号：<asp:TextBox id="txtCustomerCode" runat="server" /></p>
<p>送货地址：<asp:TextBox id="txtAddress" runat="server" /></p>
<p><asp:Button id="btnPO" runat="server" Text="定购" />
<asp:Button id="btnCancel" runat="server" Text="取消" />
<asp:Button id="btnExit" runat="server" Text="退出" /></p>
<asp:Label id="lblMessage" runat="server" />
</form>
</body>
</html>
