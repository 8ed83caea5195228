using System;
using System.Collections.Generic;
using System.Linq;

namespace SyneLin.Common
{
    /// <summary>
    /// The kinds of data that a service's data recorder takes: each kind's name (the
    /// <see cref="WsDataRecord.Type"/> of its records) and the type of its values. A service's own
    /// table derives from this class and registers its kinds in its static constructor.
    /// </summary>
    public class WsDataRecorderTypeTable
    {
        private static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();

        /// <summary>Registers the type of the values of the records of kind <paramref name="ident"/>; a later registration replaces it.</summary>
        public static void RegistreType(string ident, Type type)
        {
            lock (types)
            {
                types[ident] = type;
            }
        }

        /// <summary>Registers a kind, as <see cref="RegistreType"/> does; the name that 129's tables use.</summary>
        public static void RegisterType(string ident, Type type)
        {
            RegistreType(ident, type);
        }

        /// <summary>The types registered so far.</summary>
        public static Type[] RegisteredTypes
        {
            get
            {
                lock (types)
                {
                    return types.Values.ToArray();
                }
            }
        }

        /// <summary>The type registered for the kind <paramref name="ident"/>, or null when none is.</summary>
        public static Type GetRegisteredType(string ident)
        {
            if (ident == null)
            {
                return null;
            }
            lock (types)
            {
                types.TryGetValue(ident, out Type type);
                return type;
            }
        }
    }
}
