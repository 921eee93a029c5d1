<%@ Application Codebehind="Global.asax.cs" Inherits="StudentMS.Global" %>
