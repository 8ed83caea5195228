using System.Reflection;

namespace SyneLin.Common
{
    /// <summary>
    /// Copies a data object's values into another of its type, the way the wrappers' Copy does:
    /// every public instance property that can be read and written is carried over, so a property
    /// added to the data class is copied with no change in the wrapper.
    /// </summary>
    public static class MyUnitConvertUtil
    {
        /// <summary>Sets each public read-write property of <paramref name="to"/> to the value it has in <paramref name="from"/>.</summary>
        public static void CopyFromTo<T>(T from, T to) where T : class
        {
            foreach (PropertyInfo property in from.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (property.CanRead && property.CanWrite && property.GetIndexParameters().Length == 0
                    && property.GetGetMethod() != null && property.GetSetMethod() != null)
                {
                    property.SetValue(to, property.GetValue(from, null), null);
                }
            }
        }
    }
}
