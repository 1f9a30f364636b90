/*
 * Drives easyLoginFilter, easyManageFilter and routeForFilter without a web server. Stub account,
 * request, response and HTTP context objects feed an ActionExecutingContext built by context().
 * The return type of the chosen action decides what the login filter answers, and a null Result
 * after OnActionExecuting means the action may run.
 */
using System.Collections.Generic;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;
using PELDELIO.WEB.Library;
using PELDELIO.WEB.Library.Account;
using PELDELIO.WEB.Library.expViewResult;
using Xunit;

public class testAccount : IAccount
{
    /// <summary>
    /// Defaults to false, so a plain testAccount is logged out.
    /// </summary>
    public bool login;
    public bool isLogin() { return login; }
    public string getLoginUrl() { return "/account/login"; }
}

public class testRequest : HttpRequestBase
{
    /// <summary>
    /// A fixed path, which easyManageFilter appends to its redirect as url=.
    /// </summary>
    public override string Path { get { return "/shop/list"; } }
}

public class testResponse : HttpResponseBase
{
    /// <summary>
    /// Public so that resultTests can read the rendered output and status code back.
    /// </summary>
    public System.IO.StringWriter output = new System.IO.StringWriter();
    public override System.IO.TextWriter Output { get { return output; } }
    public override int StatusCode { get; set; }
    public override string StatusDescription { get; set; }
}

public class testHttpContext : HttpContextBase
{
    HttpRequestBase request = new testRequest();
    HttpResponseBase response = new testResponse();
    public override HttpRequestBase Request { get { return request; } }
    public override HttpResponseBase Response { get { return response; } }
}

public class shopController : Controller
{
    /// <summary>
    /// The three actions differ only in return type; their bodies never run.
    /// </summary>
    public ActionResult list() { return null; }
    public JsonResult data() { return null; }
    public string text() { return null; }
}

public class filterTests
{
    public static ActionExecutingContext context(string action, string controller = "shop")
    {
        var route = new RouteData();
        route.Values["controller"] = controller;
        route.Values["action"] = action;
        var ctl = new shopController();
        var cc = new ControllerContext(new testHttpContext(), route, ctl);
        // The descriptor is built from the shopController method named by action, so action must
        // be list, data or text.
        var ad = new ReflectedActionDescriptor(typeof(shopController).GetMethod(action), action,
            new ReflectedControllerDescriptor(typeof(shopController)));
        return new ActionExecutingContext(cc, ad, new Dictionary<string, object>());
    }

    [Fact]
    public void loginFilterRedirectsPageToLogin()
    {
        var c = context("list");
        new easyLoginFilter(new testAccount()).OnActionExecuting(c);
        var r = Assert.IsType<RedirectResult>(c.Result);
        Assert.Equal("/account/login", r.Url);
        // An ActionResult action gets a permanent redirect to getLoginUrl().
        Assert.True(r.Permanent);
    }

    [Fact]
    public void loginFilterAnswersByReturnType()
    {
        var c = context("data");
        new easyLoginFilter(new testAccount()).OnActionExecuting(c);
        // A JsonResult action gets a JsonResult that allows GET, and a string action gets a
        // NotFoundResult.
        Assert.Equal(JsonRequestBehavior.AllowGet, Assert.IsType<JsonResult>(c.Result).JsonRequestBehavior);

        c = context("text");
        new easyLoginFilter(new testAccount()).OnActionExecuting(c);
        Assert.IsType<NotFoundResult>(c.Result);
    }

    [Fact]
    public void loginFilterLetsBlacklistAndLoggedInThrough()
    {
        var filter = new easyLoginFilter(new testAccount());
        // Controller matching ignores case, so "SHOP" lets controller shop skip the filter.
        filter.blacklist.Add(new routeForFilter("SHOP", "*"));
        var c = context("list");
        filter.OnActionExecuting(c);
        Assert.Null(c.Result);

        c = context("list");
        new easyLoginFilter(new testAccount { login = true }).OnActionExecuting(c);
        Assert.Null(c.Result);
    }

    [Fact]
    public void manageFilterRedirectsWithPath()
    {
        var c = context("list");
        new easyManageFilter(new testAccount()).OnActionExecuting(c);
        // The manage filter's redirect carries the request path, and the filter also sets
        // ViewData["info"].
        Assert.Equal("/account/login?url=/shop/list", Assert.IsType<RedirectResult>(c.Result).Url);
        Assert.Equal("您无管理权限", c.Controller.ViewData["info"]);

        var filter = new easyManageFilter(new testAccount());
        filter.blacklist.Add(new routeForFilter(action: "list"));
        c = context("list");
        filter.OnActionExecuting(c);
        Assert.Null(c.Result);

        c = context("list");
        new easyManageFilter(new testAccount { login = true }).OnActionExecuting(c);
        Assert.Null(c.Result);
    }

    [Fact]
    public void routeMatching()
    {
        var route = new RouteData();
        route.Values["controller"] = "Account";
        route.Values["action"] = "Login";
        // area goes in DataTokens to exercise the constructor's fallback; id is left out, so it
        // becomes null.
        route.DataTokens["area"] = "admin";
        var request = new routeForFilter(route);

        Assert.True(new routeForFilter("account", "login") == request);
        Assert.True(new routeForFilter("*", "*", "ADMIN") == request);
        Assert.True(new routeForFilter() == request);
        Assert.False(new routeForFilter("account", "logout") == request);
        Assert.True(new routeForFilter("account", "logout") != request);
        Assert.False(new routeForFilter("account", "login", "shop") == request);
        // The null id matches "*" but not "5".
        Assert.False(new routeForFilter("account", "login", "*", "5") == request);
    }
}
