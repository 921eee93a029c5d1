<%@ Page language="c#" Codebehind="Admin.aspx.cs" AutoEventWireup="false" Inherits="BMUI.Admin" %>
<%@ Register TagPrefix="uc1" TagName="AdminMenu" Src="ascx/AdminMenu.ascx" %>
<html>
<head><title>图书管理系统 - 管理员</title></head>
<body>
<form id="Form1" method="post" runat="server">
<uc1:AdminMenu id="AdminMenu1" runat="server" />
欢迎使用图书管理系统（管理员）。
</form>
</body>
</html>
