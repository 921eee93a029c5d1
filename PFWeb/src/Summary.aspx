<%@ Page language="c#" Codebehind="Summary.aspx.cs" AutoEventWireup="false" Inherits="PFWeb.Summary" %>
<html>
<body>
<form runat="server">
<asp:DropDownList id="dplYear" runat="server" AutoPostBack="True" />年
<asp:DropDownList id="dplMonth" runat="server" AutoPostBack="True" />月<br>
总收入：<asp:TextBox id="txtMonthIncoming" runat="server" ReadOnly="True" />
总支出：<asp:TextBox id="txtMonthOut" runat="server" ReadOnly="True" />
<asp:DataGrid id="dgPFRecord" runat="server" AutoGenerateColumns="False">
  <Columns>
    <asp:BoundColumn DataField="Type" HeaderText="类型" />
    <asp:BoundColumn DataField="name" HeaderText="项目" />
    <asp:BoundColumn DataField="recordtime" HeaderText="时间" />
    <asp:BoundColumn DataField="amount" HeaderText="金额" />
    <asp:BoundColumn DataField="detail" HeaderText="说明" />
    <asp:HyperLinkColumn Text="编辑" DataNavigateUrlField="recordid" DataNavigateUrlFormatString="EditRecord.aspx?itemid={0}" />
  </Columns>
</asp:DataGrid>
</form>
</body>
</html>
