<%@ Application Codebehind="Global.asax.cs" Inherits="BED.Global" %>
