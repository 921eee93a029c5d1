<%@ Control language="c#" Codebehind="AdminMenu1.ascx.cs" AutoEventWireup="false" Inherits="BBS.PLSQLBBS.Manage.AdminMenu1" %>
<p><asp:Image id="Image1" runat="server" AlternateText="论坛管理"/>
<asp:LinkButton id="lnkUserManage" runat="server">用户管理</asp:LinkButton>
<asp:LinkButton id="lnkCategoryManage" runat="server">版面管理</asp:LinkButton>
<asp:LinkButton id="lnkMessageManage" runat="server">帖子管理</asp:LinkButton>
<asp:LinkButton id="lnkExit" runat="server">退出</asp:LinkButton></p>
