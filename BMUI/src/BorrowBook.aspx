<%@ Page language="c#" Codebehind="BorrowBook.aspx.cs" AutoEventWireup="false" Inherits="BMUI.BorrowBook" %>
<%@ Register TagPrefix="uc1" TagName="StudentMenu" Src="StudentMenu.ascx" %>
<html>
<head><title>图书管理系统 - 借阅图书</title></head>
<body>
<form id="Form1" method="post" runat="server">
<uc1:StudentMenu id="StudentMenu1" runat="server" />
书名：<asp:TextBox id="txtName" runat="server" /><br>
作者：<asp:TextBox id="txtAuthor" runat="server" /><br>
出版社：<asp:TextBox id="txtPublishHouse" runat="server" /><br>
库存：<asp:TextBox id="txtQuantity" runat="server" /><br>
<asp:Button id="btnBorrow" runat="server" Text="借阅" />
<asp:Button id="btnReturn" runat="server" Text="返回" /><br>
<asp:Label id="lblMessage" runat="server" ForeColor="Red" />
</form>
</body>
</html>
