<%@ Page language="c#" Codebehind="AddFinicalItem.aspx.cs" AutoEventWireup="false" Inherits="PFWeb.AddFinicalItem" %>
<html>
<body>
<form runat="server">
<asp:Label id="lblType" runat="server">收支类型：</asp:Label>
<asp:RadioButtonList id="rdbFinacialType" runat="server" RepeatDirection="Horizontal" AutoPostBack="True">
  <asp:ListItem Value="IN">收入</asp:ListItem>
  <asp:ListItem Value="OUT">支出</asp:ListItem>
</asp:RadioButtonList>
<asp:Label id="Label1" runat="server">项目：</asp:Label>
<asp:DropDownList id="dplFinicalItems" runat="server" /><br>
<asp:Label id="lblAmount" runat="server">金额：</asp:Label>
<asp:TextBox id="txtAmount" runat="server" /><br>
<asp:Label id="lblDescription" runat="server">说明：</asp:Label>
<asp:TextBox id="txtDescription" runat="server" MaxLength="200" /><br>
<asp:LinkButton id="lnkAdd" runat="server">增加</asp:LinkButton>
<asp:LinkButton id="lnkCancel" runat="server">取消</asp:LinkButton>
<asp:Label id="lblMessage" runat="server" />
</form>
</body>
</html>
