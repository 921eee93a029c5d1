<%@ Page language="c#" Codebehind="MessageDetail.aspx.cs" AutoEventWireup="false" Inherits="BBS.PLSQLBBS.categories.MessageDetail" %>
<html>
<head><title>阅读帖子</title></head>
<body>
<form id="Form1" method="post" runat="server">
<h3><asp:Label id="lblTitle" runat="server"/></h3>
<p>作者：<asp:Label id="lblAuthor" runat="server"/> 时间：<asp:Label id="lblPublishDate" runat="server"/></p>
<asp:TextBox id="txtContent" runat="server" TextMode="MultiLine" ReadOnly="true" Rows="10" Columns="60"/>
<p><asp:Button id="btnReplay" runat="server" Text="回复"/> <asp:Button id="btnReturn" runat="server" Text="返回"/></p>
</form>
</body>
</html>
