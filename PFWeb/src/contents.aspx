<%@ Page language="c#" Codebehind="contents.aspx.cs" AutoEventWireup="false" Inherits="PFWeb.contents" %>
<html>
<body>
<p>欢迎使用个人理财。请从左边选择要做的事。</p>
</body>
</html>
