<%@ Page language="c#" Codebehind="ItemConfig.aspx.cs" AutoEventWireup="false" Inherits="PFWeb.ItemConfig" %>
<html>
<body>
<form runat="server">
类型：<asp:RadioButtonList id="rdbFinacialType" runat="server" RepeatDirection="Horizontal">
  <asp:ListItem Value="IN">收入</asp:ListItem>
  <asp:ListItem Value="OUT">支出</asp:ListItem>
</asp:RadioButtonList>
名称：<asp:TextBox id="txtName" runat="server" MaxLength="20" /><br>
说明：<asp:TextBox id="txtDescription" runat="server" MaxLength="200" /><br>
<asp:LinkButton id="lnkAddItem" runat="server">保存</asp:LinkButton>
<asp:Label id="lblMessage" runat="server" />
</form>
</body>
</html>
