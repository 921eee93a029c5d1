<%@ Page language="c#" Codebehind="login.aspx.cs" AutoEventWireup="false" Inherits="BBS.PLSQLBBS.login" %>
<html>
<head><title>登录</title></head>
<body>
<form id="Form1" method="post" runat="server">
<p>用户名：<asp:TextBox id="txtLoginName" runat="server"/></p>
<p>密码：<asp:TextBox id="txtPassword" runat="server" TextMode="Password"/></p>
<p><asp:Button id="btnLogin" runat="server" Text="登录"/> <asp:Button id="btnCancel" runat="server" Text="取消"/></p>
<asp:Label id="lblMessage" runat="server"/>
</form>
</body>
</html>
