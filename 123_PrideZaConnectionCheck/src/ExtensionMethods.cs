/*
 * Small helpers: a tolerance comparison and squaring for doubles, and reflection-based copying of
 * property values between objects. CopyAllCommonPropertiesTo finds the interfaces that both
 * objects implement and calls CopyPropertiesTo once per interface through a constructed generic
 * method, so only properties declared on those shared interfaces are copied.
 */
namespace PrideZa.ConnectionCheck
    {
    using System;
    using System.Linq;
    using System.Reflection;
    using System.Reflection.Emit;
    using System.Linq.Expressions;

    public static class ExtensionMethods
        {
        public static bool EqualsWithTolerance(this double baseValue, double otherValue, double tolerance)
            {
            // The bound is inclusive, e.g. 1.0 and 1.5 with tolerance 0.5 count as equal.
            if (Math.Abs(baseValue - otherValue) <= tolerance)
                {
                return true;
                }

            return false;
            }

        public static void CopyPropertiesTo<T>(this T source, T dest)
            {
            // Reads properties of the static type T, not the runtime type, and copies values by
            // assignment, so reference-type values end up shared.
            var plist = from prop in typeof(T).GetProperties() where prop.CanRead && prop.CanWrite select prop;

            foreach (PropertyInfo prop in plist)
                {
                prop.SetValue(dest, prop.GetValue(source, null), null);
                }
            }

        public static void CopyAllCommonPropertiesTo(this object source, object dest)
            {
            var interfacesSource = source.GetType().GetInterfaces();
            // When dest is null, the source's own interfaces are used, so every source interface
            // counts as common.
            var interfacesDest = (dest ?? source).GetType().GetInterfaces();

            var interfacesCommon = interfacesSource.Intersect(interfacesDest);
            var methodInfo = (typeof(ExtensionMethods)).GetMethod("CopyPropertiesTo", BindingFlags.Static | BindingFlags.Public);
            foreach (var interfaceCommon in interfacesCommon)
                {
                var constructed = methodInfo.MakeGenericMethod(interfaceCommon);
                constructed.Invoke(null, new object[] { source, dest });
                }
            }

        public static double Squared(this double value)
            {
            return value * value;
            }
        }
    }
