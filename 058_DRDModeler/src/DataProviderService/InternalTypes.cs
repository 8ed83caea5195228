/*
 * Holds a set of small internal sealed classes and uint-backed enums. Most classes carry only a
 * static readonly childWrapper field of their own type; no class assigns it, so it reads as null.
 * Several classes also have one static method that forwards to a single framework call, so its
 * results and exceptions are those of that call. A few of these go together in a fixed order, such
 * as the dictionary walk of enumerator, MoveNext, Current, then Key or Value, and the lock object
 * that Monitor.Exit must receive.
 */
namespace DRDModeler.DataProviderService
{
    internal sealed class ControlQueue
    {
        internal static readonly ControlQueue childWrapper;
    }

    internal sealed class DatabaseTable
    {
        internal static readonly DatabaseTable childWrapper;
    }

    internal sealed class DeploymentManager
    {
        internal static readonly DeploymentManager childWrapper;
    }

    internal sealed class DeviceDesigner
    {
        /// <summary>
        /// The class is sealed, so no type can derive from it and protected internal gives this
        /// field no more access than internal.
        /// </summary>
        protected internal static readonly DeviceDesigner childWrapper;
    }

    internal sealed class DeviceOptions
    {
        internal static readonly DeviceOptions childWrapper;
    }

    internal sealed class DialogProvider
    {
        protected internal static readonly DialogProvider childWrapper;

        /// <summary>
        /// Disposes the argument at once, and a null argument throws NullReferenceException.
        /// Whether a second call is harmless depends on the disposed type.
        /// </summary>
        internal static void RegisterBitmap(System.IDisposable disposable) => disposable.Dispose();
    }

    internal sealed class DialogResolver
    {
        internal static readonly DialogResolver childWrapper;
    }

    /// <summary>
    /// Ignore is 0, so a field or array slot of this type that is never set reads as Ignore. The
    /// other members run 1 to 4 with no gaps.
    /// </summary>
    internal enum DirectoryService : uint
    {
        Ignore = 0u,
        Verify = 1u,
        Close = 2u,
        AutoCache = 3u,
        AutoCacheFlush = 4u
    }

    internal sealed class DockingPaneConverter
    {
        protected internal static readonly DockingPaneConverter childWrapper;
    }

    internal sealed class DockingPaneDictionary
    {
        protected internal static readonly DockingPaneDictionary childWrapper;
    }

    internal sealed class DockingPaneLoader
    {
        internal static readonly DockingPaneLoader childWrapper;
    }

    internal sealed class DockingPaneManager
    {
        protected internal static readonly DockingPaneManager childWrapper;
    }

    internal sealed class DockingPaneProvider
    {
        protected internal static readonly DockingPaneProvider childWrapper;
    }

    internal sealed class DockingPaneQueue
    {
        internal static readonly DockingPaneQueue childWrapper;
    }

    internal sealed class DockingPaneSerializer
    {
        protected internal static readonly DockingPaneSerializer childWrapper;

        /// <summary>
        /// Passes target as null for a static method and args as null for a parameterless one. An
        /// exception thrown inside the invoked method reaches the caller wrapped in
        /// TargetInvocationException.
        /// </summary>
        internal static object RegisterBitmap(System.Reflection.MethodInfo method, object target, object[] args) => method.Invoke(target, args);
    }

    internal sealed class DockingPaneSite
    {
        protected internal static readonly DockingPaneSite childWrapper;
    }

    internal sealed class DomainLayout
    {
        internal static readonly DomainLayout childWrapper;

        /// <summary>
        /// Releases a lock on obj, so the calling thread must already hold it through a matching
        /// Monitor.Enter on the very same object. Otherwise Exit throws
        /// SynchronizationLockException, and a null obj throws ArgumentNullException.
        /// </summary>
        internal static void RegisterBitmap(object obj) => System.Threading.Monitor.Exit(obj);
    }

    internal sealed class DriveEventArgs
    {
        protected internal static readonly DriveEventArgs childWrapper;
    }

    internal sealed class DriveQueue
    {
        protected internal static readonly DriveQueue childWrapper;
    }

