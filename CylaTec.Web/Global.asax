<%@ Application Inherits="CylaTec.MvcApplication" Language="C#" %>
