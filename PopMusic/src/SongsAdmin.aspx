<%@ Page language="c#" Codebehind="SongsAdmin.aspx.cs" AutoEventWireup="false" Inherits="PopMusic.Songs" %>
<%@ Register TagPrefix="uc1" TagName="AdminMenu" Src="AdminMenu.ascx" %>
<html>
<head><title>歌曲管理</title></head>
<body>
<form id="Form1" method="post" runat="server">
<uc1:AdminMenu id="AdminMenu1" runat="server"></uc1:AdminMenu>
<asp:DataGrid id="dgSongs" runat="server" AutoGenerateColumns="False" AllowPaging="True">
<Columns>
<asp:BoundColumn DataField="Id" HeaderText="编号" ReadOnly="True"></asp:BoundColumn>
<asp:TemplateColumn HeaderText="歌名">
<ItemTemplate><%# DataBinder.Eval(Container.DataItem,"Name") %></ItemTemplate>
<EditItemTemplate><asp:TextBox id="txtName" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"Name") %>'></asp:TextBox></EditItemTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn HeaderText="歌手">
<ItemTemplate><%# DataBinder.Eval(Container.DataItem,"Singer") %></ItemTemplate>
<EditItemTemplate><asp:TextBox id="txtSinger" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"Singer") %>'></asp:TextBox></EditItemTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn HeaderText="专辑">
<ItemTemplate><%# DataBinder.Eval(Container.DataItem,"Alblumn") %></ItemTemplate>
<EditItemTemplate><asp:TextBox id="txtAlblumn" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"Alblumn") %>'></asp:TextBox></EditItemTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn HeaderText="发行日期">
<ItemTemplate><%# DataBinder.Eval(Container.DataItem,"PubDate") %></ItemTemplate>
<EditItemTemplate><asp:TextBox id="txtPubDate" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"PubDate") %>'></asp:TextBox></EditItemTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn HeaderText="类别">
<ItemTemplate><asp:DropDownList id="dplCategory1" runat="server" Enabled="False" DataSource='<%# DplDatasource() %>' DataTextField="Name" DataValueField="Id"></asp:DropDownList></ItemTemplate>
<EditItemTemplate><asp:DropDownList id="dplCategory2" runat="server" DataSource='<%# DplDatasource() %>' DataTextField="Name" DataValueField="Id"></asp:DropDownList></EditItemTemplate>
</asp:TemplateColumn>
<asp:EditCommandColumn EditText="编辑" UpdateText="更新" CancelText="取消"></asp:EditCommandColumn>
</Columns>
</asp:DataGrid>
<asp:Button id="btAdd" runat="server" Text="添加歌曲"></asp:Button>
<asp:Label id="lblMessage" runat="server"></asp:Label>
</form>
</body>
</html>
