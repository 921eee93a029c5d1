<%@ Application Codebehind="Global.asax.cs" Inherits="BMUI.Global" %>
