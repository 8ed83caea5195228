/*
 * Small sealed classes, each with a static SelectDisk member that forwards one framework call:
 * type lookup, monitor enter and exit, string concatenation, reflection reads and invokes,
 * assembly loading and substring. Each class also declares a static readonly lineSet field of its
 * own type with no initializer, so it starts as null. The lock pair must be used together:
 * ImageDictionary.SelectDisk enters the monitor and ViewSite.SelectDisk exits it on the same
 * object.
 */
namespace FrameModeler
{
    internal sealed class Icon
    {
        internal static readonly Icon lineSet;
        /// <summary>
        /// Type.GetType(string) returns null when the name cannot be resolved.
        /// </summary>
        internal static System.Type SelectDisk(string typeName) => System.Type.GetType(typeName);
    }

    internal sealed class ImageDictionary
    {
        internal static readonly ImageDictionary lineSet;
        /// <summary>
        /// lockTaken must be false on entry and becomes true once the lock is held. Release with
        /// ViewSite.SelectDisk only when it is true.
        /// </summary>
        internal static void SelectDisk(object syncRoot, ref bool lockTaken) => System.Threading.Monitor.Enter(syncRoot, ref lockTaken);
    }

    internal sealed class MenuManager
    {
        internal static readonly MenuManager lineSet;
        /// <summary>
        /// string.Concat treats null as empty, so ("a", "b", null, "d") gives "abd".
        /// </summary>
        internal static string SelectDisk(string a, string b, string c, string d) => string.Concat(a, b, c, d);
    }

    internal sealed class NetworkInfo
    {
        internal static readonly NetworkInfo lineSet;
        internal static string SelectDisk(string a, string b, string c) => string.Concat(a, b, c);
    }

    internal sealed class OptionsScope
    {
        protected internal static readonly OptionsScope lineSet;
        /// <summary>
        /// The null index argument means the property must be non-indexed.
        /// </summary>
        internal static object SelectDisk(System.Reflection.PropertyInfo property, object target) => property.GetValue(target, null);
    }

    internal sealed class OutlineList
    {
        protected internal static readonly OutlineList lineSet;
        /// <summary>
        /// On a miss, TryGetValue writes null into value, overwriting what the caller passed in.
        /// </summary>
        internal static bool SelectDisk(System.Collections.Generic.IDictionary<int, object> values, int key, ref object value) => values.TryGetValue(key, out value);
    }

    internal sealed class PageFactory
    {
        protected internal static readonly PageFactory lineSet;
        /// <summary>
        /// Returns false once the enumerator has moved past the last element.
        /// </summary>
        internal static bool SelectDisk(System.Collections.IEnumerator enumerator) => enumerator.MoveNext();
    }

    internal sealed class PluginList
    {
        protected internal static readonly PluginList lineSet;
        /// <summary>
        /// GetProperty returns null when nothing matches the name and flags. It throws
        /// AmbiguousMatchException when more than one property matches.
        /// </summary>
        internal static System.Reflection.PropertyInfo SelectDisk(System.Type type, string name, System.Reflection.BindingFlags flags) => type.GetProperty(name, flags);
    }

    internal sealed class PluginSite
    {
        protected internal static readonly PluginSite lineSet;
        /// <summary>
        /// A null instance throws NullReferenceException, because GetType is called on it.
        /// </summary>
        internal static System.Type SelectDisk(object instance) => instance.GetType();
    }

    internal sealed class ReferenceEventArgs
    {
        protected internal static readonly ReferenceEventArgs lineSet;
        /// <summary>
        /// Runs the delegate and passes its value straight back.
        /// </summary>
        internal static int SelectDisk(System.Func<int> value) => value();
    }

    internal sealed class ResourceFactory
    {
        protected internal static readonly ResourceFactory lineSet;
        internal static string SelectDisk(System.UriBuilder builder) => builder.Path;
    }

    internal sealed class Store
    {
        internal static readonly Store lineSet;
    }

    internal sealed class StreamList
    {
        protected internal static readonly StreamList lineSet;
        /// <summary>
        /// An exception thrown inside the invoked method surfaces wrapped in
        /// TargetInvocationException.
        /// </summary>
        internal static object SelectDisk(System.Reflection.MethodInfo method, object target, object[] args) => method.Invoke(target, args);
    }

    internal sealed class SymbolInfo
    {
        protected internal static readonly SymbolInfo lineSet;
        internal static string SelectDisk(System.Text.StringBuilder builder) => builder.ToString();
    }

    internal sealed class SymbolTree
    {
        internal static readonly SymbolTree lineSet;
        /// <summary>
        /// The path is resolved by Assembly.LoadFrom, which loads from that file location.
        /// </summary>
        internal static System.Reflection.Assembly SelectDisk(string path) => System.Reflection.Assembly.LoadFrom(path);
    }

    internal sealed class TextFileSerializer
    {
        protected internal static readonly TextFileSerializer lineSet;
        /// <summary>
        /// Throws ArgumentOutOfRangeException if start + length passes the end; ("abcdef", 2, 3)
        /// gives "cde".
        /// </summary>
        internal static string SelectDisk(string text, int start, int length) => text.Substring(start, length);
    }

    internal sealed class ToolboxTree
    {
        protected internal static readonly ToolboxTree lineSet;
        internal static System.Collections.Generic.IEnumerator<System.Collections.Generic.KeyValuePair<int, object>> SelectDisk(System.Collections.Generic.ICollection<System.Collections.Generic.KeyValuePair<int, object>> items) => items.GetEnumerator();
    }

    internal sealed class VectorTree
    {
        internal static readonly VectorTree lineSet;
        // What this stands for is in no file: the licence library's stop call takes nothing and its result is dropped.
        internal static int SelectDisk() => 0;
    }

    internal sealed class ViewSite
    {
        internal static readonly ViewSite lineSet;
        /// <summary>
        /// Throws SynchronizationLockException if the calling thread does not hold the lock on
        /// syncRoot.
        /// </summary>
        internal static void SelectDisk(object syncRoot) => System.Threading.Monitor.Exit(syncRoot);
    }

    internal sealed class ViewToken
    {
        protected internal static readonly ViewToken lineSet;
        /// <summary>
        /// CodeBase yields a URI-form string, not a plain file path.
        /// </summary>
        internal static string SelectDisk(System.Reflection.Assembly assembly) => assembly.CodeBase;
    }
}
