/*
 * Stops actions for visitors who are not logged in, unless their route is in blacklist. The
 * response depends on the action's declared return type. JSON actions get an empty JSON result,
 * other ActionResult actions get a permanent redirect to the login URL from IAccount, and anything
 * else gets the 404 view.
 */
using System;
using System.Linq;
using System.Web.Mvc;
using System.Reflection;
using System.Collections.Generic;
using System.Web.Routing;


namespace PELDELIO.WEB.Library.Account
{
    public class easyLoginFilter : ActionFilterAttribute
    {
        /// <summary>
        /// Routes listed here skip the login check; matching uses routeForFilter's == comparison.
        /// </summary>
        public List<routeForFilter> blacklist = new List<routeForFilter>();

        private IAccount account;

        public easyLoginFilter(IAccount account)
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
            var route = filterContext.RouteData;
           

            //验证访问权限
            if (isBlacklist(route)) return;
            if (account.isLogin()) return;
            
            
            Type controllerType = filterContext.Controller.GetType();

            string actionName = filterContext.ActionDescriptor.ActionName;

            // The name match ignores case and takes the first public method found, so with
            // overloads the first one reflection returns decides the type; no match leaves retType
            // null.
            var action = controllerType.GetMethods().FirstOrDefault(d=> d.Name.ToLower() == actionName.ToLower());
            Type retType = (action == null ? null : action.ReturnType);

            // JsonResult is tested first because it also derives from ActionResult. A null retType
            // fails both tests and falls through to the 404 branch.
            if (typeof(JsonResult).IsAssignableFrom(retType)) {
                filterContext.Result = new JsonResult() { JsonRequestBehavior = JsonRequestBehavior.AllowGet };
            }
            else if (typeof(ActionResult).IsAssignableFrom(retType))
            {
                // Passing true makes the redirect permanent (301).
                filterContext.Result = new RedirectResult(account.getLoginUrl(), true);
            }
            else filterContext.Result = myViewResult.notFound();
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
