<%@ Page language="c#" Codebehind="SelectCourse.aspx.cs" AutoEventWireup="false" Inherits="StudentMS.SelectCourse" %>
<html>
<head><title>选课</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:Label id="lblStudentCode" runat="server">学号：</asp:Label><asp:TextBox id="txtStudentCode" runat="server" /><br>
<asp:Label id="lblLoginName" runat="server">登录名：</asp:Label><asp:TextBox id="txtLoginName" runat="server" /><br>
<asp:Label id="lblName" runat="server">姓名：</asp:Label><asp:TextBox id="txtName" runat="server" /><br>
<asp:Label id="lblSex" runat="server">性别：</asp:Label>
<asp:RadioButtonList id="rdbSex" runat="server" RepeatDirection="Horizontal">
<asp:ListItem>男</asp:ListItem>
<asp:ListItem>女</asp:ListItem>
</asp:RadioButtonList>
<asp:Label id="lblBirthDate" runat="server">出生日期：</asp:Label>
<asp:TextBox id="txtYear" runat="server" Columns="4" />年<asp:TextBox id="txtMonth" runat="server" Columns="2" />月<asp:TextBox id="txtDate" runat="server" Columns="2" />日<br>
<asp:Label id="lblProvince" runat="server">省份：</asp:Label><asp:TextBox id="txtProvince" runat="server" /><br>
<asp:Label id="lblGrade" runat="server">年级：</asp:Label>
<asp:DropDownList id="dplGrade" runat="server">
<asp:ListItem>一年级</asp:ListItem>
<asp:ListItem>二年级</asp:ListItem>
<asp:ListItem>三年级</asp:ListItem>
<asp:ListItem>四年级</asp:ListItem>
</asp:DropDownList><br>
<asp:Label id="lblDesc" runat="server">简介：</asp:Label><asp:TextBox id="txtDescription" runat="server" /><br>
<asp:Label id="lblSelectCourse" runat="server">可选课程：</asp:Label>
<asp:ListBox id="lstCourses" runat="server" SelectionMode="Multiple" />
<asp:Button id="btnSelect" runat="server" Text="选择 >>" />
<asp:Button id="btnReselect" runat="server" Text="重选" />
<asp:Label id="lblSelectedCourse" runat="server">已选课程：</asp:Label>
<asp:ListBox id="lstSelectedCourse" runat="server" SelectionMode="Multiple" /><br>
<asp:LinkButton id="lnkSave" runat="server">保存</asp:LinkButton>
<asp:LinkButton id="lnkCancel" runat="server">返回</asp:LinkButton>
</form>
</body>
</html>
