/*
 * Offers string extension methods that strip or normalize leading and trailing backslashes or
 * forward slashes on path-like text. Each method returns null unchanged and otherwise returns a
 * new trimmed string, so callers must use the return value.
 */
using System;
using System.Linq.Expressions;
using System.Security.Authentication.ExtendedProtection;
using System.Security.Principal;

namespace Extensions
{
    public static class StringExtensions
    {
        /// <summary>
        /// Remove leading backslashes if any.
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static string RemoveTrailingBSlash(this string str)
        {

            if (str != null)
            {
                str = str.TrimStart(new char[] { '\\' });
            }

            return str;
        }
        /// <summary>
        /// TrimEnd removes all trailing backslashes in one pass, so the loop body runs at most
        /// once: "C:\dir\\" becomes "C:\dir".
        /// </summary>
        public static string RemoveEndBSlash(this string str)
        {

            if (str != null)
            {
                while (str.Length > 0 && str.Substring(str.Length - 1) == "\\")
                {
                    str = str.TrimEnd(new char[] { '\\' });
                }
            }

            return str;
        }
        /// <summary>
        /// Collapses any run of trailing backslashes to exactly one: "a\\\" becomes "a\", "a"
        /// becomes "a\", and an empty string becomes "\".
        /// </summary>
        public static string AddEndBSlash(this string str)
        {
            if (str != null)
            {
                str = str.TrimEnd(new char[] { '\\' });
                str += "\\";
            }
            return str;
        }

        /// <summary>
        /// Remove leading slashes if any.
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static string RemoveTrailingSlash(this string str)
        {
            if (str != null)
            {
                str = str.TrimStart(new char[] { '/' });
            }

            return str;
        }
        /// <summary>
        /// Removes every trailing '/', so "x//" becomes "x".
        /// </summary>
        public static string RemoveEndSlash(this string str)
        {
            if (str != null)
            {
                str = str.TrimEnd(new char[] { '/' });
            }
            return str;
        }
        /// <summary>
        /// Normalizes to a single trailing '/': "x//" and "x" both become "x/".
        /// </summary>
        public static string AddEndSlash(this string str)
        {
            if (str != null)
            {
                str = str.TrimEnd(new char[] { '/' });
                str += "/";
            }
            return str;
        }

    }
}
