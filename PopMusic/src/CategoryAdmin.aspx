<%@ Page language="c#" Codebehind="CategoryAdmin.aspx.cs" AutoEventWireup="false" Inherits="PopMusic.CategoryAdmin" %>
<%@ Register TagPrefix="uc1" TagName="AdminMenu" Src="AdminMenu.ascx" %>
<html>
<head><title>类别管理</title></head>
<body>
<form id="Form1" method="post" runat="server">
<uc1:AdminMenu id="AdminMenu1" runat="server"></uc1:AdminMenu>
<asp:DataGrid id="dgCategory" runat="server" AutoGenerateColumns="False">
<Columns>
<asp:BoundColumn DataField="Id" HeaderText="编号" ReadOnly="True"></asp:BoundColumn>
<asp:TemplateColumn HeaderText="类别名称">
<ItemTemplate><%# DataBinder.Eval(Container.DataItem,"Name") %></ItemTemplate>
<EditItemTemplate><asp:TextBox id="txtCategoryName" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"Name") %>'></asp:TextBox></EditItemTemplate>
</asp:TemplateColumn>
<asp:EditCommandColumn EditText="编辑" UpdateText="更新" CancelText="取消"></asp:EditCommandColumn>
</Columns>
</asp:DataGrid>
<asp:Button id="btnAdd" runat="server" Text="添加类别"></asp:Button>
<asp:Label id="lblMessage" runat="server"></asp:Label>
</form>
</body>
</html>