    internal sealed class EditorCollection
    {
        internal static readonly EditorCollection childWrapper;
    }

    internal sealed class EditorProvider
    {
        protected internal static readonly EditorProvider childWrapper;

        /// <summary>
        /// Current is only valid after MoveNext has returned true. The walk over an int-keyed
        /// collection runs OptionsTable.RegisterBitmap to get the enumerator, then
        /// GroupDictionary.RegisterBitmap to advance it, then this call, then NetworkSite or
        /// NodeToken to take the Key or the Value.
        /// </summary>
        internal static System.Collections.Generic.KeyValuePair<int, object> RegisterBitmap(System.Collections.Generic.IEnumerator<System.Collections.Generic.KeyValuePair<int, object>> enumerator) => enumerator.Current;
    }

    internal sealed class EditorService
    {
        internal static readonly EditorService childWrapper;
    }

    internal sealed class EditorToken
    {
        internal static readonly EditorToken childWrapper;

        /// <summary>
        /// This overload returns null rather than throwing when no type matches. Without an
        /// assembly-qualified name it searches only the calling assembly and the core library, and
        /// the caller here is this module.
        /// </summary>
        internal static System.Type RegisterBitmap(string typeName) => System.Type.GetType(typeName);
    }

    internal sealed class EmulatorConverter
    {
        internal static readonly EmulatorConverter childWrapper;
    }

    internal sealed class EmulatorList
    {
        protected internal static readonly EmulatorList childWrapper;
    }

    internal sealed class EmulatorStream
    {
        internal static readonly EmulatorStream childWrapper;
    }

    internal sealed class FormEventArgs
    {
        protected internal static readonly FormEventArgs childWrapper;

        /// <summary>
        /// The ref value is handed on as an out argument, so a missing key overwrites it with null
        /// and returns false.
        /// </summary>
        internal static bool RegisterBitmap(System.Collections.Generic.IDictionary<int, object> dictionary, int key, ref object value) => dictionary.TryGetValue(key, out value);
    }

    internal sealed class FormLayout
    {
        internal static readonly FormLayout childWrapper;
    }

    internal sealed class FunctionSite
    {
        protected internal static readonly FunctionSite childWrapper;
    }

    internal sealed class GroupDictionary
    {
        protected internal static readonly GroupDictionary childWrapper;

        /// <summary>
        /// Takes the non-generic IEnumerator, which the generic enumerator from OptionsTable also
        /// implements. Once this returns false, Current must not be read.
        /// </summary>
        internal static bool RegisterBitmap(System.Collections.IEnumerator enumerator) => enumerator.MoveNext();
    }

    internal sealed class GroupList
    {
        protected internal static readonly GroupList childWrapper;
    }

    internal sealed class LineTree
    {
        internal static readonly LineTree childWrapper;
    }

    internal sealed class MemoryEditor
    {
        protected internal static readonly MemoryEditor childWrapper;

        /// <summary>
        /// Returns null when the assembly has no type with that name. It needs a public
        /// parameterless constructor, and the type is created through that constructor.
        /// </summary>
        internal static object RegisterBitmap(System.Reflection.Assembly assembly, string typeName) => assembly.CreateInstance(typeName);
    }

    internal sealed class MemoryEventArgs
    {
        protected internal static readonly MemoryEventArgs childWrapper;
    }

    internal sealed class MenuContext
    {
        protected internal static readonly MenuContext childWrapper;
    }

    internal sealed class MenuHelper
    {
        internal static readonly MenuHelper childWrapper;
    }

    internal sealed class MenuItemContext
    {
        protected internal static readonly MenuItemContext childWrapper;
    }

    internal sealed class MenuItemTable
    {
        protected internal static readonly MenuItemTable childWrapper;

        /// <summary>
        /// With "abcdef", 2 and 3 the result is "cde". A startIndex plus length past the end, here
        /// more than 6, throws ArgumentOutOfRangeException.
        /// </summary>
        internal static string RegisterBitmap(string str, int startIndex, int length) => str.Substring(startIndex, length);
    }

    internal sealed class MenuToken
    {
        protected internal static readonly MenuToken childWrapper;

