<%@ Page language="c#" Codebehind="Admin_AddBook.aspx.cs" AutoEventWireup="false" Inherits="BMUI.Admin_AddBook" %>
<%@ Register TagPrefix="uc1" TagName="AdminMenu" Src="ascx/AdminMenu.ascx" %>
<html>
<head><title>图书管理系统 - 添加图书</title></head>
<body>
<form id="Form1" method="post" runat="server">
<uc1:AdminMenu id="AdminMenu1" runat="server" />
书名：<asp:TextBox id="txtName" runat="server" />
<asp:RequiredFieldValidator id="reqName" runat="server" ControlToValidate="txtName" ErrorMessage="请输入书名" /><br>
作者：<asp:TextBox id="txtAuthor" runat="server" />
<asp:RequiredFieldValidator id="reqAuthor" runat="server" ControlToValidate="txtAuthor" ErrorMessage="请输入作者" /><br>
出版社：<asp:TextBox id="txtPublishHouse" runat="server" />
<asp:RequiredFieldValidator id="reqPublishHouse" runat="server" ControlToValidate="txtPublishHouse" ErrorMessage="请输入出版社" /><br>
数量：<asp:TextBox id="txtQuantity" runat="server" />
<asp:RangeValidator id="valQuantity" runat="server" ControlToValidate="txtQuantity" Type="Integer" MinimumValue="0" MaximumValue="9999" ErrorMessage="数量应为0到9999的整数" /><br>
<asp:Button id="btnAdd" runat="server" Text="添加" />
<asp:Button id="btnReset" runat="server" Text="重置" CausesValidation="false" /><br>
<asp:Label id="lblMessage" runat="server" ForeColor="Red" />
</form>
</body>
</html>
