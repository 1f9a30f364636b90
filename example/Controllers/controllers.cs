/*
 * Example MVC controllers that use the library helpers: a login that sets a cookie, a plain manage
 * page, and home actions for paging, a JSON envelope, a GIF code image, a guarded upload and a
 * not-found view.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Mvc;
using PELDELIO.WEB.Library;

namespace example
{
    public class accountController : Controller
    {
        public ActionResult login()
        {
            // Only the presence of this cookie is checked by account.isLogin in site.cs, so the
            // value "1" itself is never read.
            Response.Cookies.Add(new HttpCookie("login", "1"));
            return Content("已登录");
        }
    }

    public class manageController : Controller
    {
        public ActionResult index() { return Content("管理"); }
    }

    public class homeController : Controller
    {
        /// <summary>
        /// With 45 items and the 20-per-page default seen in helperTests, there are three pages,
        /// and page=1 yields items 1 to 20.
        /// </summary>
        public ActionResult list(int page = 1)
        {
            object pageInfo;
            var items = Enumerable.Range(1, 45).Select(i => "item " + i);
            var text = new StringBuilder();
            foreach (var item in new paging().content(items, out pageInfo, page))
                text.AppendLine(item);
            // pageInfo comes back as object and must be cast to List<paging.pageNumStyle>; link
            // entries print as [text](?page=n) and the others as bare text.
            foreach (var p in (List<paging.pageNumStyle>)pageInfo)
                text.Append(p.isLink ? "[" + p.linkText + "](?page=" + p.pageNum + ") " : p.linkText + " ");
            return Content(text.ToString());
        }

        public JsonResult data()
        {
            return myViewResult.json(true, new { time = DateTime.Now.ToString("s") });
        }

        public ActionResult code()
        {
            string code;
            var stream = new pictureCode().get(out code);
            Session["code"] = code;
            return File(stream, "image/gif");
        }

        public JsonResult upload(HttpPostedFileBase file)
        {
            try
            {
                // Upload.save throws an Exception with a readable message when it refuses a file,
                // and the catch turns that message into an ERROR envelope.
                return myViewResult.json(true, new Upload().save(file));
            }
            catch (Exception e)
            {
                return myViewResult.json(false, e.Message);
            }
        }

        public ActionResult missing()
        {
            return myViewResult.notFound();
        }
    }
}
