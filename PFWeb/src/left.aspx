<%@ Page language="c#" Codebehind="left.aspx.cs" AutoEventWireup="false" Inherits="PFWeb.left" %>
<html>
<body>
<a href="ItemConfig.aspx" target="contents">收支项目设置</a><br>
<a href="AddFinicalItem.aspx" target="contents">增加记录</a><br>
<a href="Summary.aspx" target="contents">月度查询</a>
</body>
</html>
