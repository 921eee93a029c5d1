<%@ Page language="c#" Codebehind="POManage.aspx.cs" AutoEventWireup="false" Inherits="BookExpressDelivery.BED.Web.POManage" %>
<%@ Register TagPrefix="uc" TagName="AdminTitle" Src="AdminTitle.ascx" %>
<html>
<head><title>定单管理</title></head>
<body>
<form runat="server">
<uc:AdminTitle id="AdminTitle1" runat="server" />
<asp:DataGrid id="dgPOManage" runat="server" AutoGenerateColumns="False" AllowPaging="True">
<Columns>
<asp:BoundColumn DataField="POCode" HeaderText="定单编号" ReadOnly="True" />
<asp:HyperLinkColumn DataTextField="CustomerCode" DataNavigateUrlField="CustomerCode" DataNavigateUrlFormatString="CustomerDetail.aspx?itemid={0}" HeaderText="客户" />
<asp:BoundColumn DataField="OrderDate" HeaderText="定购日期" ReadOnly="True" />
<asp:TemplateColumn HeaderText="已发货">
<ItemTemplate><asp:CheckBox id="chkShip1" runat="server" Enabled="False" Checked='<%# DataBinder.Eval(Container.DataItem,"Shiped") %>' /></ItemTemplate>
<EditItemTemplate><asp:CheckBox id="chkShip2" runat="server" Checked='<%# DataBinder.Eval(Container.DataItem,"Shiped") %>' /></EditItemTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn HeaderText="已完成">
<ItemTemplate><asp:CheckBox id="chkFinished1" runat="server" Enabled="False" Checked='<%# DataBinder.Eval(Container.DataItem,"Finished") %>' /></ItemTemplate>
<EditItemTemplate><asp:CheckBox id="chkFinished2" runat="server" Checked='<%# DataBinder.Eval(Container.DataItem,"Finished") %>' /></EditItemTemplate>
</asp:TemplateColumn>
<asp:BoundColumn DataField="ShipTo" HeaderText="送货地址" ReadOnly="True" />
<asp:BoundColumn DataField="ShipFees" HeaderText="运费" ReadOnly="True" />
<asp:BoundColumn DataField="OriginalSum" HeaderText="书款" ReadOnly="True" />
<asp:BoundColumn DataField="DiscountRatio" HeaderText="折扣" ReadOnly="True" />
<asp:BoundColumn DataField="ActuralIncome" HeaderText="实收" ReadOnly="True" />
<asp:TemplateColumn HeaderText="快递人员">
<ItemTemplate><%# DataBinder.Eval(Container.DataItem,"DManCode") %></ItemTemplate>
<EditItemTemplate><asp:DropDownList id="dplMan2" runat="server" DataSource='<%# DplDatasource() %>' DataTextField="ManName" DataValueField="ManCode" /></EditItemTemplate>
</asp:TemplateColumn>
<asp:EditCommandColumn EditText="编辑" UpdateText="更新" CancelText="取消" />
</Columns>
</asp:DataGrid>
<asp:Label id="lblMessage" runat="server" />
</form>
</body>
</html>
