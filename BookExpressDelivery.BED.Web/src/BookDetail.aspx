<%@ Page language="c#" Codebehind="BookDetail.aspx.cs" AutoEventWireup="false" Inherits="BookExpressDelivery.BED.Web.BookDetail" %>
<html>
<head><title>图书详情</title></head>
<body>
<form runat="server">
<asp:Label id="lblBookName" runat="server" Text="图书详情" />
<p>书名：<asp:TextBox id="txtTitle" runat="server" ReadOnly="True" /></p>
<p>作者：<asp:TextBox id="txtAuthor" runat="server" ReadOnly="True" /></p>
<p>出版社：<asp:TextBox id="txtPublishHouse" runat="server" ReadOnly="True" /></p>
<p>价格：<asp:TextBox id="txtPrice" runat="server" ReadOnly="True" /></p>
<p>简介：<asp:TextBox id="txtNotes" runat="server" ReadOnly="True" TextMode="MultiLine" /></p>
<asp:Button id="btnReturn" runat="server" Text="返回" />
</form>
</body>
</html>
