<%@ Page language="c#" Codebehind="ContentPane.aspx.cs" AutoEventWireup="false" Inherits="PAWeb.ContentPane" %>
<html>
<head><title>个人助理</title></head>
<body>欢迎使用个人助理，请从左边选择功能。</body>
</html>
