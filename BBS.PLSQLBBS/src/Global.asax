<%@ Application Codebehind="global.asax.cs" Inherits="PLSQLBBS.Global" %>
