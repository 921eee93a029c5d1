<%@ Page language="c#" Codebehind="TopSort.aspx.cs" AutoEventWireup="false" Inherits="PopMusic.TopSort" %>
<%@ Register TagPrefix="uc1" TagName="AnonymousMenu" Src="AnonymousMenu.ascx" %>
<html>
<head><title>金曲排行</title></head>
<body>
<form id="Form1" method="post" runat="server">
<uc1:AnonymousMenu id="AnonymousMenu1" runat="server"></uc1:AnonymousMenu>
<asp:Label id="lblType" runat="server"></asp:Label>
类别：<asp:DropDownList id="dplCategory" runat="server" AutoPostBack="True"></asp:DropDownList>
<asp:DataGrid id="dgSort" runat="server" AutoGenerateColumns="False">
<Columns>
<asp:BoundColumn DataField="Name" HeaderText="歌名"></asp:BoundColumn>
<asp:BoundColumn DataField="Singer" HeaderText="歌手"></asp:BoundColumn>
<asp:BoundColumn DataField="Alblumn" HeaderText="专辑"></asp:BoundColumn>
<asp:BoundColumn DataField="PubDate" HeaderText="发行日期" DataFormatString="{0:d}"></asp:BoundColumn>
<asp:BoundColumn DataField="num" HeaderText="票数"></asp:BoundColumn>
</Columns>
</asp:DataGrid>
</form>
</body>
</html>
