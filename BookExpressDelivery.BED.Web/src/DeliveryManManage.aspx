<%@ Page language="c#" Codebehind="DeliveryManManage.aspx.cs" AutoEventWireup="false" Inherits="BookExpressDelivery.BED.Web.DeliveryManManage" %>
<%@ Register TagPrefix="uc" TagName="AdminTitle" Src="AdminTitle.ascx" %>
<html>
<head><title>快递人员管理</title></head>
<body>
<form runat="server">
<uc:AdminTitle id="AdminTitle1" runat="server" />
<asp:DataGrid id="dgMan" runat="server" AutoGenerateColumns="False">
<Columns>
<asp:BoundColumn DataField="ManCode" HeaderText="编号" ReadOnly="True" />
<asp:TemplateColumn HeaderText="姓名">
<ItemTemplate><%# DataBinder.Eval(Container.DataItem,"ManName") %></ItemTemplate>
<EditItemTemplate><asp:TextBox id="txtName" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"ManName") %>' /></EditItemTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn HeaderText="地址">
<ItemTemplate><%# DataBinder.Eval(Container.DataItem,"Address") %></ItemTemplate>
<EditItemTemplate><asp:TextBox id="txtAddress" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"Address") %>' /></EditItemTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn HeaderText="电话">
<ItemTemplate><%# DataBinder.Eval(Container.DataItem,"Telephone") %></ItemTemplate>
<EditItemTemplate><asp:TextBox id="txtTelephone" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"Telephone") %>' /></EditItemTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn HeaderText="在职">
<ItemTemplate><asp:CheckBox id="chkActive1" runat="server" Enabled="False" Checked='<%# DataBinder.Eval(Container.DataItem,"Active") %>' /></ItemTemplate>
<EditItemTemplate><asp:CheckBox id="chkActive2" runat="server" Checked='<%# DataBinder.Eval(Container.DataItem,"Active") %>' /></EditItemTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn HeaderText="空闲">
<ItemTemplate><asp:CheckBox id="chkEnab1" runat="server" Enabled="False" Checked='<%# DataBinder.Eval(Container.DataItem,"Status") %>' /></ItemTemplate>
<EditItemTemplate><asp:CheckBox id="chkEnab2" runat="server" Checked='<%# DataBinder.Eval(Container.DataItem,"Status") %>' /></EditItemTemplate>
</asp:TemplateColumn>
<asp:EditCommandColumn EditText="编辑" UpdateText="更新" CancelText="取消" />
</Columns>
</asp:DataGrid>
</form>
</body>
</html>
