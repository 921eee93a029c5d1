<%@ Page language="c#" Codebehind="VoteSongs.aspx.cs" AutoEventWireup="false" Inherits="PopMusic.VoteSongs" %>
<%@ Register TagPrefix="uc1" TagName="AnonymousMenu" Src="AnonymousMenu.ascx" %>
<html>
<head><title>歌曲投票</title></head>
<body>
<form id="Form1" method="post" runat="server">
<uc1:AnonymousMenu id="AnonymousMenu1" runat="server"></uc1:AnonymousMenu>
歌名：<asp:TextBox id="txtName" runat="server"></asp:TextBox>
歌手：<asp:TextBox id="txtSinger" runat="server"></asp:TextBox>
专辑：<asp:TextBox id="txtAlblumn" runat="server"></asp:TextBox>
类别：<asp:DropDownList id="dplCategory" runat="server"></asp:DropDownList>
<asp:Button id="btnQuery" runat="server" Text="查询"></asp:Button>
<asp:DataGrid id="dgSongs" runat="server" AutoGenerateColumns="False">
<Columns>
<asp:BoundColumn DataField="Id" HeaderText="编号"></asp:BoundColumn>
<asp:TemplateColumn HeaderText="投票">
<ItemTemplate><asp:CheckBox id="chkVote1" runat="server"></asp:CheckBox></ItemTemplate>
</asp:TemplateColumn>
<asp:BoundColumn DataField="Name" HeaderText="歌名"></asp:BoundColumn>
<asp:BoundColumn DataField="Singer" HeaderText="歌手"></asp:BoundColumn>
<asp:BoundColumn DataField="Alblumn" HeaderText="专辑"></asp:BoundColumn>
<asp:BoundColumn DataField="PubDate" HeaderText="发行日期" DataFormatString="{0:d}"></asp:BoundColumn>
</Columns>
</asp:DataGrid>
<asp:Button id="btnVote" runat="server" Text="投票"></asp:Button>
<asp:Button id="btnRevote" runat="server" Text="重选"></asp:Button>
<asp:Label id="lblMessage" runat="server"></asp:Label>
</form>
</body>
</html>
