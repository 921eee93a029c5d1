<%@ Page language="c#" Codebehind="Score.aspx.cs" AutoEventWireup="false" Inherits="StudentMS.Score" %>
<html>
<head><title>成绩录入</title></head>
<body>
<form id="Form1" method="post" runat="server">
课程：<asp:DropDownList id="dplCourses" runat="server" /><br>
<asp:DataGrid id="dgScore" runat="server" AutoGenerateColumns="False">
<Columns>
<asp:BoundColumn DataField="StudentName" HeaderText="姓名" ReadOnly="True" />
<asp:BoundColumn DataField="StudentCode" HeaderText="学号" ReadOnly="True" />
<asp:BoundColumn DataField="CourseName" HeaderText="课程" ReadOnly="True" />
<asp:BoundColumn DataField="CourseCode" HeaderText="课程号" ReadOnly="True" />
<asp:TemplateColumn HeaderText="成绩">
<ItemTemplate><%# DataBinder.Eval(Container.DataItem,"Score") %></ItemTemplate>
<EditItemTemplate><asp:TextBox id="txtScore" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"Score") %>' /></EditItemTemplate>
</asp:TemplateColumn>
<asp:TemplateColumn HeaderText="补考成绩">
<ItemTemplate><%# DataBinder.Eval(Container.DataItem,"SecondScore") %></ItemTemplate>
<EditItemTemplate><asp:TextBox id="txtSecondScore" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"SecondScore") %>' /></EditItemTemplate>
</asp:TemplateColumn>
<asp:EditCommandColumn EditText="编辑" UpdateText="更新" CancelText="取消" />
</Columns>
</asp:DataGrid>
<asp:Label id="lblMessage" runat="server" /><br>
<asp:LinkButton id="lnkReturn" runat="server">返回登录</asp:LinkButton>
</form>
</body>
</html>
