<%@ Page language="c#" Codebehind="PostNews.aspx.cs" AutoEventWireup="false" Inherits="BBS.PLSQLBBS.categories.PostNews" %>
<html>
<head><title>发表新帖</title></head>
<body>
<form id="Form1" method="post" runat="server">
<p>用户：<asp:Label id="lblUser" runat="server"/></p>
<p>标题：<asp:TextBox id="txtMsgTitle" runat="server"/></p>
<asp:TextBox id="txtMsgContent" runat="server" TextMode="MultiLine" Rows="10" Columns="60"/>
<p><asp:Button id="btnPost" runat="server" Text="发表"/> <asp:Button id="btnReturn" runat="server" Text="返回"/></p>
</form>
</body>
</html>
