<%@ Application Inherits="WaterResource.Web.WebApiApplication" Language="C#" %>
