/*
 * Checks the myViewResult and myJson results: a not-found view rendered through a fake engine, and
 * JSON envelopes with result, content and action keys.
 */
using System.Collections.Generic;
using System.IO;
using System.Web.Mvc;
using PELDELIO.WEB.Library;
using PELDELIO.WEB.Library.expViewResult;
using Xunit;

/// <summary>
/// Serves as both engine and view: it remembers the requested view name and renders "view
/// &lt;name&gt;", so the output shows which view was asked for.
/// </summary>
public class testView : IView, IViewEngine
{
    public string name;
    public void Render(ViewContext viewContext, TextWriter writer) { writer.Write("view " + name); }
    public ViewEngineResult FindView(ControllerContext c, string viewName, string masterName, bool useCache)
    {
        name = viewName;
        return new ViewEngineResult(this, this);
    }
    public ViewEngineResult FindPartialView(ControllerContext c, string viewName, bool useCache) { return null; }
    public void ReleaseView(ControllerContext c, IView view) { }
}

public class resultTests
{
    [Fact]
    public void notFoundRendersItsViewWith404()
    {
        // Reuses the context from filterTests, whose testResponse records the status and output.
        var c = filterTests.context("list");
        var result = myViewResult.notFound();
        result.ViewEngineCollection = new ViewEngineCollection { new testView() };
        result.ExecuteResult(c);
        var response = (testResponse)c.HttpContext.Response;
        Assert.Equal(404, response.StatusCode);
        Assert.Equal("view NotFound", response.output.ToString());
    }

    static IDictionary<string, object> envelope(JsonResult r)
    {
        Assert.Equal(JsonRequestBehavior.AllowGet, r.JsonRequestBehavior);
        // Every envelope allows GET and carries a dictionary as its Data.
        return (IDictionary<string, object>)r.Data;
    }

    [Fact]
    public void jsonEnvelope()
    {
        var first = myViewResult.json(true, new[] { 1, 2 }, resultActionEnum.reload);
        Assert.Equal("application/json", first.ContentType);
        var d = envelope(first);
        Assert.Equal("SUCCESS", d["result"]);
        Assert.Equal(new[] { 1, 2 }, d["content"]);
        // A resultActionEnum value appears as its member name.
        Assert.Equal("reload", d["action"]);

        d = envelope(myViewResult.json(false));
        Assert.Equal("ERROR", d["result"]);
        // Omitted content and action default to a failure message and "none".
        Assert.Equal("失败", d["content"]);
        Assert.Equal("none", d["action"]);

        d = envelope(myJson.success());
        Assert.Equal("成功", d["content"]);
        // This is checked again after the other results were built, so later calls do not change
        // an earlier envelope's data.
        Assert.Equal(new[] { 1, 2 }, envelope(first)["content"]);
    }
}