        internal static string RegisterBitmap(System.Text.StringBuilder builder) => builder.ToString();
    }

    /// <summary>
    /// Inside this namespace the name MethodInfo means this class. That is why
    /// DockingPaneSerializer spells out System.Reflection.MethodInfo.
    /// </summary>
    internal sealed class MethodInfo
    {
        internal static readonly MethodInfo childWrapper;
    }

    internal sealed class MethodLayout
    {
        internal static readonly MethodLayout childWrapper;
    }

    internal sealed class MethodProvider
    {
        internal static readonly MethodProvider childWrapper;

        /// <summary>
        /// For a path of C:\a\b\c.dll this returns C:\a\b. It returns null for a root such as C:\
        /// or for a null path.
        /// </summary>
        internal static string RegisterBitmap(string path) => System.IO.Path.GetDirectoryName(path);
    }

    internal sealed class MethodToken
    {
        internal static readonly MethodToken childWrapper;
    }

    internal sealed class NetworkSerializer
    {
        internal static readonly NetworkSerializer childWrapper;

        // Chooses between the provider's two file names; what it stands for is in no file.
        internal static bool RegisterBitmap() => false;
    }

    internal sealed class NetworkSite
    {
        internal static readonly NetworkSite childWrapper;

        /// <summary>
        /// Takes the pair by ref, so the struct is read where it lies rather than copied. The same
        /// holds for NodeToken below.
        /// </summary>
        internal static int RegisterBitmap(ref System.Collections.Generic.KeyValuePair<int, object> pair) => pair.Key;
    }

    /// <summary>
    /// The class's method builds a new object on each call, so a caller must get the lock object
    /// once and keep it. A second call gives a different object, and passing that one to
    /// DomainLayout's Monitor.Exit would not match the Enter.
    /// </summary>
    internal sealed class NetworkTable
    {
        internal static readonly NetworkTable childWrapper;

        // The lock object of the provider's lazy load.
        internal static object RegisterBitmap() => new object();
    }

    internal sealed class NodeTable
    {
        protected internal static readonly NodeTable childWrapper;

        /// <summary>
        /// Runs the delegate and returns its int unchanged. A null delegate throws
        /// NullReferenceException.
        /// </summary>
        internal static int RegisterBitmap(System.Func<int> value) => value();
    }

    internal sealed class NodeToken
    {
        internal static readonly NodeToken childWrapper;

        internal static object RegisterBitmap(ref System.Collections.Generic.KeyValuePair<int, object> pair) => pair.Value;
    }

    /// <summary>
    /// The class's method returns the int of that call as it is, with no check of its value.
    /// </summary>
    internal sealed class OptionsDesigner
    {
        internal static readonly OptionsDesigner childWrapper;

        // The licensing provider's teardown: its stop call, the counterpart of the StaCS start that Enable makes.
        internal static int RegisterBitmap() => XmlFileManager.DoPhdl_StoCS();
    }

    internal sealed class OptionsTable
    {
        protected internal static readonly OptionsTable childWrapper;

        /// <summary>
        /// Gives the enumerator that starts the walk described at EditorProvider. It sits before
        /// the first element until MoveNext is called.
        /// </summary>
        internal static System.Collections.Generic.IEnumerator<System.Collections.Generic.KeyValuePair<int, object>> RegisterBitmap(System.Collections.Generic.ICollection<System.Collections.Generic.KeyValuePair<int, object>> collection) => collection.GetEnumerator();
    }

    internal sealed class OutlineContext
    {
        internal static readonly OutlineContext childWrapper;
    }

    internal sealed class OutlineSite
    {
        protected internal static readonly OutlineSite childWrapper;

        internal static string RegisterBitmap(System.Reflection.Assembly assembly) => assembly.CodeBase;
    }

    internal sealed class PackageResolver
    {
        protected internal static readonly PackageResolver childWrapper;
    }

    internal sealed class PageEventArgs
    {
        internal static readonly PageEventArgs childWrapper;
    }

    internal sealed class PageFactory
    {
        protected internal static readonly PageFactory childWrapper;

