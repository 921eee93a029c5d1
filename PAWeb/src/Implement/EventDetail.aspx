<%@ Page language="c#" Codebehind="EventDetail.aspx.cs" AutoEventWireup="false" Inherits="PAWeb.Implement.EventDetail" %>
<html>
<head><title>事件详情</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:Label id="lblName" runat="server">事件名称：</asp:Label><asp:TextBox id="txtEventName" runat="server" ReadOnly="True" /><br>
<asp:Label id="lblEventsContent" runat="server">事件内容：</asp:Label><asp:TextBox id="txtEventContent" runat="server" TextMode="MultiLine" ReadOnly="True" /><br>
<asp:Label id="lblMem" runat="server">备注：</asp:Label><asp:TextBox id="txtEventMem" runat="server" ReadOnly="True" /><br>
计划开始时间：<asp:TextBox id="txtPlanBeginTime" runat="server" ReadOnly="True" /><br>
计划完成时间：<asp:TextBox id="txtPlanFinishTime" runat="server" ReadOnly="True" /><br>
最终完成时间：<asp:TextBox id="txtFinalFinishTime" runat="server" ReadOnly="True" /><br>
实际开始时间：<asp:TextBox id="txtActBeginTime" runat="server" ReadOnly="True" /><br>
实际完成时间：<asp:TextBox id="txtActFinishTime" runat="server" ReadOnly="True" /><br>
<asp:Label id="mem" runat="server">状态：</asp:Label><asp:RadioButtonList id="rdbEventStatus" runat="server" RepeatDirection="Horizontal" />
<asp:LinkButton id="lnkSave" runat="server">保存</asp:LinkButton>
<asp:Label id="lblMessage" runat="server" />
</form>
</body>
</html>
