/*
 * Redirects every request that is not logged in, except blacklisted routes, to the login URL with
 * the requested path added as a url query value. It also stores a no-permission message in the
 * controller's ViewData.
 */
using System.Collections.Generic;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;


namespace PELDELIO.WEB.Library.Account
{
    public class easyManageFilter : ActionFilterAttribute
    {
        /// <summary>
        /// Routes exempt from the check, compared with routeForFilter's ==.
        /// </summary>
        public List<routeForFilter> blacklist = new List<routeForFilter>();

        private IAccount account;

        public easyManageFilter(IAccount account)
        {
            this.account = account;
        }

        private bool isBlacklist(RouteData route)
        {
            routeForFilter rff = new routeForFilter(route);
            foreach (var item in blacklist)
            {
                if (item == rff) return true;
            }

            return false;
        }

        public override void OnActionExecuting(ActionExecutingContext filterContext)
        {
            //获得当前路由
            RouteData route = filterContext.RouteData;

            var path = filterContext.HttpContext.Request.Path; 

            //验证访问权限
            if (isBlacklist(route))
                return;
            if (account.isLogin())
                return;

            // For the request path /admin/list the target is the login URL followed by
            // ?url=/admin/list; the redirect is permanent (301).
            var url = account.getLoginUrl() + "?url=" + path;
            filterContext.Controller.ViewData["info"] = "您无管理权限";
            filterContext.Result = new RedirectResult(url, true);
 
        }

        public override void OnActionExecuted(ActionExecutedContext filterContext)
        {

        }

        public override void OnResultExecuting(ResultExecutingContext filterContext)
        {

        }

        public override void OnResultExecuted(ResultExecutedContext filterContext)
        {
        }
    }
}
