/*
 * Compares a request's route with filter patterns key by key, each route part wrapped in a
 * routeItem whose own operators decide the match.
 */
using System;
using System.Collections.Generic;
using System.Web.Routing;

namespace PELDELIO.WEB.Library.Account
{
    /// <summary>
    /// 一条路由: controller、action、area、id 各一个 routeItem, 逐项用 routeItem 的 == 比较。
    /// </summary>
    public class routeForFilter
    {
        private Dictionary<routeKeyEnum, routeItem> items = new Dictionary<routeKeyEnum, routeItem>();

        /// <summary>
        /// 当前请求的路由
        /// </summary>
        public routeForFilter(RouteData route)
        {
            // area usually sits in DataTokens rather than Values, hence the fallback; a key found
            // in neither becomes a null item, as id does in filterTests.routeMatching.
            foreach (routeKeyEnum key in Enum.GetValues(typeof(routeKeyEnum)))
            {
                object value;
                if (!route.Values.TryGetValue(key.ToString(), out value))
                    route.DataTokens.TryGetValue(key.ToString(), out value);
                items[key] = new routeItem(value == null ? null : value.ToString());
            }
        }

        /// <summary>
        /// 黑名单路由, 未给出的部分为 "*"
        /// </summary>
        public routeForFilter(string controller = "*", string action = "*", string area = "*", string id = "*")
        {
            // The strings convert implicitly to routeItem.
            items[routeKeyEnum.controller] = controller;
            items[routeKeyEnum.action] = action;
            items[routeKeyEnum.area] = area;
            items[routeKeyEnum.id] = id;
        }

        public static bool operator ==(routeForFilter left, routeForFilter right)
        {
            if (Object.ReferenceEquals(left, right))
                return true;
            // Casting to object keeps this check from calling the operator recursively; two nulls
            // were already caught by ReferenceEquals.
            if ((object)left == null || (object)right == null)
                return false;
            // Keys are taken from left and every one must match; in routeMatching,
            // ("account","login") matches Account/Login with area admin because the unset area and
            // id are "*".
            foreach (var key in left.items.Keys)
            {
                if (left.items[key] != right.items[key]) return false;
            }
            return true;
        }

        public static bool operator !=(routeForFilter left, routeForFilter right)
        {
            return !(left == right);
        }
    }
}
