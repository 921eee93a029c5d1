<%@ Page language="c#" Codebehind="WebForm1.aspx.cs" AutoEventWireup="false" Inherits="PFWeb.Frameset" %>
<html>
<head><title>个人理财</title></head>
<frameset cols="180,*">
  <frame name="left" src="left.aspx">
  <frame name="contents" src="contents.aspx">
</frameset>
</html>
