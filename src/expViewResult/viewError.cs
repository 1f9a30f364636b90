/*
 * An internal class with no members, internal because no access modifier is given.
 */
namespace PELDELIO.WEB.Library.expViewResult
{
    class viewError
    {
    }
}
