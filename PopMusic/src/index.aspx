<%@ Page language="c#" Codebehind="index.aspx.cs" AutoEventWireup="false" Inherits="PopMusic.Login" %>
<html>
<head><title>流行金曲</title></head>
<body>
<form id="Form1" method="post" runat="server">
用户名：<asp:TextBox id="txtLoginName" runat="server"></asp:TextBox><br>
密　码：<asp:TextBox id="txtPassword" runat="server" TextMode="Password"></asp:TextBox><br>
<asp:Button id="btLogin" runat="server" Text="登录"></asp:Button>
<asp:Button id="btnNoname" runat="server" Text="匿名"></asp:Button><br>
<asp:Label id="lblMessage" runat="server"></asp:Label>
</form>
</body>
</html>
