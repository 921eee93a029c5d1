<%@ Page language="c#" Codebehind="category.aspx.cs" AutoEventWireup="false" Inherits="BBS.PLSQLBBS.categories.category" %>
<html>
<head><title>版面</title></head>
<body>
<form id="Form1" method="post" runat="server">
<p>在线用户：<asp:Label id="lblAllOnlineUserNum" runat="server"/> 帖子：<asp:Label id="lblMsgsNum" runat="server"/> <asp:Label id="lblOnlineNum" runat="server"/>
<asp:LinkButton id="lnkExist" runat="server">退出</asp:LinkButton></p>
<p><asp:ImageButton id="imgBtPostnew1" runat="server" AlternateText="发新帖"/> <asp:ImageButton id="imgReturn" runat="server" AlternateText="返回"/></p>
<asp:DataGrid id="dgMessagesByCategory" runat="server" AutoGenerateColumns="false" AllowPaging="true">
<Columns>
<asp:BoundColumn DataField="Id" HeaderText="序号"/>
<asp:TemplateColumn HeaderText="标题">
<ItemTemplate><a href='MessageDetail.aspx?MsgId=<%# DataBinder.Eval(Container.DataItem, "MsgId") %>'><%# Server.HtmlEncode(Convert.ToString(DataBinder.Eval(Container.DataItem, "Title"))) %></a></ItemTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn HeaderText="作者">
<ItemTemplate><%# Server.HtmlEncode(Convert.ToString(DataBinder.Eval(Container.DataItem, "Author"))) %></ItemTemplate>
</asp:TemplateColumn>
<asp:BoundColumn DataField="PublishDate" HeaderText="发表时间"/>
</Columns>
</asp:DataGrid>
</form>
</body>
</html>
