<%@ Page language="c#" Codebehind="Admin_MatainUser.aspx.cs" AutoEventWireup="false" Inherits="BMUI.Admin_MatainUser" %>
<%@ Register TagPrefix="uc1" TagName="AdminMenu" Src="ascx/AdminMenu.ascx" %>
<html>
<head><title>图书管理系统 - 还书</title></head>
<body>
<form id="Form1" method="post" runat="server">
<uc1:AdminMenu id="AdminMenu1" runat="server" />
用户名：<asp:TextBox id="txtUserName" runat="server" />
<asp:Button id="btnQuery" runat="server" Text="查询" /><br>
<asp:DataGrid id="dgReturnBook" runat="server" AutoGenerateColumns="false">
<Columns>
<asp:BoundColumn DataField="bookName" HeaderText="书名" />
<asp:BoundColumn DataField="loginName" HeaderText="用户名" />
<asp:BoundColumn DataField="borrowDate" HeaderText="借阅日期" DataFormatString="{0:d}" />
<asp:BoundColumn DataField="planReturndate" HeaderText="应还日期" DataFormatString="{0:d}" />
<asp:BoundColumn DataField="fees" HeaderText="逾期费用" />
<asp:ButtonColumn Text="还书" CommandName="Return" />
</Columns>
</asp:DataGrid>
<asp:Label id="lblMessage" runat="server" ForeColor="Red" />
</form>
</body>
</html>
