<%@ Application Codebehind="Global.asax.cs" Inherits="SE.Global" Language="C#" %>
