<%@ Page language="c#" Codebehind="Logout.aspx.cs" AutoEventWireup="false" Inherits="PAWeb.Implement.Logout" %>
