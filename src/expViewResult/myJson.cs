/*
 * Builds JSON responses as a dictionary with result, content and action entries; success and error
 * differ only in the result value and the default content.
 */
using System.Collections.Generic;
using System.Web;
using System.Web.Mvc;

namespace PELDELIO.WEB.Library.expViewResult
{
    public class myJson
    {
        public static JsonResult success(
            object content = null,
            resultActionEnum action = resultActionEnum.none,
            string jsonType = "application/json"
        )
        {
            // AllowGet lets the result be sent for GET requests, which MVC otherwise refuses for a
            // JsonResult.
            var result = new JsonResult { JsonRequestBehavior = JsonRequestBehavior.AllowGet };
            var data = new Dictionary<string, object>();
            // A null content becomes the default success message instead of a null entry.
            if (content == null) content = "成功";
            data["result"] = resultTypeEnum.SUCCESS.ToString();
            data["content"] = content;
            // Both enums are written by name, not number.
            data["action"] = action.ToString();
            result.Data = data;
            // Passing null for jsonType keeps JsonResult's default content type.
            if (jsonType != null)
            {
                result.ContentType = jsonType;
            }

            return result;
        }

        public static JsonResult error(
            object content = null,
            resultActionEnum action = resultActionEnum.none,
            string jsonType = "application/json"
        )
        {
            var result = new JsonResult { JsonRequestBehavior = JsonRequestBehavior.AllowGet };
            var data = new Dictionary<string, object>();
            if (content == null) content = "失败";
            data["result"] = resultTypeEnum.ERROR.ToString();
            data["content"] = content;
            data["action"] = action.ToString();
            result.Data = data;
            if (jsonType != null)
            {
                result.ContentType = jsonType;
            }
            return result;
        }
    }
}
