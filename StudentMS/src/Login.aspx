<%@ Page language="c#" Codebehind="Login.aspx.cs" AutoEventWireup="false" Inherits="StudentMS.Login" %>
<html>
<head><title>登录</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:Label id="lblUserName" runat="server">用户名：</asp:Label><asp:TextBox id="txtUserName" runat="server" /><br>
<asp:Label id="lblPassword" runat="server">密码：</asp:Label><asp:TextBox id="txtPassword" runat="server" TextMode="Password" /><br>
<asp:LinkButton id="lnkLoginIn" runat="server">登录</asp:LinkButton>
<asp:LinkButton id="lnkRegister" runat="server">注册</asp:LinkButton><br>
<asp:Label id="lblMessage" runat="server" />
</form>
</body>
</html>
