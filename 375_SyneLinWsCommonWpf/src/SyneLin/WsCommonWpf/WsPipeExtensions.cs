using System;
using SyneLin.Common;

namespace SyneLin.WsCommonWpf
{
    /// <summary>
    /// The older, direct way of reaching a service interface through the pipe: the instance the
    /// service has registered for the interface is handed back at once (compatibility mode) or to
    /// an action, instead of calling its methods by name.
    /// </summary>
    public static class WsPipeExtensions
    {
        /// <summary>The service's instance for the interface (null when the service has none).</summary>
        public static I ResolveInterface_CompatibilityMode<I>(this IWsPipe pipe, string name = null) where I : class
        {
            I result = null;
            pipe.ResolveInterface<I>(i => result = i, name);
            return result;
        }

        /// <summary>Runs the action on the service's instance for the interface, when there is one.</summary>
        public static void DoWithResolvedInterface<I>(this IWsPipe pipe, Action<I> action, string name = null) where I : class
        {
            pipe.ResolveInterface<I>(i =>
            {
                if (i != null)
                    action(i);
            }, name);
        }
    }
}
