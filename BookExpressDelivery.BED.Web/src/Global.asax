<%@ Application Codebehind="BED/Global.asax.cs" Inherits="BED.Global" %>
