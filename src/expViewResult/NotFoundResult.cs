/*
 * Renders the view named NotFound with a 404 status, reusing the current controller's ViewData and
 * TempData so the view sees what the action set.
 */
using System.Web.Mvc;

namespace PELDELIO.WEB.Library.expViewResult
{
    public class NotFoundResult : ViewResult
    {
        public override void ExecuteResult(ControllerContext context)
        {
            ViewData = context.Controller.ViewData;
            TempData = context.Controller.TempData;
            ViewName = "NotFound";

            context.HttpContext.Response.StatusDescription = "File Not Found";
            context.HttpContext.Response.StatusCode = 404;
            base.ExecuteResult(context);
        }
    }
}
