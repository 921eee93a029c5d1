<%@ Page language="c#" Codebehind="student.aspx.cs" AutoEventWireup="false" Inherits="BMUI.student" %>
<%@ Register TagPrefix="uc1" TagName="StudentMenu" Src="StudentMenu.ascx" %>
<html>
<head><title>图书管理系统 - 学生</title></head>
<body>
<form id="Form1" method="post" runat="server">
<uc1:StudentMenu id="StudentMenu1" runat="server" />
欢迎使用图书管理系统。
</form>
</body>
</html>
