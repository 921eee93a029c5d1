<%@ Page language="c#" Codebehind="index.aspx.cs" AutoEventWireup="false" Inherits="PAWeb.index" %>
<html>
<head><title>个人助理</title></head>
<frameset cols="160,*">
  <frame name="list" src="FunctionList.aspx">
  <frame name="main" src="ContentPane.aspx">
</frameset>
</html>
