<%@ Page language="c#" Codebehind="Login.aspx.cs" AutoEventWireup="false" Inherits="BookExpressDelivery.BED.Web.Login" %>
<html>
<head><title>登录</title></head>
<body>
<form runat="server">
<p>用户名：<asp:TextBox id="txtLoginName" runat="server" /></p>
<p>密码：<asp:TextBox id="txtPassword" runat="server" TextMode="Password" /></p>
<p>身份：<asp:DropDownList id="dplUserType" runat="server">
<asp:ListItem Value="N">顾客</asp:ListItem>
<asp:ListItem Value="Y">管理员</asp:ListItem>
</asp:DropDownList></p>
<p><asp:Button id="btnLogin" runat="server" Text="登录" />
<asp:Button id="btnCancel" runat="server" Text="取消" /></p>
<asp:Label id="lblMessage" runat="server" />
</form>
</body>
</html>
