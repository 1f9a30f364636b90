/*
 * Sets up the example site: login state is only whether the "login" cookie exists, and two global
 * filters guard complementary controllers.
 */
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;
using PELDELIO.WEB.Library;
using PELDELIO.WEB.Library.Account;

namespace example
{
    /// <summary>
    /// 登录状态存于 cookie "login"
    /// </summary>
    public class account : IAccount
    {
        public bool isLogin() { return HttpContext.Current.Request.Cookies["login"] != null; }
        public string getLoginUrl() { return "/account/login"; }
    }

    public class site : HttpApplication
    {
        protected void Application_Start()
        {
            // A route on a filter's blacklist skips that filter, so home needs login, manage needs
            // the manage check, and account passes both, which keeps the login page reachable.
            var login = new easyLoginFilter(new account());
            login.blacklist.Add(new routeForFilter("account"));
            login.blacklist.Add(new routeForFilter("manage"));
            GlobalFilters.Filters.Add(login);

            var manage = new easyManageFilter(new account());
            manage.blacklist.Add(new routeForFilter("account"));
            manage.blacklist.Add(new routeForFilter("home"));
            GlobalFilters.Filters.Add(manage);

            // An empty path maps to home/list.
            RouteTable.Routes.MapRoute("default", "{controller}/{action}/{id}",
                new { controller = "home", action = "list", id = UrlParameter.Optional });
        }
    }
}
