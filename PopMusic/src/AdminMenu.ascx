<%@ Control language="c#" Codebehind="AdminMenu.ascx.cs" AutoEventWireup="false" Inherits="PopMusic.AdminMenu" %>
<asp:LinkButton id="lnkSongAdmin" runat="server">歌曲管理</asp:LinkButton>
<asp:LinkButton id="lnkCategory" runat="server">类别管理</asp:LinkButton>
<asp:LinkButton id="lnkUserManage" runat="server">用户管理</asp:LinkButton>
<asp:LinkButton id="lnkLogout" runat="server">注销</asp:LinkButton>
<hr>
