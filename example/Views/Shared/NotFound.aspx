<%@ Page Inherits="System.Web.Mvc.ViewPage" %>
<p>页面不存在</p>
