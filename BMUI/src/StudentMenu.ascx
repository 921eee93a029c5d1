<%@ Control language="c#" Codebehind="StudentMenu.ascx.cs" AutoEventWireup="false" Inherits="BMUI.StudentMenu" %>
<asp:Image id="Image1" runat="server" AlternateText="图书管理系统" /><br>
<asp:LinkButton id="lnkQueryBook" runat="server">查询图书</asp:LinkButton> |
<asp:LinkButton id="lnkQueryPersonal" runat="server">我的借阅</asp:LinkButton> |
<asp:LinkButton id="lnkStatus" runat="server">注销</asp:LinkButton>
<hr>