        /// <summary>
        /// Encodes the text with the given encoding, so the byte count depends on it. A null text
        /// throws ArgumentNullException.
        /// </summary>
        internal static byte[] ShowOptions(System.Text.Encoding encoding, string text) => encoding.GetBytes(text);
    }

    internal sealed class PageLoader
    {
        internal static readonly PageLoader childWrapper;
    }

    internal sealed class PaneAttribute
    {
        protected internal static readonly PaneAttribute childWrapper;
    }

    internal sealed class PaneEditor
    {
        protected internal static readonly PaneEditor childWrapper;
    }

    internal sealed class PartitionSerializer
    {
        internal static readonly PartitionSerializer childWrapper;
    }

    internal sealed class PartitionStack
    {
        protected internal static readonly PartitionStack childWrapper;
    }

    internal sealed class PathType
    {
        internal static readonly PathType childWrapper;
    }

    /// <summary>
    /// The members name outcomes of checking a file's signature and the trust of its signer.
    /// Success is 0, and the other values lie above int.MaxValue, which is why the enum is backed
    /// by uint.
    /// </summary>
    internal enum PcitureQueue : uint
    {
        Success = 0u,
        ProviderUnknown = 2148204545u,
        ActionUnknown = 2148204546u,
        SubjectFormUnknown = 2148204547u,
        SubjectNotTrusted = 2148204548u,
        FileNotSigned = 2148204800u,
        SubjectExplicitlyDistrusted = 2148204817u,
        SignatureOrFileCorrupt = 2148098064u,
        SubjectCertExpired = 2148204801u,
        SubjectCertificateRevoked = 2148204812u,
        UntrustedRoot = 2148204809u
    }

    internal sealed class PluginDesigner
    {
        protected internal static readonly PluginDesigner childWrapper;
    }

    internal sealed class ProcessSite
    {
        protected internal static readonly ProcessSite childWrapper;
    }

    internal sealed class QueueList
    {
        protected internal static readonly QueueList childWrapper;

        /// <summary>
        /// Passes obj as null for a static property. An indexed property needs the GetValue
        /// overload that takes index arguments.
        /// </summary>
        internal static object RegisterBitmap(System.Reflection.PropertyInfo property, object obj) => property.GetValue(obj);
    }

    /// <summary>
    /// None is 0, so an unset value of this type means None.
    /// </summary>
    internal enum QueueSettings : uint
    {
        None = 0u,
        WholeChain = 1u
    }

    internal sealed class ReferenceList
    {
        protected internal static readonly ReferenceList childWrapper;
    }

    internal sealed class ReferenceStack
    {
        internal static readonly ReferenceStack childWrapper;
    }

    internal sealed class RegistryStack
    {
        internal static readonly RegistryStack childWrapper;

        /// <summary>
        /// With format "{0}-{1}" and arguments "a" and 3, the result is "a-3". A placeholder index
        /// above 1 throws FormatException.
        /// </summary>
        internal static string RegisterBitmap(string format, object arg0, object arg1) => string.Format(format, arg0, arg1);
    }

    internal sealed class ResourceOptions
    {
        protected internal static readonly ResourceOptions childWrapper;
    }

    internal sealed class ResourceSite
    {
        protected internal static readonly ResourceSite childWrapper;
    }

    /// <summary>
    /// Execute is 0 and is therefore the value of an unset field of this type.
    /// </summary>
    internal enum SelectionCollection : uint
    {
        Execute = 0u,
        Install = 1u
    }

    internal sealed class SelectionTree
    {
        internal static readonly SelectionTree childWrapper;

        /// <summary>
        /// Null elements count as empty strings, so { "a", null, "b" } gives "ab".
        /// </summary>
        internal static string RegisterBitmap(string[] values) => string.Concat(values);
    }

    internal sealed class ServerAttribute
    {
        internal static readonly ServerAttribute childWrapper;
    }

    internal sealed class SolutionDictionary
    {
        protected internal static readonly SolutionDictionary childWrapper;
    }

    internal sealed class SolutionHelper
    {
        internal static readonly SolutionHelper childWrapper;

