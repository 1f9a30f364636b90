<%@ Application Inherits="example.site" %>
