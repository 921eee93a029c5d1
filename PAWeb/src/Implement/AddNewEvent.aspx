<%@ Page language="c#" Codebehind="AddNewEvent.aspx.cs" AutoEventWireup="false" Inherits="PAWeb.Implement.AddNewEvent" %>
<html>
<head><title>添加事件</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:Label id="lblName" runat="server">事件名称：</asp:Label><asp:TextBox id="txtEventName" runat="server" /><br>
<asp:Label id="lblEventsContent" runat="server">事件内容：</asp:Label><asp:TextBox id="txtEventContent" runat="server" TextMode="MultiLine" /><br>
<asp:Label id="lblMem" runat="server">备注：</asp:Label><asp:TextBox id="txtEventMem" runat="server" /><br>
计划开始时间：<asp:TextBox id="txtPlanBeginTime" runat="server" /><br>
计划完成时间：<asp:TextBox id="txtPlanFinishTime" runat="server" /><br>
最终完成时间：<asp:TextBox id="txtFinalFinishTime" runat="server" /><br>
<asp:Label id="mem" runat="server">时间格式：2006-1-1 8:00</asp:Label><br>
<asp:LinkButton id="lnkAdd" runat="server">添加</asp:LinkButton>
<asp:Label id="lblMessage" runat="server" Visible="False" />
</form>
</body>
</html>
