/*
 * Declares the contract for checking login state and getting a login address.
 */
namespace PELDELIO.WEB.Library
{
    public interface IAccount
    {
        bool isLogin();
        string getLoginUrl();
    }
}
