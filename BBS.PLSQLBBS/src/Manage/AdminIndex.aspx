<%@ Page language="c#" Codebehind="AdminIndex.aspx.cs" AutoEventWireup="false" Inherits="BBS.PLSQLBBS.Manage.AdminIndex" %>
<%@ Register TagPrefix="uc1" TagName="AdminMenu1" Src="AdminMenu1.ascx" %>
<html>
<head><title>论坛管理</title></head>
<body>
<form id="Form1" method="post" runat="server">
<uc1:AdminMenu1 id="AdminMenu11" runat="server"/>
</form>
</body>
</html>
