/*
 * Wraps one route segment string so routes can be compared with ==, where "*" on either side
 * matches any non-null segment and other values match case-insensitively; implicit conversions let
 * plain strings stand in for a routeItem.
 */
using System;

namespace PELDELIO.WEB.Library.Account
{
    public class routeItem
    {
        private string _value;
        public string value { get { return _value; } set { _value = value; } }
        public routeItem(string value)
        {
            _value = value;
        }
        /// <summary>
        /// Equals and GetHashCode keep reference identity, so the wildcard and case rules apply
        /// only through == and !=.
        /// </summary>
        public override bool Equals(object obj)
        {
            return base.Equals(obj);
        }
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
        public static implicit operator routeItem(string value)
        {
            return new routeItem(value);
        }
        public static implicit operator string(routeItem routeItem)
        {
            return routeItem._value;
        }
        public static bool operator ==(routeItem left, routeItem right)
        {
            // Object.Equals first catches the same instance or two nulls; the null check then
            // guards the value reads, so null == "*" is false while "*" == "Orders" and "Home" ==
            // "home" are true.
            if (Object.Equals(left, right))
                return true;
            else if ((object)left == null || (object)right == null)
                return false;
            else if (left.value == "*")
                return true;
            else if (right.value == "*")
                return true;
            else if (string.Compare(left.value, right.value, true) == 0)
                return true;
            else
                return false;
        }
        /// <summary>
        /// Mirrors == step by step, returning the opposite result in every case.
        /// </summary>
        public static bool operator !=(routeItem left, routeItem right)
        {
            if (Object.Equals(left, right))
                return false;
            else if ((object)left == null || (object)right == null)
                return true;
            else if (left.value == "*")
                return false;
            else if (right.value == "*")
                return false;
            else if (string.Compare(left.value, right.value, true) == 0)
                return false;
            else
                return true;
        }
    }
}
