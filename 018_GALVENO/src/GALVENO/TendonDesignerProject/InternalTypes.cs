/*
 * Declares sealed internal classes that each hold only a static readonly field named reasonID,
 * typed as the class itself and set to null. No class declares a constructor, static constructor
 * or other member, and none is partial, so every field stays null for the life of the process.
 * Instances can be made only through the implicit parameterless constructor.
 */
namespace GALVENO.Prestress.TendonDesignerProject
{
    internal sealed class ActivatorType
    {
        /// <summary>
        /// In a sealed class, protected internal gives nothing beyond internal, because no class
        /// can derive from it and only access from the same assembly remains.
        /// </summary>
        protected internal static readonly ActivatorType reasonID = null;
    }

    internal sealed class ActivityHelper
    {
        /// <summary>
        /// Code in this assembly can read the field but cannot assign it, since readonly allows
        /// assignment only in the declaration or a static constructor.
        /// </summary>
        internal static readonly ActivityHelper reasonID = null;
    }

    internal sealed class AddinQueue
    {
        internal static readonly AddinQueue reasonID = null;
    }

    internal sealed class BitmapStack
    {
        protected internal static readonly BitmapStack reasonID = null;
    }

    internal sealed class BookmarkTree
    {
        protected internal static readonly BookmarkTree reasonID = null;
    }

    internal sealed class BuilderFactory
    {
        internal static readonly BuilderFactory reasonID = null;
    }

    internal sealed class ClientEditor
    {
        protected internal static readonly ClientEditor reasonID = null;
    }

    internal sealed class ClientSite
    {
        internal static readonly ClientSite reasonID = null;
    }

    internal sealed class ContextLoader
    {
        protected internal static readonly ContextLoader reasonID = null;
    }

    internal sealed class ContextScope
    {
        internal static readonly ContextScope reasonID = null;
    }

    /// <summary>
    /// It has no collection behaviour: it implements no interface and holds no items.
    /// </summary>
    internal sealed class ControlCollection
    {
        internal static readonly ControlCollection reasonID = null;
    }

    internal sealed class ControlInvoker
    {
        protected internal static readonly ControlInvoker reasonID = null;
    }

    internal sealed class DeploymentHelper
    {
        protected internal static readonly DeploymentHelper reasonID = null;
    }

    internal sealed class DeploymentSet
    {
        protected internal static readonly DeploymentSet reasonID = null;
    }

    internal sealed class DialogSet
    {
        protected internal static readonly DialogSet reasonID = null;
    }

    internal sealed class DirectoryList
    {
        internal static readonly DirectoryList reasonID = null;
    }

    internal sealed class DiskSerializer
    {
        protected internal static readonly DiskSerializer reasonID = null;
    }

    internal sealed class DockingPaneDesigner
    {
        internal static readonly DockingPaneDesigner reasonID = null;
    }

    /// <summary>
    /// It does not derive from Attribute, so it cannot be applied as [DriveAttribute] to any
    /// declaration.
    /// </summary>
    internal sealed class DriveAttribute
    {
        internal static readonly DriveAttribute reasonID = null;
    }

    internal sealed class DriveDesigner
    {
        internal static readonly DriveDesigner reasonID = null;
    }

    internal sealed class DriveHelper
    {
        protected internal static readonly DriveHelper reasonID = null;
    }

    internal sealed class EditorSite
    {
        internal static readonly EditorSite reasonID = null;
    }

    internal sealed class EmulatorList
    {
        protected internal static readonly EmulatorList reasonID = null;
    }

    internal sealed class EmulatorQueue
    {
        protected internal static readonly EmulatorQueue reasonID = null;
    }

    internal sealed class FileStack
    {
        protected internal static readonly FileStack reasonID = null;
    }

    internal sealed class GroupInfo
    {
        internal static readonly GroupInfo reasonID = null;
    }

    internal sealed class IconContext
    {
        protected internal static readonly IconContext reasonID = null;
    }

    internal sealed class IconLayout
    {
        protected internal static readonly IconLayout reasonID = null;
    }

    internal sealed class ImageHelper
    {
        protected internal static readonly ImageHelper reasonID = null;
    }

    internal sealed class ImageInvoker
    {
        protected internal static readonly ImageInvoker reasonID = null;
    }

    internal sealed class ImageLayout
    {
        internal static readonly ImageLayout reasonID = null;
    }

    internal sealed class ImageSerializer
    {
        protected internal static readonly ImageSerializer reasonID = null;
    }

    internal sealed class LineConverter
    {
        internal static readonly LineConverter reasonID = null;
    }

