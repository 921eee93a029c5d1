<%@ Page language="c#" Codebehind="AdminPage.aspx.cs" AutoEventWireup="false" Inherits="BookExpressDelivery.BED.Web.AdminPage" %>
<%@ Register TagPrefix="uc" TagName="AdminTitle" Src="AdminTitle.ascx" %>
<html>
<head><title>系统管理</title></head>
<body>
<form id="Form1" runat="server">
<uc:AdminTitle id="AdminTitle1" runat="server" />
</form>
</body>
</html>
