<%@ Page language="c#" Codebehind="EditRecord.aspx.cs" AutoEventWireup="false" Inherits="PFWeb.EditRecord" %>
<html>
<body>
<form runat="server">
<asp:RadioButtonList id="rdbInOut" runat="server" RepeatDirection="Horizontal" Enabled="False">
  <asp:ListItem>收入</asp:ListItem>
  <asp:ListItem>支出</asp:ListItem>
</asp:RadioButtonList>
项目：<asp:TextBox id="txtName" runat="server" ReadOnly="True" /><br>
时间：<asp:TextBox id="txtRecordTime" runat="server" ReadOnly="True" /><br>
金额：<asp:TextBox id="txtAmount" runat="server" /><br>
说明：<asp:TextBox id="txtDetail" runat="server" MaxLength="200" /><br>
<asp:LinkButton id="lnkSave" runat="server">保存</asp:LinkButton>
<asp:LinkButton id="lnkCancel" runat="server">返回</asp:LinkButton>
<asp:Label id="lblMessage" runat="server" />
</form>
</body>
</html>
