<%@ Control language="c#" Codebehind="AdminMenu.ascx.cs" AutoEventWireup="false" Inherits="BMUI.ascx.AdminMenu" %>
<asp:Image id="Image1" runat="server" AlternateText="图书管理系统" /><br>
<asp:LinkButton id="lnkAddBook" runat="server" CausesValidation="false">添加图书</asp:LinkButton> |
<asp:LinkButton id="lnkModidyBook" runat="server" CausesValidation="false">维护图书</asp:LinkButton> |
<asp:LinkButton id="lnkModifyUser" runat="server" CausesValidation="false">还书</asp:LinkButton> |
<asp:LinkButton id="lnkStatus" runat="server" CausesValidation="false">注销</asp:LinkButton>
<hr>
