/*
 * Each class wraps exactly one framework call in a static TestPlugin method and declares a static
 * readonly field of its own type. BitmapInvoker sends its string joining, path handling, locking,
 * assembly loading and reflection calls through these wrappers. Each wrapper therefore behaves
 * like the call it forwards to, including its exceptions and null results. No class keeps any
 * state besides that one field.
 */
namespace CssModeler
{
  internal sealed class ActionTable
  {
    /// <summary>
    /// This field is static readonly and has no initializer or static constructor, so it stays
    /// null; the same holds for the parentCaption field of every class below.
    /// </summary>
    internal static readonly ActionTable parentCaption;
    /// <summary>
    /// BitmapInvoker builds the assembly path with this, joining folder, name token, shared name
    /// and folder token in that order; string.Concat treats a null part as empty, so a null part
    /// shortens the path instead of throwing.
    /// </summary>
    internal static string TestPlugin(string a, string b, string c, string d) => string.Concat(a, b, c, d);
  }
  internal sealed class ActivityHelper
  {
    protected internal static readonly ActivityHelper parentCaption;
    internal static string TestPlugin(System.Text.StringBuilder builder) => builder.ToString();
  }
  internal sealed class Aspect
  {
    protected internal static readonly Aspect parentCaption;
    /// <summary>
    /// Returns null when no property matches name under flags, and throws AmbiguousMatchException
    /// when more than one does.
    /// </summary>
    internal static System.Reflection.PropertyInfo TestPlugin(System.Type type, string name, System.Reflection.BindingFlags flags) => type.GetProperty(name, flags);
  }
  internal sealed class AspectEventArgs
  {
    protected internal static readonly AspectEventArgs parentCaption;
    /// <summary>
    /// Throws NullReferenceException on a null instance; BitmapInvoker uses it to get the runtime
    /// type of the created object so it can look up that type's static methods.
    /// </summary>
    internal static System.Type TestPlugin(object instance) => instance.GetType();
  }
  internal sealed class AssemblyInfo
  {
    protected internal static readonly AssemblyInfo parentCaption;
    internal static System.Collections.Generic.IEnumerator<System.Collections.Generic.KeyValuePair<int, object>> TestPlugin(System.Collections.Generic.ICollection<System.Collections.Generic.KeyValuePair<int, object>> items) => items.GetEnumerator();
  }
  internal sealed class BookmarkSerializer
  {
    internal static readonly BookmarkSerializer parentCaption;
    /// <summary>
    /// Turns percent escapes such as %20 back into characters, which the codeBase URI contains for
    /// spaces; throws ArgumentNullException on null.
    /// </summary>
    internal static string TestPlugin(string text) => System.Uri.UnescapeDataString(text);
  }
  internal sealed class BuilderDictionary
  {
    internal static readonly BuilderDictionary parentCaption;
    internal static System.Text.StringBuilder TestPlugin() => new System.Text.StringBuilder();
  }
  internal sealed class CommandDictionary
  {
    internal static readonly CommandDictionary parentCaption;
    /// <summary>
    /// BitmapInvoker rejoins UriBuilder.Path with UriBuilder.Fragment here: a '#' in a folder name
    /// makes the URI parser split the path at that point, and Fragment keeps the leading '#', so
    /// the join restores the full path.
    /// </summary>
    internal static string TestPlugin(string first, string second) => string.Concat(first, second);
  }
  internal sealed class CommandSet
  {
    internal static readonly CommandSet parentCaption;
  }
  internal sealed class CommandType
  {
    internal static readonly CommandType parentCaption;
    /// <summary>
    /// Returns the folder part of the path, or null when the path is a root such as C:\.
    /// </summary>
    internal static string TestPlugin(string path) => System.IO.Path.GetDirectoryName(path);
  }
  internal sealed class ComponentSettings
  {
    internal static readonly ComponentSettings parentCaption;
    internal static object TestPlugin(ref System.Collections.Generic.KeyValuePair<int, object> entry) => entry.Value;
  }
  internal sealed class ConditionInfo
  {
    internal static readonly ConditionInfo parentCaption;
    /// <summary>
    /// Each call yields a new, distinct object; BitmapInvoker keeps one as the lock for its
    /// one-time load.
    /// </summary>
    internal static object TestPlugin() => new object();
  }
  internal sealed class ConditionList
  {
    internal static readonly ConditionList parentCaption;
    internal static int TestPlugin(ref System.Collections.Generic.KeyValuePair<int, object> entry) => entry.Key;
  }
  internal sealed class ConnectionAttribute
  {
    internal static readonly ConnectionAttribute parentCaption;
    /// <summary>
    /// True in a 64-bit process; BitmapInvoker then picks the primary name and folder tokens, and
    /// the fallback tokens otherwise.
    /// </summary>
    internal static bool TestPlugin() => System.Environment.Is64BitProcess;
  }
  internal sealed class ContextConverter
  {
    protected internal static readonly ContextConverter parentCaption;
    /// <summary>
    /// An enumerator starts before the first entry, so Current has meaning only after MoveNext has
    /// returned true.
    /// </summary>
    internal static System.Collections.Generic.KeyValuePair<int, object> TestPlugin(System.Collections.Generic.IEnumerator<System.Collections.Generic.KeyValuePair<int, object>> enumerator) => enumerator.Current;
  }
  internal sealed class ControlSettings
  {
    protected internal static readonly ControlSettings parentCaption;
    /// <summary>
    /// Passes null as the index array, so only non-indexed properties can be read this way.
    /// </summary>
    internal static object TestPlugin(System.Reflection.PropertyInfo property, object target) => property.GetValue(target, null);
  }
  internal sealed class DatabaseTree
  {
    protected internal static readonly DatabaseTree parentCaption;
    /// <summary>
    /// Fragment includes its leading '#', or is empty when the URI has none.
    /// </summary>
    internal static string TestPlugin(System.UriBuilder builder) => builder.Fragment;
  }
  internal sealed class DirectoryInfo
  {
    internal static readonly DirectoryInfo parentCaption;
    /// <summary>
    /// Loads the assembly file at the given path; throws when the file is missing or is not a
    /// loadable assembly.
    /// </summary>
    internal static System.Reflection.Assembly TestPlugin(string path) => System.Reflection.Assembly.LoadFrom(path);
  }
  internal sealed class DirectoryInvoker
  {
    protected internal static readonly DirectoryInvoker parentCaption;
    /// <summary>
    /// Throws ArgumentOutOfRangeException when start plus length runs past the end of text.
    /// </summary>
    internal static string TestPlugin(string text, int start, int length) => text.Substring(start, length);
  }
  internal sealed class DockingPaneLoader
  {
    protected internal static readonly DockingPaneLoader parentCaption;
    /// <summary>
    /// Returns null when no method matches; with the Static and Public flags BitmapInvoker passes,
    /// only public static methods are found.
    /// </summary>
    internal static System.Reflection.MethodInfo TestPlugin(System.Type type, string name, System.Reflection.BindingFlags flags) => type.GetMethod(name, flags);
  }
  internal sealed class DriveStack
  {
    internal static readonly DriveStack parentCaption;
  }
  internal sealed class EditorEventArgs
  {
    protected internal static readonly EditorEventArgs parentCaption;
    /// <summary>
    /// Runs the delegate and returns its string; BitmapInvoker reads every name from the
    /// StringSource delegates this way.
    /// </summary>
    internal static string TestPlugin(System.Func<string> value) => value();
  }
  internal sealed class FormTable
  {
    internal static readonly FormTable parentCaption;
    /// <summary>
    /// Throws SynchronizationLockException unless the calling thread holds the lock, which is why
    /// BitmapInvoker calls it only when lockTaken is true.
    /// </summary>
    internal static void TestPlugin(object syncRoot) => System.Threading.Monitor.Exit(syncRoot);
  }