    internal sealed class MemoryContext
    {
        internal static readonly MemoryContext reasonID = null;
    }

    internal sealed class NetworkProvider
    {
        internal static readonly NetworkProvider reasonID = null;
    }

    internal sealed class NetworkTable
    {
        protected internal static readonly NetworkTable reasonID = null;
    }

    /// <summary>
    /// Like DriveAttribute, it has no Attribute base class and cannot be used as an attribute.
    /// </summary>
    internal sealed class NodeAttribute
    {
        protected internal static readonly NodeAttribute reasonID = null;
    }

    internal sealed class NodeLoader
    {
        protected internal static readonly NodeLoader reasonID = null;
    }

    internal sealed class Options
    {
        internal static readonly Options reasonID = null;
    }

    internal sealed class OptionsToken
    {
        protected internal static readonly OptionsToken reasonID = null;
    }

    internal sealed class PackageHelper
    {
        protected internal static readonly PackageHelper reasonID = null;
    }

    internal sealed class PackageInvoker
    {
        internal static readonly PackageInvoker reasonID = null;
    }

    internal sealed class PackageQueue
    {
        protected internal static readonly PackageQueue reasonID = null;
    }

    internal sealed class Pane
    {
        protected internal static readonly Pane reasonID = null;
    }

    internal sealed class PaneInvoker
    {
        internal static readonly PaneInvoker reasonID = null;
    }

    internal sealed class PartitionFactory
    {
        internal static readonly PartitionFactory reasonID = null;
    }

    internal sealed class PartitionLoader
    {
        internal static readonly PartitionLoader reasonID = null;
    }

    internal sealed class PartitionToken
    {
        protected internal static readonly PartitionToken reasonID = null;
    }

    internal sealed class PathSerializer
    {
        internal static readonly PathSerializer reasonID = null;
    }

    internal sealed class PcitureLoader
    {
        internal static readonly PcitureLoader reasonID = null;
    }

    internal sealed class PluginService
    {
        protected internal static readonly PluginService reasonID = null;
    }

    internal sealed class PluginStream
    {
        protected internal static readonly PluginStream reasonID = null;
    }

    internal sealed class ProcessConverter
    {
        protected internal static readonly ProcessConverter reasonID = null;
    }

    /// <summary>
    /// It declares no base class, so it derives from object, not EventArgs, and it cannot serve as
    /// the argument type of an EventHandler&lt;T&gt;.
    /// </summary>
    internal sealed class ProjectEventArgs
    {
        protected internal static readonly ProjectEventArgs reasonID = null;
    }

    internal sealed class ProjectFactory
    {
        internal static readonly ProjectFactory reasonID = null;
    }

    internal sealed class ProjectScope
    {
        internal static readonly ProjectScope reasonID = null;
    }

    internal sealed class RegistryInvoker
    {
        protected internal static readonly RegistryInvoker reasonID = null;
    }

    internal sealed class ResourceQueue
    {
        internal static readonly ResourceQueue reasonID = null;
    }

    internal sealed class ServerStream
    {
        protected internal static readonly ServerStream reasonID = null;
    }

    internal sealed class StubInvoker
    {
        protected internal static readonly StubInvoker reasonID = null;
    }

    internal sealed class SymbolScope
    {
        protected internal static readonly SymbolScope reasonID = null;
    }

    internal sealed class TextFileScope
    {
        protected internal static readonly TextFileScope reasonID = null;
    }

    /// <summary>
    /// It has no Attribute base either, so attribute syntax cannot refer to it.
    /// </summary>
    internal sealed class ToolbarAttribute
    {
        internal static readonly ToolbarAttribute reasonID = null;
    }

    internal sealed class ToolbarDictionary
    {
        protected internal static readonly ToolbarDictionary reasonID = null;
    }

    internal sealed class ToolbarSet
    {
        internal static readonly ToolbarSet reasonID = null;
    }

    internal sealed class ToolboxLoader
    {
        internal static readonly ToolboxLoader reasonID = null;
    }

    internal sealed class TreeNodeContext
    {
        protected internal static readonly TreeNodeContext reasonID = null;
    }

    internal sealed class VectorConverter
    {
        protected internal static readonly VectorConverter reasonID = null;
    }

    internal sealed class VectorLayout
    {
        protected internal static readonly VectorLayout reasonID = null;
    }

    internal sealed class XmlFileTree
    {
        /// <summary>
        /// Reading reasonID on this class or any other class here runs only the field initializer,
        /// so a test such as XmlFileTree.reasonID == null is true in every case.
        /// </summary>
        internal static readonly XmlFileTree reasonID = null;
    }
}
