<%@ Control language="c#" Codebehind="AdminTitle.ascx.cs" AutoEventWireup="false" Inherits="BookExpressDelivery.BED.Web.AdminTitle" %>
<p><asp:LinkButton id="lnkManagePO" runat="server" Text="定单管理" />
| <asp:LinkButton id="lnkManageMan" runat="server" Text="快递人员管理" />
| <asp:LinkButton id="lnkExit" runat="server" Text="退出" /></p>
