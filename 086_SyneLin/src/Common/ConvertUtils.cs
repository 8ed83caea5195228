using System;

namespace SyneLin.Common
{
    /// <summary>
    /// Conversions of the values the services hand around as text.
    /// </summary>
    public static class ConvertUtils
    {
        /// <summary>The member of the enum type named by the text (its name or number).</summary>
        public static object toEnum(Type enumType, string value, bool ignoreCase)
        {
            return Enum.Parse(enumType, value, ignoreCase);
        }
    }
}
