<%@ Page language="c#" %>
<html>
<head><title>功能列表</title></head>
<body>
<a href="SelectCourse.aspx?itemid=<%= Server.UrlEncode(Request.QueryString["itemid"]) %>">选课</a><br>
<a href="Login.aspx">返回登录</a>
</body>
</html>
