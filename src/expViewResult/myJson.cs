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
            var JsonResult = new JsonResult { JsonRequestBehavior = JsonRequestBehavior.AllowGet };
            var data = new Dictionary<string, object>();
            if (content == null) content = "成功";
            data["result"] = resultTypeEnum.SUCCESS.ToString();
            data["content"] = content;
            data["action"] = action.ToString();
            JsonResult.Data = data;
            if (jsonType != null)
            {
                JsonResult.ContentType = jsonType;
            }

            return JsonResult;
        }

        public static JsonResult error(
            object content = null,
            resultActionEnum action = resultActionEnum.none,
            string jsonType = "application/json"
        )
        {
            var JsonResult = new JsonResult { JsonRequestBehavior = JsonRequestBehavior.AllowGet };
            var data = new Dictionary<string, object>();
            if (content == null) content = "失败";
            data["result"] = resultTypeEnum.ERROR.ToString();
            data["content"] = content;
            data["action"] = action.ToString();
            JsonResult.Data = data;
            if (jsonType != null)
            {
                JsonResult.ContentType = jsonType;
            }
            return JsonResult;
        }
    }
}
