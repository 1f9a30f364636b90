/*
 * Two enumerations: result outcome kinds and result action kinds, each starting at zero.
 */
namespace PELDELIO.WEB.Library.expViewResult
{
    public enum resultTypeEnum { SUCCESS, ERROR }
    public enum resultActionEnum { none, reload, updata, relogin }
}
