<%@ Page language="c#" Codebehind="login.aspx.cs" AutoEventWireup="false" Inherits="BMUI.login" %>
<html>
<head><title>图书管理系统 - 登录</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:Label id="lblTitle" runat="server">图书管理系统</asp:Label><br>
用户名：<asp:TextBox id="txtLoginName" runat="server" /><br>
密　码：<asp:TextBox id="txtPassword" runat="server" TextMode="Password" /><br>
<asp:LinkButton id="lnkLogin" runat="server">登录</asp:LinkButton>
<asp:LinkButton id="lnkReset" runat="server">重置</asp:LinkButton><br>
<asp:Label id="lblMessage" runat="server" ForeColor="Red" />
</form>
</body>
</html>
