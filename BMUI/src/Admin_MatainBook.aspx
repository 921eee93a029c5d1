<%@ Page language="c#" Codebehind="Admin_MatainBook.aspx.cs" AutoEventWireup="false" Inherits="BMUI.Admin_MatainBook" %>
<%@ Register TagPrefix="uc1" TagName="AdminMenu" Src="ascx/AdminMenu.ascx" %>
<html>
<head><title>图书管理系统 - 维护图书</title></head>
<body>
<form id="Form1" method="post" runat="server">
<uc1:AdminMenu id="AdminMenu1" runat="server" />
<asp:DataGrid id="dgBooks" runat="server" AutoGenerateColumns="false">
<Columns>
<asp:BoundColumn DataField="bookid" HeaderText="编号" ReadOnly="true" />
<asp:TemplateColumn HeaderText="书名">
<ItemTemplate><%# DataBinder.Eval(Container.DataItem, "name") %></ItemTemplate>
<EditItemTemplate><asp:TextBox id="txtName" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "name") %>' /></EditItemTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn HeaderText="作者">
<ItemTemplate><%# DataBinder.Eval(Container.DataItem, "author") %></ItemTemplate>
<EditItemTemplate><asp:TextBox id="txtAuthor" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "author") %>' /></EditItemTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn HeaderText="出版社">
<ItemTemplate><%# DataBinder.Eval(Container.DataItem, "publishhouse") %></ItemTemplate>
<EditItemTemplate><asp:TextBox id="txtPublishHouse" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "publishhouse") %>' /></EditItemTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn HeaderText="库存">
<ItemTemplate><%# DataBinder.Eval(Container.DataItem, "quantity") %></ItemTemplate>
<EditItemTemplate><asp:TextBox id="txtQuantity" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "quantity") %>' /></EditItemTemplate>
</asp:TemplateColumn>
<asp:EditCommandColumn EditText="编辑" UpdateText="更新" CancelText="取消" />
<asp:ButtonColumn Text="删除" CommandName="Delete" />
</Columns>
</asp:DataGrid>
<asp:Label id="lblMessage" runat="server" ForeColor="Red" />
</form>
</body>
</html>
