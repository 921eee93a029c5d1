<%@ Page language="c#" Codebehind="MessageManage.aspx.cs" AutoEventWireup="false" Inherits="BBS.PLSQLBBS.Manage.MessageManage" %>
<%@ Register TagPrefix="uc1" TagName="AdminMenu1" Src="AdminMenu1.ascx" %>
<html>
<head><title>帖子管理</title></head>
<body>
<form id="Form1" method="post" runat="server">
<uc1:AdminMenu1 id="AdminMenu11" runat="server"/>
<p>版面：<asp:DropDownList id="dplCategory" runat="server" AutoPostBack="true"/></p>
<asp:DataGrid id="dgMessage" runat="server" AutoGenerateColumns="false" AllowPaging="true">
<Columns>
<asp:BoundColumn DataField="MsgId" ReadOnly="true" HeaderText="编号"/>
<asp:TemplateColumn HeaderText="标题">
<ItemTemplate><%# Server.HtmlEncode(Convert.ToString(DataBinder.Eval(Container.DataItem, "Title"))) %></ItemTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn HeaderText="作者">
<ItemTemplate><%# Server.HtmlEncode(Convert.ToString(DataBinder.Eval(Container.DataItem, "Author"))) %></ItemTemplate>
</asp:TemplateColumn>
<asp:BoundColumn DataField="PublishDate" ReadOnly="true" HeaderText="发表时间"/>
<asp:TemplateColumn HeaderText="已删除">
<ItemTemplate><%# DataBinder.Eval(Container.DataItem, "Deleted") %></ItemTemplate>
<EditItemTemplate><asp:CheckBox id="chkVoid2" runat="server" Checked='<%# (bool)DataBinder.Eval(Container.DataItem, "Deleted") %>'/></EditItemTemplate>
</asp:TemplateColumn>
<asp:EditCommandColumn EditText="编辑" UpdateText="更新" CancelText="取消"/>
</Columns>
</asp:DataGrid>
</form>
</body>
</html>
