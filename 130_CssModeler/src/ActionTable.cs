namespace CssModeler
{
  /// <summary>
  /// Each class below declares a single static readonly field that is never assigned in these
  /// files, so within them it always holds null.
  /// </summary>
  internal sealed class ActionTable
  {
    /// <summary>
    /// Readonly and never assigned here, so anything that reads this field sees null.
    /// </summary>
    internal static readonly ActionTable parentCaption;
    /// <summary>A holder of the licence component (DomainQueue, BitmapInvoker): the call it stands for.</summary>
    internal static string TestPlugin(string directory, string folder, string module, string name) { return System.IO.Path.Combine(directory, folder, module, name); }
  }
  /// <summary>
  /// Same pattern as ActionTable: only a static readonly self-typed field with no initializer.
  /// </summary>
  internal sealed class ActivityHelper
  {
    protected internal static readonly ActivityHelper parentCaption;
    /// <summary>A holder of the licence component (DomainQueue, BitmapInvoker): the call it stands for.</summary>
    internal static string TestPlugin(System.Text.StringBuilder builder) { return builder.ToString(); }
  }
  internal sealed class Aspect
  {
    protected internal static readonly Aspect parentCaption;
    /// <summary>A holder of the licence component (DomainQueue, BitmapInvoker): the call it stands for.</summary>
    internal static System.Reflection.PropertyInfo TestPlugin(System.Type type, string name, System.Reflection.BindingFlags flags) { return type.GetProperty(name, flags); }
  }
  internal sealed class AspectEventArgs
  {
    protected internal static readonly AspectEventArgs parentCaption;
    /// <summary>A holder of the licence component (DomainQueue, BitmapInvoker): the call it stands for.</summary>
    internal static System.Type TestPlugin(object value) { return value.GetType(); }
  }
  internal sealed class AssemblyInfo
  {
    protected internal static readonly AssemblyInfo parentCaption;
    /// <summary>A holder of the licence component (DomainQueue, BitmapInvoker): the call it stands for.</summary>
    internal static System.Collections.Generic.IEnumerator<System.Collections.Generic.KeyValuePair<int, object>> TestPlugin(System.Collections.Generic.ICollection<System.Collections.Generic.KeyValuePair<int, object>> values) { return values.GetEnumerator(); }
  }
  internal sealed class BookmarkSerializer
  {
    internal static readonly BookmarkSerializer parentCaption;
    /// <summary>A holder of the licence component (DomainQueue, BitmapInvoker): the call it stands for.</summary>
    internal static string TestPlugin(string text) { return System.Uri.UnescapeDataString(text); }
  }
  internal sealed class BuilderDictionary
  {
    internal static readonly BuilderDictionary parentCaption;
    /// <summary>A holder of the licence component (DomainQueue, BitmapInvoker): the call it stands for.</summary>
    internal static System.Text.StringBuilder TestPlugin() { return new System.Text.StringBuilder(); }
  }
  internal sealed class CommandDictionary
  {
    internal static readonly CommandDictionary parentCaption;
    /// <summary>A holder of the licence component (DomainQueue, BitmapInvoker): the call it stands for.</summary>
    internal static string TestPlugin(string first, string second) { return string.Concat(first, second); }
  }
  internal sealed class CommandSet
  {
    internal static readonly CommandSet parentCaption;
  }
  internal sealed class CommandType
  {
    internal static readonly CommandType parentCaption;
    /// <summary>A holder of the licence component (DomainQueue, BitmapInvoker): the call it stands for.</summary>
    internal static string TestPlugin(string path) { return System.IO.Path.GetDirectoryName(path); }
  }
  internal sealed class ComponentSettings
  {
    internal static readonly ComponentSettings parentCaption;
    /// <summary>A holder of the licence component (DomainQueue, BitmapInvoker): the call it stands for.</summary>
    internal static object TestPlugin(ref System.Collections.Generic.KeyValuePair<int, object> entry) { return entry.Value; }
  }
  /// <summary>
  /// ConditionInfo supplies the invoker's lock object; the field here is declared but never set.
  /// </summary>
  internal sealed class ConditionInfo
  {
    internal static readonly ConditionInfo parentCaption;
    /// <summary>A holder of the licence component (DomainQueue, BitmapInvoker): the call it stands for.</summary>
    internal static object TestPlugin() { return new object(); }
  }
  internal sealed class ConditionList
  {
    internal static readonly ConditionList parentCaption;
    /// <summary>A holder of the licence component (DomainQueue, BitmapInvoker): the call it stands for.</summary>
    internal static int TestPlugin(ref System.Collections.Generic.KeyValuePair<int, object> entry) { return entry.Key; }
  }
  /// <summary>
  /// The invoker's branch between the primary and fallback load paths is decided by a call on this
  /// type.
  /// </summary>
  internal sealed class ConnectionAttribute
  {
    internal static readonly ConnectionAttribute parentCaption;
    /// <summary>A holder of the licence component (DomainQueue, BitmapInvoker): the call it stands for.</summary>
    internal static bool TestPlugin() { return System.Environment.Is64BitProcess; }
  }
  internal sealed class ContextConverter
  {
    protected internal static readonly ContextConverter parentCaption;
    /// <summary>A holder of the licence component (DomainQueue, BitmapInvoker): the call it stands for.</summary>
    internal static System.Collections.Generic.KeyValuePair<int, object> TestPlugin(System.Collections.Generic.IEnumerator<System.Collections.Generic.KeyValuePair<int, object>> enumerator) { return enumerator.Current; }
  }
  internal sealed class ControlSettings
  {
    protected internal static readonly ControlSettings parentCaption;
    /// <summary>A holder of the licence component (DomainQueue, BitmapInvoker): the call it stands for.</summary>
    internal static object TestPlugin(System.Reflection.PropertyInfo property, object source) { return property.GetValue(source); }
  }
  internal sealed class DatabaseTree
  {
    protected internal static readonly DatabaseTree parentCaption;
    /// <summary>A holder of the licence component (DomainQueue, BitmapInvoker): the call it stands for.</summary>
    internal static string TestPlugin(System.UriBuilder uri) { return uri.Fragment; }
  }
  /// <summary>
  /// This name matches System.IO.DirectoryInfo, but inside this namespace it refers to the sealed
  /// class here, which the invoker uses to obtain the loaded assembly.
  /// </summary>
  internal sealed class DirectoryInfo
  {
    internal static readonly DirectoryInfo parentCaption;
    /// <summary>A holder of the licence component (DomainQueue, BitmapInvoker): the call it stands for.</summary>
    internal static System.Reflection.Assembly TestPlugin(string path) { return System.Reflection.Assembly.LoadFrom(path); }
  }
  internal sealed class DirectoryInvoker
  {
    protected internal static readonly DirectoryInvoker parentCaption;
    /// <summary>A holder of the licence component (DomainQueue, BitmapInvoker): the call it stands for.</summary>
    internal static string TestPlugin(string text, int start, int length) { return text.Substring(start, length); }
  }
  internal sealed class DockingPaneLoader
  {
    protected internal static readonly DockingPaneLoader parentCaption;
    /// <summary>A holder of the licence component (DomainQueue, BitmapInvoker): the call it stands for.</summary>
    internal static System.Reflection.MethodInfo TestPlugin(System.Type type, string name, System.Reflection.BindingFlags flags) { return type.GetMethod(name, flags); }
  }
  internal sealed class DriveStack
  {
    internal static readonly DriveStack parentCaption;
  }
  internal sealed class EditorEventArgs
  {
    protected internal static readonly EditorEventArgs parentCaption;
    /// <summary>A holder of the licence component (DomainQueue, BitmapInvoker): the call it stands for.</summary>
    internal static string TestPlugin(System.Func<string> getter) { return getter(); }
  }
  internal sealed class FormTable
  {
    internal static readonly FormTable parentCaption;
    /// <summary>A holder of the licence component (DomainQueue, BitmapInvoker): the call it stands for.</summary>
    internal static void TestPlugin(object syncRoot) { System.Threading.Monitor.Exit(syncRoot); }
  }

  internal sealed class FunctionEventArgs
  {
    protected internal static readonly FunctionEventArgs parentCaption;
    /// <summary>A holder of the licence component (DomainQueue, BitmapInvoker): the call it stands for.</summary>
    internal static void TestPlugin(System.Collections.Generic.IEnumerator<System.Collections.Generic.KeyValuePair<int, object>> enumerator) { enumerator.Dispose(); }
  }
  internal sealed class GroupDictionary
  {
    protected internal static readonly GroupDictionary parentCaption;
    /// <summary>A holder of the licence component (DomainQueue, BitmapInvoker): the call it stands for.</summary>
    internal static string TestPlugin(System.Reflection.Assembly assembly) { return assembly.CodeBase; }
  }
  internal sealed class LineManager
  {
    protected internal static readonly LineManager parentCaption;
    /// <summary>A holder of the licence component (DomainQueue, BitmapInvoker): the call it stands for.</summary>
    internal static object TestPlugin(System.Reflection.Assembly assembly, string typeName) { return assembly.CreateInstance(typeName); }
  }
  internal sealed class PackageLayout
  {
    protected internal static readonly PackageLayout parentCaption;
    /// <summary>A holder of the licence component (DomainQueue, BitmapInvoker): the call it stands for.</summary>
    internal static object TestPlugin(System.Reflection.MethodInfo method, object target, object[] args) { return method.Invoke(target, args); }
  }
  internal sealed class PageCollection
  {
    protected internal static readonly PageCollection parentCaption;
    /// <summary>A holder of the licence component (DomainQueue, BitmapInvoker): the call it stands for.</summary>
    internal static System.Text.StringBuilder TestPlugin(System.Text.StringBuilder builder, string text) { return builder.Append(text); }
  }
  internal sealed class PageInvoker
  {
    internal static readonly PageInvoker parentCaption;
    /// <summary>A holder of the licence component (DomainQueue, BitmapInvoker): the call it stands for.</summary>
    internal static System.UriBuilder TestPlugin(string uri) { return new System.UriBuilder(uri); }
  }
  internal sealed class PartitionSerializer
  {
    internal static readonly PartitionSerializer parentCaption;
    /// <summary>A holder of the licence component (DomainQueue, BitmapInvoker): the call it stands for.</summary>
    internal static string TestPlugin(string format, object first, object second) { return string.Format(format, first, second); }
  }
  internal sealed class PartitionSettings
  {
    internal static readonly PartitionSettings parentCaption;
    /// <summary>A holder of the licence component (DomainQueue, BitmapInvoker): the call it stands for.</summary>
    internal static System.Reflection.Assembly TestPlugin() { return System.Reflection.Assembly.GetExecutingAssembly(); }
  }
  internal sealed class PathProvider
  {
    internal static readonly PathProvider parentCaption;
    /// <summary>A holder of the licence component (DomainQueue, BitmapInvoker): the call it stands for.</summary>
    internal static string TestPlugin(string[] parts) { return string.Concat(parts); }
  }
  internal sealed class ProcessSet
  {
    protected internal static readonly ProcessSet parentCaption;
    /// <summary>A holder of the licence component (DomainQueue, BitmapInvoker): the call it stands for.</summary>
    internal static bool TestPlugin(System.Collections.Generic.IEnumerator<System.Collections.Generic.KeyValuePair<int, object>> enumerator) { return enumerator.MoveNext(); }
  }
  internal sealed class ProjectContext
  {
    internal static readonly ProjectContext parentCaption;
    /// <summary>A holder of the licence component (DomainQueue, BitmapInvoker): the call it stands for.</summary>
    internal static int TestPlugin() { return BitmapInvoker.DoPhdl_StoCS(); }
  }
  /// <summary>
  /// The invoker passes its lock object and lockTaken flag to this type when it acquires the guard.
  /// </summary>
  internal sealed class QueueConverter
  {
    internal static readonly QueueConverter parentCaption;
    /// <summary>A holder of the licence component (DomainQueue, BitmapInvoker): the call it stands for.</summary>
    internal static void TestPlugin(object syncRoot, ref bool lockTaken) { System.Threading.Monitor.Enter(syncRoot, ref lockTaken); }
  }
  internal sealed class ResourceConverter
  {
    internal static readonly ResourceConverter parentCaption;
    /// <summary>A holder of the licence component (DomainQueue, BitmapInvoker): the call it stands for.</summary>
    internal static System.Type TestPlugin(string typeName) { return System.Type.GetType(typeName); }
  }
  /// <summary>
  /// Provides the shared StringSource instance.
  /// </summary>
  internal sealed class StoreStream
  {
    internal static readonly StoreStream parentCaption;
    /// <summary>A holder of the licence component (DomainQueue, BitmapInvoker): the call it stands for.</summary>
    internal static BitmapInvoker.StringSource TestPlugin() { return new BitmapInvoker.StringSource(); }
  }
  internal sealed class ToolbarSerializer
  {
    internal static readonly ToolbarSerializer parentCaption;
    /// <summary>A holder of the licence component (DomainQueue, BitmapInvoker): the call it stands for.</summary>
    internal static string TestPlugin(string first, string separator, string last) { return string.Concat(first, separator, last); }
  }
  internal sealed class VectorInvoker
  {
    protected internal static readonly VectorInvoker parentCaption;
    /// <summary>A holder of the licence component (DomainQueue, BitmapInvoker): the call it stands for.</summary>
    internal static bool TestPlugin(System.Collections.Generic.IDictionary<int, object> values, int key, ref object value) { object found; bool has = values.TryGetValue(key, out found); value = found; return has; }
  }
  internal sealed class VectorScope
  {
    protected internal static readonly VectorScope parentCaption;
    /// <summary>A holder of the licence component (DomainQueue, BitmapInvoker): the call it stands for.</summary>
    internal static int TestPlugin(System.Func<int> getter) { return getter(); }
  }
  internal sealed class XmlFile
  {
    protected internal static readonly XmlFile parentCaption;
    /// <summary>A holder of the licence component (DomainQueue, BitmapInvoker): the call it stands for.</summary>
    internal static string TestPlugin(System.UriBuilder uri) { return uri.Path; }
  }
}
