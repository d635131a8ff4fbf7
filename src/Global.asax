<%@ Application Codebehind="Global.asax.cs" Inherits="Dravelin.MvcApplication" Language="C#" %>
