/*
 * Static shortcuts for the 404 view result and for the JSON envelope.
 */
using System.Web.Mvc;
using PELDELIO.WEB.Library.expViewResult;

namespace PELDELIO.WEB.Library
{
    public class myViewResult
    {
        public static ViewResult notFound()
        {
            return new NotFoundResult();
        }

        public static JsonResult json(
            bool status= true,
            object content= null, 
            resultActionEnum action = resultActionEnum.none
        )
        {
            // status picks myJson.success or myJson.error, with the default application/json
            // content type.
            if (status) {
                return myJson.success(content, action);
            } else return myJson.error(content, action);
        }
    }
}
