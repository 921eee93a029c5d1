<%@ Page language="c#" Codebehind="UserManage.aspx.cs" AutoEventWireup="false" Inherits="BBS.PLSQLBBS.Manage.UserManage" %>
<%@ Register TagPrefix="uc1" TagName="AdminMenu1" Src="AdminMenu1.ascx" %>
<html>
<head><title>用户管理</title></head>
<body>
<form id="Form1" method="post" runat="server">
<uc1:AdminMenu1 id="AdminMenu11" runat="server"/>
<asp:DataGrid id="dgUserManage" runat="server" AutoGenerateColumns="false" AllowPaging="true">
<Columns>
<asp:TemplateColumn HeaderText="用户名">
<ItemTemplate><%# DataBinder.Eval(Container.DataItem, "LoginName") %></ItemTemplate>
<EditItemTemplate><asp:Label id="lblLoginName2" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "LoginName") %>'/></EditItemTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn HeaderText="管理员">
<ItemTemplate><%# DataBinder.Eval(Container.DataItem, "IsAdmin") %></ItemTemplate>
<EditItemTemplate><asp:CheckBox id="chkIsAdmin2" runat="server" Checked='<%# (bool)DataBinder.Eval(Container.DataItem, "IsAdmin") %>'/></EditItemTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn HeaderText="禁用">
<ItemTemplate><%# DataBinder.Eval(Container.DataItem, "IsVoid") %></ItemTemplate>
<EditItemTemplate><asp:CheckBox id="chkVoid2" runat="server" Checked='<%# (bool)DataBinder.Eval(Container.DataItem, "IsVoid") %>'/></EditItemTemplate>
</asp:TemplateColumn>
<asp:EditCommandColumn EditText="编辑" UpdateText="更新" CancelText="取消"/>
</Columns>
</asp:DataGrid>
</form>
</body>
</html>
