<%@ Page language="c#" Codebehind="EventsUnFinished.aspx.cs" AutoEventWireup="false" Inherits="PAWeb.Implement.EventsUnFinished" %>
<html>
<head><title>未完成事件</title></head>
<body>
<form id="Form1" method="post" runat="server">
<h3>未完成事件</h3>
<asp:DataGrid id="dgEventsList" runat="server" AutoGenerateColumns="False">
<Columns>
<asp:HyperLinkColumn HeaderText="事件名称" DataTextField="EventName" DataNavigateUrlField="EventId" DataNavigateUrlFormatString="EventDetail.aspx?itemid={0}" />
<asp:BoundColumn HeaderText="计划开始时间" DataField="PlanBeginTime" />
<asp:BoundColumn HeaderText="计划完成时间" DataField="PlanFinishTime" />
<asp:BoundColumn HeaderText="最终完成时间" DataField="FinalFinishTime" />
<asp:BoundColumn HeaderText="实际开始时间" DataField="ActBeginTime" />
<asp:BoundColumn HeaderText="实际完成时间" DataField="ActFinishTime" />
</Columns>
</asp:DataGrid>
</form>
</body>
</html>
