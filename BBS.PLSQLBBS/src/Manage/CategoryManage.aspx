<%@ Page language="c#" Codebehind="CategoryManage.aspx.cs" AutoEventWireup="false" Inherits="BBS.PLSQLBBS.Manage.CategoryManage" %>
<%@ Register TagPrefix="uc1" TagName="AdminMenu1" Src="AdminMenu1.ascx" %>
<html>
<head><title>版面管理</title></head>
<body>
<form id="Form1" method="post" runat="server">
<uc1:AdminMenu1 id="AdminMenu11" runat="server"/>
<p><asp:LinkButton id="lnkAddRow" runat="server">添加版面</asp:LinkButton> <asp:Label id="lblMessage" runat="server"/></p>
<asp:DataGrid id="dgCategory" runat="server" AutoGenerateColumns="false" AllowPaging="true">
<Columns>
<asp:BoundColumn DataField="CategoryId" ReadOnly="true" HeaderText="编号"/>
<asp:TemplateColumn HeaderText="版面">
<ItemTemplate><%# Server.HtmlEncode(Convert.ToString(DataBinder.Eval(Container.DataItem, "Name"))) %></ItemTemplate>
<EditItemTemplate><asp:TextBox id="txtName" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "Name") %>'/></EditItemTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn HeaderText="描述">
<ItemTemplate><%# Server.HtmlEncode(Convert.ToString(DataBinder.Eval(Container.DataItem, "Desc"))) %></ItemTemplate>
<EditItemTemplate><asp:TextBox id="txtDesc2" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "Desc") %>'/></EditItemTemplate>
</asp:TemplateColumn>
<asp:EditCommandColumn EditText="编辑" UpdateText="更新" CancelText="取消"/>
</Columns>
</asp:DataGrid>
</form>
</body>
</html>
