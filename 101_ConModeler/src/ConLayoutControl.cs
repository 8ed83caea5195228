/*
 * Declares a set of internal sealed classes, each of which holds only one static readonly field
 * named pathAvailable, typed as the class itself. None of the classes has other members or a base
 * class other than object, and none shares state with another. None is partial, and none declares
 * a static constructor or field initializer, so every pathAvailable keeps the default null for the
 * life of the program. Some fields are internal and the rest are protected internal; because every
 * class is sealed, both forms reach the same code, which is the rest of this assembly. The only
 * constructor in each class is the implicit public parameterless one.
 */
namespace ConModeler
{
    /// <summary>
    /// Sealed, so no type can derive from it, and it has no instance fields, so every instance
    /// behaves the same and equality falls back to reference identity.
    /// </summary>
    internal sealed class Activator
    {
        #region Life Time
        /// <summary>
        /// Readonly allows assignment only in a static initializer or static constructor of
        /// Activator itself; with neither present, reading this field yields null, so callers must
        /// test it before dereferencing.
        /// </summary>
        protected internal static readonly Activator pathAvailable;
        #endregion Life Time
    }
    /// <summary>
    /// Despite the name, it implements no collection interface, so it cannot be enumerated with
    /// foreach or used with collection initializers or LINQ.
    /// </summary>
    internal sealed class ActivatorCollection
    {
        #region Life Time
        /// <summary>
        /// Protected internal grants nothing beyond internal on a sealed class, since no subclass
        /// can exist to use the protected half.
        /// </summary>
        protected internal static readonly ActivatorCollection pathAvailable;
        #endregion Life Time
    }
    /// <summary>
    /// It derives only from object, not System.Attribute, so it cannot be applied in square
    /// brackets to a declaration even though its name ends in Attribute.
    /// </summary>
    internal sealed class ActivityAttribute 
    {
        /// <summary>
        /// Unlike most fields here, it sits outside any region block; regions only affect folding
        /// in the editor, so this changes nothing at compile time or run time.
        /// </summary>
        internal static readonly ActivityAttribute pathAvailable;
    }
    /// <summary>
    /// Provides no indexer or key lookup; the only member reachable through the type name is the
    /// null pathAvailable field.
    /// </summary>
    internal sealed class ActivityDictionary
    {
        #region Life Time
        protected internal static readonly ActivityDictionary pathAvailable;
        #endregion Life Time
    }
    internal sealed class AddinList
    {
        #region Life Time
        protected internal static readonly AddinList pathAvailable;
        #endregion Life Time
    }
    internal sealed class Assistant
    {
        #region Life Time
        protected internal static readonly Assistant pathAvailable;
        #endregion Life Time
    }
    /// <summary>
    /// Has no conversion methods and no base class such as TypeConverter, so it takes no part in
    /// type conversion on its own.
    /// </summary>
    internal sealed class BitmapConverter 
    {
        #region Life Time
        /// <summary>
        /// Each non-generic class gets its own static field, so BitmapConverter.pathAvailable and,
        /// for example, Activator.pathAvailable are independent storage locations of different
        /// types despite sharing the name.
        /// </summary>
        internal static readonly BitmapConverter pathAvailable;
        #endregion Life Time
    }
    internal sealed class BuilderLoader
    {
        #region Life Time
        protected internal static readonly BuilderLoader pathAvailable;
        #endregion Life Time
    }
    internal sealed class CommandLayout
    {
        #region Life Time
        protected internal static readonly CommandLayout pathAvailable;
        #endregion Life Time
    }
    internal sealed class ConditionInvoker 
    {
        #region Life Time
        internal static readonly ConditionInvoker pathAvailable;
        #endregion Life Time
    }
    internal sealed class ConditionService
    {
        #region Life Time
        protected internal static readonly ConditionService pathAvailable;
        #endregion Life Time
    }
    internal sealed class ContextConverter
    {
        #region Life Time
        protected internal static readonly ContextConverter pathAvailable;
        #endregion Life Time
    }
    internal sealed class ControlEditor
    {
        #region Life Time
        protected internal static readonly ControlEditor pathAvailable;
        #endregion Life Time
    }
    internal sealed class ControlService
    {
        #region Life Time
        protected internal static readonly ControlService pathAvailable;
        #endregion Life Time
    }
    internal sealed class DeploymentToken
    {
        #region Life Time
        protected internal static readonly DeploymentToken pathAvailable;
        #endregion Life Time
    }
    internal sealed class Device
    {
        #region Life Time
        protected internal static readonly Device pathAvailable;
        #endregion Life Time
    }
    /// <summary>
    /// Without a static constructor, the runtime may initialize the type lazily or eagerly; either
    /// way the field ends up null, so the timing of first access does not change what callers see.
    /// </summary>
    internal sealed class DeviceLoader 
    {
        #region Life Time
        internal static readonly DeviceLoader pathAvailable;
        #endregion Life Time
    }
    internal sealed class DialogFactory 
    {
        #region Life Time
        internal static readonly DialogFactory pathAvailable;
        #endregion Life Time
    }
    internal sealed class DialogResolver
    {
        #region Life Time
        protected internal static readonly DialogResolver pathAvailable;
        #endregion Life Time
    }
    internal sealed class DiskManager
    {
        #region Life Time
        protected internal static readonly DiskManager pathAvailable;
        #endregion Life Time
    }
    internal sealed class DomainDesigner 
    {
        #region Life Time
        internal static readonly DomainDesigner pathAvailable;
        #endregion Life Time
    }
    internal sealed class DomainFactory 
    {
        #region Life Time
        internal static readonly DomainFactory pathAvailable;
        #endregion Life Time
    }
    internal sealed class DomainSerializer 
    {
        #region Life Time
        internal static readonly DomainSerializer pathAvailable;
        #endregion Life Time
    }
    internal sealed class DriveAttribute
    {
        #region Life Time
        protected internal static readonly DriveAttribute pathAvailable;
        #endregion Life Time
    }
    internal sealed class DriveOptions 
    {
        #region Life Time
        internal static readonly DriveOptions pathAvailable;
        #endregion Life Time
    }
    internal sealed class EditorHelper 
    {
        #region Life Time
        internal static readonly EditorHelper pathAvailable;
        #endregion Life Time
    }
    internal sealed class EditorManager 
    {
        #region Life Time
        internal static readonly EditorManager pathAvailable;
        #endregion Life Time
    }
    internal sealed class FileConverter
    {
        #region Life Time
        protected internal static readonly FileConverter pathAvailable;
        #endregion Life Time
    }
    internal sealed class FileHelper
    {
        #region Life Time
        protected internal static readonly FileHelper pathAvailable;
        #endregion Life Time
    }
    internal sealed class FileTree
    {
        #region Life Time
        protected internal static readonly FileTree pathAvailable;
        #endregion Life Time
    }
    /// <summary>
    /// Holds no items and exposes no Add or Count, so code expecting a list cannot get one from
    /// this type.
    /// </summary>
    internal sealed class FunctionCollection 
    {
        #region Life Time
        internal static readonly FunctionCollection pathAvailable;
        #endregion Life Time
    }
    internal sealed class GroupLayout
    {
        #region Life Time
        protected internal static readonly GroupLayout pathAvailable;
        #endregion Life Time
    }
    internal sealed class IconEditor 
    {
        #region Life Time
        internal static readonly IconEditor pathAvailable;
        #endregion Life Time
    }
    internal sealed class IconSet
    {
        #region Life Time
        protected internal static readonly IconSet pathAvailable;
        #endregion Life Time
    }
    internal sealed class IconStream 
    {
        #region Life Time
        internal static readonly IconStream pathAvailable;
        #endregion Life Time
    }
    internal sealed class LineProvider
    {
        #region Life Time
        protected internal static readonly LineProvider pathAvailable;
        #endregion Life Time
    }
    internal sealed class MenuItemSite
    {
        #region Life Time
        protected internal static readonly MenuItemSite pathAvailable;
        #endregion Life Time
    }
    internal sealed class MenuItemType 
    {
        #region Life Time
        /// <summary>
        /// A class rather than an enum, so it has no named values to switch on; its only static
        /// member is the null field below.
        /// </summary>
        internal static readonly MenuItemType pathAvailable;
        #endregion Life Time
    }
    internal sealed class MenuLayout
    {
        #region Life Time
        protected internal static readonly MenuLayout pathAvailable;
        #endregion Life Time
    }
    internal sealed class MethodProvider
    {
        #region Life Time
        protected internal static readonly MethodProvider pathAvailable;
        #endregion Life Time
    }
    internal sealed class NetworkHelper 
    {
        #region Life Time
        internal static readonly NetworkHelper pathAvailable;
        #endregion Life Time
    }
    internal sealed class NodeSerializer
    {
        #region Life Time
        protected internal static readonly NodeSerializer pathAvailable;
        #endregion Life Time
    }
    /// <summary>
    /// Offers no Push or Pop and no storage, so it has no last-in-first-out behavior of its own.
    /// </summary>
    internal sealed class OptionsStack 
    {
        #region Life Time
        internal static readonly OptionsStack pathAvailable;
        #endregion Life Time
    }
    internal sealed class OutlineEditor
    {
        #region Life Time
        protected internal static readonly OutlineEditor pathAvailable;
        #endregion Life Time
    }
    internal sealed class OutlineManager 
    {
        #region Life Time
        internal static readonly OutlineManager pathAvailable;
        #endregion Life Time
    }
    internal sealed class PackageConverter
    {
        #region Life Time
        protected internal static readonly PackageConverter pathAvailable;
        #endregion Life Time
    }
    internal sealed class PackageProvider
    {
        #region Life Time
        protected internal static readonly PackageProvider pathAvailable;
        #endregion Life Time
    }
    /// <summary>
    /// Not abstract, so new PageSite() compiles anywhere in the assembly and produces an object
    /// with no state.
    /// </summary>
    internal sealed class PageSite 
    {
        #region Life Time
        internal static readonly PageSite pathAvailable;
        #endregion Life Time
    }
    internal sealed class PaneProvider
    {
        #region Life Time
        protected internal static readonly PaneProvider pathAvailable;
        #endregion Life Time
    }
    internal sealed class PartitionSettings 
    {
        #region Life Time
        internal static readonly PartitionSettings pathAvailable;
        #endregion Life Time
    }
    internal sealed class PluginEditor
    {
        #region Life Time
        protected internal static readonly PluginEditor pathAvailable;
        #endregion Life Time
    }
    /// <summary>
    /// Like the other classes here whose names end in Attribute, it does not derive from
    /// System.Attribute, so reflection calls such as GetCustomAttributes never return it.
    /// </summary>
    internal sealed class ReferenceAttribute 
    {
        #region Life Time
        internal static readonly ReferenceAttribute pathAvailable;
        #endregion Life Time
    }
    internal sealed class ServerDesigner
    {
        #region Life Time
        protected internal static readonly ServerDesigner pathAvailable;
        #endregion Life Time
    }
    internal sealed class ServerOptions 
    {
        #region Life Time
        internal static readonly ServerOptions pathAvailable;
        #endregion Life Time
    }
    internal sealed class SolutionDesigner
    {
        #region Life Time
        protected internal static readonly SolutionDesigner pathAvailable;
        #endregion Life Time
    }
    internal sealed class SolutionType
    {
        #region Life Time
        protected internal static readonly SolutionType pathAvailable;
        #endregion Life Time
    }
    internal sealed class StoreDesigner 
    {
        #region Life Time
        internal static readonly StoreDesigner pathAvailable;
        #endregion Life Time
    }
    internal sealed class StreamAttribute 
    {
        #region Life Time
        internal static readonly StreamAttribute pathAvailable;
        #endregion Life Time
    }
    internal sealed class StubStack
    {
        #region Life Time
        protected internal static readonly StubStack pathAvailable;
        #endregion Life Time
    }
    internal sealed class SymbolToken
    {
        #region Life Time
        protected internal static readonly SymbolToken pathAvailable;
        #endregion Life Time
    }
    internal sealed class TextFileAttribute 
    {
        #region Life Time
        internal static readonly TextFileAttribute pathAvailable;
        #endregion Life Time
    }
    internal sealed class ToolbarDesigner
    {
        #region Life Time
        protected internal static readonly ToolbarDesigner pathAvailable;
        #endregion Life Time
    }
    internal sealed class ToolbarInvoker 
    {
        #region Life Time
        internal static readonly ToolbarInvoker pathAvailable;
        #endregion Life Time
    }
    internal sealed class ToolboxDesigner
    {
        #region Life Time
        protected internal static readonly ToolboxDesigner pathAvailable;
        #endregion Life Time
    }
    internal sealed class ToolboxInfo
    {
        #region Life Time
        protected internal static readonly ToolboxInfo pathAvailable;
        #endregion Life Time
    }
    /// <summary>
    /// Contains no static helper methods, so a call of the form VectorHelper.Something can only
    /// reach pathAvailable.
    /// </summary>
    internal sealed class VectorHelper 
    {
        #region Life Time
        internal static readonly VectorHelper pathAvailable;
        #endregion Life Time
    }
    internal sealed class ViewConverter 
    {
        #region Life Time
        internal static readonly ViewConverter pathAvailable;
        #endregion Life Time
    }
    internal sealed class WindowSite 
    {
        #region Life Time
        internal static readonly WindowSite pathAvailable;
        #endregion Life Time
    }
    internal sealed class WindowTable 
    {
        #region Life Time
        internal static readonly WindowTable pathAvailable;
        #endregion Life Time
    }
    /// <summary>
    /// Being internal and sealed, it is invisible outside this assembly and cannot be extended
    /// there, so changing it affects only code compiled alongside it.
    /// </summary>
    internal sealed class XmlFileAttribute
    {
        #region Life Time
        /// <summary>
        /// Reads as null; code that needs an XmlFileAttribute instance must construct one with new,
        /// since this field offers none.
        /// </summary>
        protected internal static readonly XmlFileAttribute pathAvailable;
        #endregion Life Time
    }
}
