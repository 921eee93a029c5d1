<%@ Page language="c#" Codebehind="QueryBook.aspx.cs" AutoEventWireup="false" Inherits="BMUI.QueryBook" %>
<%@ Register TagPrefix="uc1" TagName="StudentMenu" Src="StudentMenu.ascx" %>
<html>
<head><title>图书管理系统 - 查询图书</title></head>
<body>
<form id="Form1" method="post" runat="server">
<uc1:StudentMenu id="StudentMenu1" runat="server" />
书名：<asp:TextBox id="txtBookName" runat="server" />
作者：<asp:TextBox id="txtBookAuthor" runat="server" />
出版社：<asp:TextBox id="txtBookPublishHouse" runat="server" />
<asp:Button id="btnQuery" runat="server" Text="查询" /><br>
<asp:DataGrid id="dgBooks" runat="server" AutoGenerateColumns="false">
<Columns>
<asp:BoundColumn DataField="bookid" HeaderText="编号" />
<asp:BoundColumn DataField="name" HeaderText="书名" />
<asp:BoundColumn DataField="author" HeaderText="作者" />
<asp:BoundColumn DataField="publishhouse" HeaderText="出版社" />
<asp:BoundColumn DataField="quantity" HeaderText="库存" />
<asp:HyperLinkColumn Text="借阅" DataNavigateUrlField="bookid" DataNavigateUrlFormatString="BorrowBook.aspx?itemid={0}" />
</Columns>
</asp:DataGrid>
</form>
</body>
</html>
