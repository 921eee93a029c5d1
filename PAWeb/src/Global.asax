<%@ Application Codebehind="global.asax.cs" Inherits="PAWeb.Global" %>
