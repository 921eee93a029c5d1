<%@ Control language="c#" Codebehind="AnonymousMenu.ascx.cs" AutoEventWireup="false" Inherits="PopMusic.AnonymousMenu" %>
<asp:LinkButton id="lknTopMonth" runat="server">本月前10名</asp:LinkButton>
<asp:LinkButton id="lknTopYear" runat="server">本年度前10名</asp:LinkButton>
<asp:LinkButton id="lnkVote" runat="server">投票</asp:LinkButton>
<asp:LinkButton id="lnkLogout" runat="server">注销</asp:LinkButton>
<asp:Label id="lblStatus" runat="server"></asp:Label>
<hr>