  internal sealed class FunctionEventArgs
  {
    protected internal static readonly FunctionEventArgs parentCaption;
    internal static void TestPlugin(System.IDisposable item) => item.Dispose();
  }
  internal sealed class GroupDictionary
  {
    protected internal static readonly GroupDictionary parentCaption;
    /// <summary>
    /// CodeBase is a file URI, not a plain path, so BitmapInvoker parses and unescapes it before
    /// taking its folder.
    /// </summary>
    internal static string TestPlugin(System.Reflection.Assembly assembly) => assembly.CodeBase;
  }
  internal sealed class LineManager
  {
    protected internal static readonly LineManager parentCaption;
    /// <summary>
    /// Creates the type named by its full name through a public parameterless constructor; returns
    /// null when the assembly has no such type.
    /// </summary>
    internal static object TestPlugin(System.Reflection.Assembly assembly, string typeName) => assembly.CreateInstance(typeName);
  }
  internal sealed class PackageLayout
  {
    protected internal static readonly PackageLayout parentCaption;
    /// <summary>
    /// The target is ignored for a static method. A null method throws NullReferenceException, and
    /// exceptions thrown by the invoked method arrive wrapped in TargetInvocationException.
    /// </summary>
    internal static object TestPlugin(System.Reflection.MethodInfo method, object target, object[] args) => method.Invoke(target, args);
  }
  internal sealed class PageCollection
  {
    protected internal static readonly PageCollection parentCaption;
    internal static System.Text.StringBuilder TestPlugin(System.Text.StringBuilder builder, string text) => builder.Append(text);
  }
  internal sealed class PageInvoker
  {
    internal static readonly PageInvoker parentCaption;
    /// <summary>
    /// Throws UriFormatException on a string it cannot parse as a URI.
    /// </summary>
    internal static System.UriBuilder TestPlugin(string uri) => new System.UriBuilder(uri);
  }
  internal sealed class PartitionSerializer
  {
    internal static readonly PartitionSerializer parentCaption;
    /// <summary>
    /// key fills the {0} placeholder and value fills {1}.
    /// </summary>
    internal static string TestPlugin(string format, object key, object value) => string.Format(format, key, value);
  }
  internal sealed class PartitionSettings
  {
    internal static readonly PartitionSettings parentCaption;
    /// <summary>
    /// Returns the assembly holding this code; its CodeBase locates the folder that the other
    /// assembly is loaded from.
    /// </summary>
    internal static System.Reflection.Assembly TestPlugin() => System.Reflection.Assembly.GetExecutingAssembly();
  }
  internal sealed class PathProvider
  {
    internal static readonly PathProvider parentCaption;
    internal static string TestPlugin(string[] parts) => string.Concat(parts);
  }
  internal sealed class ProcessSet
  {
    protected internal static readonly ProcessSet parentCaption;
    internal static bool TestPlugin(System.Collections.IEnumerator enumerator) => enumerator.MoveNext();
  }
  internal sealed class ProjectContext
  {
    internal static readonly ProjectContext parentCaption;
    // What this stands for is in no file: the licence library's stop call takes nothing and its result is dropped.
    internal static int TestPlugin() => 0;
  }
  internal sealed class QueueConverter
  {
    internal static readonly QueueConverter parentCaption;
    /// <summary>
    /// lockTaken becomes true only once the lock is actually acquired, so a finally block can tell
    /// whether to release it even if Enter throws.
    /// </summary>
    internal static void TestPlugin(object syncRoot, ref bool lockTaken) => System.Threading.Monitor.Enter(syncRoot, ref lockTaken);
  }
  internal sealed class ResourceConverter
  {
    internal static readonly ResourceConverter parentCaption;
    /// <summary>
    /// Returns null rather than throwing when the type is not found, since no throwOnError flag is
    /// passed.
    /// </summary>
    internal static System.Type TestPlugin(string typeName) => System.Type.GetType(typeName);
  }
  internal sealed class StoreStream
  {
    internal static readonly StoreStream parentCaption;
    /// <summary>
    /// Builds the single StringSource kept in StringSource.Instance.
    /// </summary>
    internal static BitmapInvoker.StringSource TestPlugin() => new BitmapInvoker.StringSource();
  }
  internal sealed class ToolbarSerializer
  {
    internal static readonly ToolbarSerializer parentCaption;
    /// <summary>
    /// Joins namespace token, shared name and type token into the full name of the type that is
    /// created.
    /// </summary>
    internal static string TestPlugin(string a, string b, string c) => string.Concat(a, b, c);
  }
  internal sealed class VectorInvoker
  {
    protected internal static readonly VectorInvoker parentCaption;
    /// <summary>
    /// On a missing key, value is set to null and false is returned.
    /// </summary>
    internal static bool TestPlugin(System.Collections.Generic.IDictionary<int, object> values, int key, ref object value) => values.TryGetValue(key, out value);
  }
  internal sealed class VectorScope
  {
    protected internal static readonly VectorScope parentCaption;
    internal static int TestPlugin(System.Func<int> value) => value();
  }
  internal sealed class XmlFile
  {
    protected internal static readonly XmlFile parentCaption;
    /// <summary>
    /// Path is still escaped, for example %20 for a space, and stops before any '#'.
    /// </summary>
    internal static string TestPlugin(System.UriBuilder builder) => builder.Path;
  }
}
