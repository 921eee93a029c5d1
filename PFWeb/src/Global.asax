<%@ Application Codebehind="Global.asax.cs" Inherits="PFWeb.Global" %>
