<%@ Page language="c#" Codebehind="login.aspx.cs" AutoEventWireup="false" Inherits="PAWeb.Login" %>
<html>
<head><title>个人助理 - 登录</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:Label id="lblName" runat="server">用户名：</asp:Label><asp:TextBox id="txtLoginName" runat="server" /><br>
<asp:Label id="lblPassword" runat="server">密　码：</asp:Label><asp:TextBox id="txtPassword" runat="server" TextMode="Password" /><br>
<asp:Button id="btnLoginIn" runat="server" Text="登录" />
</form>
</body>
</html>
