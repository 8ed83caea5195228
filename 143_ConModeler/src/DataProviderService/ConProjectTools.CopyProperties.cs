using System.Linq;
using System.Reflection;

namespace ConModeler.DataProviderService
{
    public static partial class ConProjectTools
    {
        /// <summary>
        /// Copies every readable and writable public property of T, using the static type T rather
        /// than the runtime type. Values are assigned as-is, so reference-type properties end up
        /// shared between both objects.
        /// </summary>
        public static void CopyPropertiesFrom<T>(this T to, T from)
        {
            foreach (PropertyInfo info in typeof(T).GetProperties().Where(p => p.CanRead && p.CanWrite))
            {
                var fromval = info.GetValue(from, null);
                info.SetValue(to, info.GetValue(from, null), null);
            }
        }

        /// <summary>
        /// Same as above, except that properties listed in props are left unchanged on the target.
        /// </summary>
        public static void CopyPropertiesFrom<T>(this T to, T from, params PropertyInfo[] props)
        {
            foreach (PropertyInfo info in typeof(T).GetProperties().Where(p => p.CanRead && p.CanWrite))
            {
                if (!props.Contains(info))
                {
                    var fromval = info.GetValue(from, null);
                    info.SetValue(to, info.GetValue(from, null), null);
                }
            }
        }
    }
}