        /// <summary>
        /// Each call gives a new empty builder. Its text is read back through
        /// MenuToken.RegisterBitmap.
        /// </summary>
        internal static System.Text.StringBuilder RegisterBitmap() => new System.Text.StringBuilder();
    }

    internal sealed class StoreManager
    {
        internal static readonly StoreManager childWrapper;
    }

    internal sealed class StoreTree
    {
        protected internal static readonly StoreTree childWrapper;
    }

    internal sealed class StreamType
    {
        protected internal static readonly StreamType childWrapper;
    }

    internal sealed class StubCollection
    {
        protected internal static readonly StubCollection childWrapper;
    }

    internal sealed class StubToken
    {
        protected internal static readonly StubToken childWrapper;

        /// <summary>
        /// Returns the runtime type, not the declared one. A null obj throws
        /// NullReferenceException.
        /// </summary>
        internal static System.Type RegisterBitmap(object obj) => obj.GetType();
    }

    internal sealed class SymbolSet
    {
        internal static readonly SymbolSet childWrapper;

        /// <summary>
        /// Loads the assembly at the given file path. A missing file throws FileNotFoundException.
        /// </summary>
        internal static System.Reflection.Assembly RegisterBitmap(string path) => System.Reflection.Assembly.LoadFrom(path);
    }

    /// <summary>
    /// Numbering starts at 1, so the default value 0 matches none of the named members.
    /// </summary>
    internal enum SymbolTable : uint
    {
        All = 1u,
        None = 2u,
        NoBad = 3u,
        NoGood = 4u
    }

    internal sealed class TemplateLayout
    {
        internal static readonly TemplateLayout childWrapper;

        // This module's own assembly, whose code base locates the provider.
        internal static System.Reflection.Assembly RegisterBitmap() => System.Reflection.Assembly.GetExecutingAssembly();
    }

    internal sealed class TextFileContext
    {
        protected internal static readonly TextFileContext childWrapper;
    }

    internal sealed class TextFileToken
    {
        protected internal static readonly TextFileToken childWrapper;
    }

    internal sealed class TextFileTree
    {
        protected internal static readonly TextFileTree childWrapper;
    }

    internal sealed class ToolboxSettings
    {
        internal static readonly ToolboxSettings childWrapper;

        /// <summary>
        /// A null argument counts as empty, so "dir" and null give "dir".
        /// </summary>
        internal static string RegisterBitmap(string first, string second) => string.Concat(first, second);
    }

    internal sealed class TreeNodeResolver
    {
        internal static readonly TreeNodeResolver childWrapper;
    }

    internal sealed class TreeNodeSet
    {
        protected internal static readonly TreeNodeSet childWrapper;

        /// <summary>
        /// Fragment includes its leading '#', or is empty when there is none. A '#' in a code base
        /// path ends Path there and moves the rest into Fragment, so the two parts are needed
        /// together to rebuild such a path.
        /// </summary>
        internal static string RegisterBitmap(System.UriBuilder uri) => uri.Fragment;
    }

    internal sealed class TreeNodeTable
    {
        protected internal static readonly TreeNodeTable childWrapper;
    }

    internal sealed class VectorService
    {
        protected internal static readonly VectorService childWrapper;

        /// <summary>
        /// Runs the delegate and returns its string.
        /// </summary>
        internal static string RegisterBitmap(System.Func<string> text) => text();
    }

    internal sealed class VectorType
    {
        protected internal static readonly VectorType childWrapper;

        /// <summary>
        /// Path keeps URI escaping, so a space appears as %20 and is not turned back into a space
        /// here.
        /// </summary>
        internal static string RegisterBitmap(System.UriBuilder uri) => uri.Path;
    }

    internal sealed class ViewDesigner
    {
        internal static readonly ViewDesigner childWrapper;
    }

    internal sealed class ViewList
    {
        internal static readonly ViewList childWrapper;
    }

    internal sealed class ViewLoader
    {
        internal static readonly ViewLoader childWrapper;
    }

    internal sealed class WindowHelper
    {
        protected internal static readonly WindowHelper childWrapper;
    }
}
