<%@ Page language="c#" Codebehind="CustomerDetail.aspx.cs" AutoEventWireup="false" Inherits="BookExpressDelivery.BED.Web.CustomerDetail" %>
<html>
<head><title>客户信息</title></head>
<body>
<form runat="server">
<p>客户编号：<asp:TextBox id="txtCustomerCode" runat="server" ReadOnly="True" /></p>
<p>公司名称：<asp:TextBox id="txtCompanyName" runat="server" ReadOnly="True" /></p>
<p>地址：<asp:TextBox id="txtAddress" runat="server" ReadOnly="True" /></p>
<p>电话：<asp:TextBox id="txtTelephone" runat="server" ReadOnly="True" /></p>
<p>电子邮件：<asp:TextBox id="txtEmail" runat="server" ReadOnly="True" /></p>
<p>联系人：<asp:TextBox id="txtContactName" runat="server" ReadOnly="True" /></p>
<p>用户名：<asp:TextBox id="txtUserName" runat="server" ReadOnly="True" /></p>
<p>备注：<asp:TextBox id="txtNote" runat="server" ReadOnly="True" /></p>
<asp:Button id="btnReturn" runat="server" Text="返回" />
</form>
</body>
</html>
