<%@ Application Codebehind="PLSQLBBS/global.asax.cs" Inherits="PLSQLBBS.Global" %>
