/*
 * Enumerates four route value keys: controller, action, area and id.
 */
namespace PELDELIO.WEB.Library
{
    public enum routeKeyEnum { controller, action, area, id }
}
