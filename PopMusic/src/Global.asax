<%@ Application Codebehind="Global.asax.cs" Inherits="PopMusic.Global" %>
