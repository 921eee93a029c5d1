<%@ Page language="c#" %>
<%@ Register TagPrefix="wc" Namespace="WebControl" Assembly="WebControl" %>
<html>
<body>
<form runat="server">
<wc:PopupGreeting id="greeting" runat="server" PopupMessage='Welcome to "WebControl"!' />
<asp:Button id="btnPost" runat="server" Text="Post back" />
</form>
</body>
</html>
