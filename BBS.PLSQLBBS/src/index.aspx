<%@ Page language="c#" Codebehind="index.aspx.cs" AutoEventWireup="false" Inherits="BBS.PLSQLBBS.index" %>
<html>
<head><title>论坛首页</title></head>
<body>
<form id="Form1" method="post" runat="server">
<p><asp:Label id="lblUser" runat="server"/> <a href="login.aspx">登录</a> <asp:LinkButton id="lnkLogout" runat="server">退出</asp:LinkButton></p>
<p>在线用户：<asp:Label id="lblOnlineUserNo" runat="server"/> 注册用户：<asp:Label id="lblRegisteredUser" runat="server"/></p>
<asp:Table id="tbCategory" runat="server"/>
</form>
</body>
</html>
