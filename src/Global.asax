<%@ Application Codebehind="Global.asax.cs" Inherits="TelerikMvcApp1.MvcApplication" Language="C#" %>
