<%@ Page language="c#" Codebehind="Register.aspx.cs" AutoEventWireup="false" Inherits="StudentMS.Register" %>
<html>
<head><title>学生注册</title></head>
<body>
<form id="Form1" method="post" runat="server">
<asp:Label id="lblStudentCode" runat="server">学号：</asp:Label><asp:TextBox id="txtStudentCode" runat="server" ReadOnly="True" /><br>
<asp:Label id="lblLoginName" runat="server">登录名：</asp:Label><asp:TextBox id="txtLoginName" runat="server" /><br>
<asp:Label id="lblPassword" runat="server">密码：</asp:Label><asp:TextBox id="txtPassword1" runat="server" TextMode="Password" /><br>
<asp:Label id="lblRetryPassword" runat="server">确认密码：</asp:Label><asp:TextBox id="txtPassword2" runat="server" TextMode="Password" />
<asp:CompareValidator id="validPassword" runat="server" ControlToValidate="txtPassword2" ControlToCompare="txtPassword1" ErrorMessage="两次输入的密码不一致" /><br>
<asp:Label id="lblName" runat="server">姓名：</asp:Label><asp:TextBox id="txtName" runat="server" /><br>
<asp:Label id="lblSex" runat="server">性别：</asp:Label>
<asp:RadioButtonList id="rdbSex" runat="server" RepeatDirection="Horizontal">
<asp:ListItem Selected="True">男</asp:ListItem>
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
<asp:Label id="lblDesc" runat="server">简介：</asp:Label><asp:TextBox id="txtDesc" runat="server" /><br>
<asp:LinkButton id="lnkRegister" runat="server">注册</asp:LinkButton>
<asp:LinkButton id="lblCancel" runat="server" CausesValidation="False">取消</asp:LinkButton><br>
<asp:Label id="lblMessage" runat="server" />
</form>
</body>
</html>
