<%@ Application Codebehind="Global.asax.cs" Inherits="SchoolManagementSystem.MvcApplication" Language="C#" %>
