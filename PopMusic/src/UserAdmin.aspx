<%@ Page language="c#" Codebehind="UserAdmin.aspx.cs" AutoEventWireup="false" Inherits="PopMusic.UserAdmin" %>
<%@ Register TagPrefix="uc1" TagName="AdminMenu" Src="AdminMenu.ascx" %>
<html>
<head><title>用户管理</title></head>
<body>
<form id="Form1" method="post" runat="server">
<uc1:AdminMenu id="AdminMenu1" runat="server"></uc1:AdminMenu>
<asp:DataGrid id="dgUsers" runat="server" AutoGenerateColumns="False">
<Columns>
<asp:BoundColumn DataField="Id" HeaderText="编号" ReadOnly="True"></asp:BoundColumn>
<asp:TemplateColumn HeaderText="用户名">
<ItemTemplate><%# DataBinder.Eval(Container.DataItem,"Name") %></ItemTemplate>
<EditItemTemplate><asp:TextBox id="txtName" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"Name") %>'></asp:TextBox></EditItemTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn HeaderText="管理员">
<ItemTemplate><%# DataBinder.Eval(Container.DataItem,"IsAdmin") %></ItemTemplate>
<EditItemTemplate><asp:CheckBox id="chkAdmin2" runat="server" Checked='<%# DataBinder.Eval(Container.DataItem,"IsAdmin2") %>'></asp:CheckBox></EditItemTemplate>
</asp:TemplateColumn>
<asp:EditCommandColumn EditText="编辑" UpdateText="更新" CancelText="取消"></asp:EditCommandColumn>
</Columns>
</asp:DataGrid>
<asp:Label id="lblMessage" runat="server"></asp:Label>
</form>
</body>
</html>
