<%@ Page language="c#" Codebehind="PersonalBorrow.aspx.cs" AutoEventWireup="false" Inherits="BMUI.PersonalBorrow" %>
<%@ Register TagPrefix="uc1" TagName="StudentMenu" Src="StudentMenu.ascx" %>
<html>
<head><title>图书管理系统 - 我的借阅</title></head>
<body>
<form id="Form1" method="post" runat="server">
<uc1:StudentMenu id="StudentMenu1" runat="server" />
<asp:DataGrid id="dgBorrowBooks" runat="server" AutoGenerateColumns="false">
<Columns>
<asp:BoundColumn DataField="bookid" HeaderText="编号" />
<asp:BoundColumn DataField="name" HeaderText="书名" />
<asp:BoundColumn DataField="author" HeaderText="作者" />
<asp:BoundColumn DataField="publishhouse" HeaderText="出版社" />
<asp:BoundColumn DataField="borrowdate" HeaderText="借阅日期" DataFormatString="{0:d}" />
<asp:BoundColumn DataField="planreturndate" HeaderText="应还日期" DataFormatString="{0:d}" />
<asp:BoundColumn DataField="status" HeaderText="状态" />
</Columns>
</asp:DataGrid>
</form>
</body>
</html>
