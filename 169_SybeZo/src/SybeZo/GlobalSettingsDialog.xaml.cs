/*
 * Declares internal sealed classes in the SybeZo namespace, grouped by the name stems Toolbar,
 * Toolbox, TreeNode, Vector, View, Window and XmlFile. Each class declares one static readonly
 * field of its own type named activeQuery, and ToolbarOptions adds a second one, activeData. No
 * field has an initializer and no class has a static constructor, so every one of these fields
 * holds null for the life of the process. The classes declare no methods and share no state, so no
 * call order applies to them. Their bare names take precedence inside SybeZo over same-named
 * imported types.
 */
namespace SybeZo
{
    /// <summary>
    /// Sealed with no declared constructor, so C# supplies a parameterless one and new
    /// ToolbarCollection() compiles inside this assembly; such an instance has no instance state
    /// and is never the value of activeQuery.
    /// </summary>
    internal sealed class ToolbarCollection
    {
        /// <summary>
        /// Static readonly with no initializer, so it takes the reference default null; with no
        /// static constructor in the class nothing can assign it afterwards, and
        /// ToolbarCollection.activeQuery.ToString() would throw NullReferenceException.
        /// </summary>
        internal static readonly ToolbarCollection activeQuery;
    }

    /// <summary>
    /// Turning this into a static class would not compile, because a static class cannot be used as
    /// a field type and activeQuery is declared with type ToolbarDesigner; the same holds for every
    /// class here.
    /// </summary>
    internal sealed class ToolbarDesigner
    {
        /// <summary>
        /// No static constructor exists, so initializing ToolbarDesigner runs no code; concurrent
        /// reads of activeQuery need no locking and all see null, since nothing ever writes the
        /// field.
        /// </summary>
        internal static readonly ToolbarDesigner activeQuery;
    }

    internal sealed class ToolbarEditor
    {
        internal static readonly ToolbarEditor activeQuery;
    }

    internal sealed class ToolbarInfo
    {
        /// <summary>
        /// protected internal gives the same reach as plain internal here: ToolbarInfo is sealed,
        /// so no derived type can use the protected half, and the field is readable from any code
        /// in this assembly.
        /// </summary>
        protected internal static readonly ToolbarInfo activeQuery;
    }

    internal sealed class ToolbarInvoker
    {
        protected internal static readonly ToolbarInvoker activeQuery;
    }

    internal sealed class ToolbarLayout
    {
        protected internal static readonly ToolbarLayout activeQuery;
    }

    internal sealed class ToolbarList
    {
        /// <summary>
        /// Despite the List suffix the type implements no collection interface and has no
        /// GetEnumerator, so foreach over ToolbarList.activeQuery does not compile even before the
        /// null would matter.
        /// </summary>
        internal static readonly ToolbarList activeQuery;
    }

    internal sealed class ToolbarLoader
    {
        protected internal static readonly ToolbarLoader activeQuery;
    }

    internal sealed class ToolbarManager
    {
        protected internal static readonly ToolbarManager activeQuery;
    }

    internal sealed class ToolbarOptions
    {
        /// <summary>
        /// activeQuery and activeData differ only in declared access, protected internal versus
        /// internal, and because the class is sealed both end up reachable from the whole assembly.
        /// </summary>
        protected internal static readonly ToolbarOptions activeQuery;
        /// <summary>
        /// The only second field among these classes; both fields are null, so
        /// ToolbarOptions.activeQuery == ToolbarOptions.activeData evaluates to true by reference
        /// equality even though they are separate fields.
        /// </summary>
        internal static readonly ToolbarOptions activeData;
    }

    internal sealed class ToolbarProvider
    {
        internal static readonly ToolbarProvider activeQuery;
    }

    internal sealed class ToolbarQueue
    {
        /// <summary>
        /// No Enqueue or Dequeue exists; the only declared member is the null activeQuery field, so
        /// ToolbarQueue cannot buffer or order anything.
        /// </summary>
        internal static readonly ToolbarQueue activeQuery;
    }

    internal sealed class ToolbarResolver
    {
        internal static readonly ToolbarResolver activeQuery;
    }

    internal sealed class ToolbarScope
    {
        internal static readonly ToolbarScope activeQuery;
    }

    /// <summary>
    /// Exposes no operations, so ToolbarService.activeQuery offers nothing to call; a caller that
    /// dereferences it without a null check fails with NullReferenceException.
    /// </summary>
    internal sealed class ToolbarService
    {
        internal static readonly ToolbarService activeQuery;
    }

    internal sealed class ToolbarSet
    {
        protected internal static readonly ToolbarSet activeQuery;
    }

    internal sealed class ToolbarSite
    {
        protected internal static readonly ToolbarSite activeQuery;
    }

    internal sealed class ToolbarStack
    {
        internal static readonly ToolbarStack activeQuery;
    }

    internal sealed class ToolbarToken
    {
        protected internal static readonly ToolbarToken activeQuery;
    }

    internal sealed class ToolbarTree
    {
        /// <summary>
        /// ToolbarTree declares no node, parent or child members, so no hierarchy can be built from
        /// it or walked through activeQuery.
        /// </summary>
        internal static readonly ToolbarTree activeQuery;
    }

    /// <summary>
    /// Not derived from System.Attribute, so it cannot be applied to code as [Toolbox] or
    /// [ToolboxAttribute]; such usage does not compile, because attribute syntax requires an
    /// Attribute subclass.
    /// </summary>
    internal sealed class ToolboxAttribute
    {
        internal static readonly ToolboxAttribute activeQuery;
    }

    internal sealed class ToolboxContext
    {
        protected internal static readonly ToolboxContext activeQuery;
    }

    internal sealed class ToolboxDictionary
    {
        internal static readonly ToolboxDictionary activeQuery;
    }

    internal sealed class ToolboxEditor
    {
        internal static readonly ToolboxEditor activeQuery;
    }

    /// <summary>
    /// Does not derive from System.EventArgs, so an instance cannot be passed where an EventArgs
    /// parameter is expected, such as the second argument of an EventHandler.
    /// </summary>
    internal sealed class ToolboxEventArgs
    {
        protected internal static readonly ToolboxEventArgs activeQuery;
    }

    internal sealed class ToolboxInfo
    {
        internal static readonly ToolboxInfo activeQuery;
    }

    internal sealed class ToolboxInvoker
    {
        protected internal static readonly ToolboxInvoker activeQuery;
    }

    internal sealed class ToolboxLayout
    {
        internal static readonly ToolboxLayout activeQuery;
    }

    internal sealed class ToolboxLoader
    {
        internal static readonly ToolboxLoader activeQuery;
    }

    internal sealed class ToolboxManager
    {
        internal static readonly ToolboxManager activeQuery;
    }

    internal sealed class ToolboxOptions
    {
        protected internal static readonly ToolboxOptions activeQuery;
    }

    internal sealed class ToolboxProvider
    {
        internal static readonly ToolboxProvider activeQuery;
    }

    internal sealed class ToolboxResolver
    {
        internal static readonly ToolboxResolver activeQuery;
    }

    internal sealed class ToolboxSerializer
    {
        internal static readonly ToolboxSerializer activeQuery;
    }

    internal sealed class ToolboxService
    {
        internal static readonly ToolboxService activeQuery;
    }

    internal sealed class ToolboxSet
    {
        protected internal static readonly ToolboxSet activeQuery;
    }

    /// <summary>
    /// Carries no setting values; code that reads ToolboxSettings.activeQuery for configuration
    /// receives null and has to supply its own defaults.
    /// </summary>
    internal sealed class ToolboxSettings
    {
        protected internal static readonly ToolboxSettings activeQuery;
    }

    internal sealed class ToolboxSite
    {
        internal static readonly ToolboxSite activeQuery;
    }

    /// <summary>
    /// Not a System.IO.Stream subclass and not IDisposable, so it has no Read or Write and cannot
    /// appear in a using statement or be passed where a Stream is expected.
    /// </summary>
    internal sealed class ToolboxStream
    {
        internal static readonly ToolboxStream activeQuery;
    }

    internal sealed class ToolboxTable
    {
        internal static readonly ToolboxTable activeQuery;
    }

    internal sealed class ToolboxTree
    {
        internal static readonly ToolboxTree activeQuery;
    }

    /// <summary>
    /// Unrelated to System.Type: typeof(ToolboxType) yields the System.Type describing this class,
    /// while ToolboxType.activeQuery yields null.
    /// </summary>
    internal sealed class ToolboxType
    {
        internal static readonly ToolboxType activeQuery;
    }

    /// <summary>
    /// Inside SybeZo, the bare name TreeNode resolves to this empty type rather than any imported
    /// TreeNode. This type has no members beyond the null activeQuery field.
    /// </summary>
    internal sealed class TreeNode
    {
        /// <summary>
        /// The is operator returns false for a null reference, so TreeNode.activeQuery is TreeNode
        /// evaluates to false even though the field's declared type matches exactly.
        /// </summary>
        internal static readonly TreeNode activeQuery;
    }

    /// <summary>
    /// Holds no TreeNode references; the only tie between TreeNodeCollection and TreeNode is the
    /// shared name stem, and neither refers to the other.
    /// </summary>
    internal sealed class TreeNodeCollection
    {
        protected internal static readonly TreeNodeCollection activeQuery;
    }

    internal sealed class TreeNodeConverter
    {
        internal static readonly TreeNodeConverter activeQuery;
    }

    internal sealed class TreeNodeDictionary
    {
        /// <summary>
        /// Has no indexer or key lookup, so an expression such as
        /// TreeNodeDictionary.activeQuery[key] fails at compile time, independently of the field
        /// being null.
        /// </summary>
        protected internal static readonly TreeNodeDictionary activeQuery;
    }

    internal sealed class TreeNodeEditor
    {
        internal static readonly TreeNodeEditor activeQuery;
    }

    internal sealed class TreeNodeEventArgs
    {
        internal static readonly TreeNodeEventArgs activeQuery;
    }

    internal sealed class TreeNodeHelper
    {
        protected internal static readonly TreeNodeHelper activeQuery;
    }

    internal sealed class TreeNodeInfo
    {
        internal static readonly TreeNodeInfo activeQuery;
    }

    internal sealed class TreeNodeInvoker
    {
        protected internal static readonly TreeNodeInvoker activeQuery;
    }

    internal sealed class TreeNodeList
    {
        internal static readonly TreeNodeList activeQuery;
    }

    internal sealed class TreeNodeLoader
    {
        internal static readonly TreeNodeLoader activeQuery;
    }

    /// <summary>
    /// With no instance fields, two objects made by new TreeNodeManager() differ only by reference
    /// identity, so the default Equals inherited from object reports them unequal.
    /// </summary>
    internal sealed class TreeNodeManager
    {
        internal static readonly TreeNodeManager activeQuery;
    }

    internal sealed class TreeNodeProvider
    {
        protected internal static readonly TreeNodeProvider activeQuery;
    }

    internal sealed class TreeNodeResolver
    {
        protected internal static readonly TreeNodeResolver activeQuery;
    }

    internal sealed class TreeNodeScope
    {
        internal static readonly TreeNodeScope activeQuery;
    }

    internal sealed class TreeNodeSerializer
    {
        internal static readonly TreeNodeSerializer activeQuery;
    }

    internal sealed class TreeNodeService
    {
        internal static readonly TreeNodeService activeQuery;
    }

    internal sealed class TreeNodeSet
    {
        protected internal static readonly TreeNodeSet activeQuery;
    }

    internal sealed class TreeNodeSettings
    {
        protected internal static readonly TreeNodeSettings activeQuery;
    }

    internal sealed class TreeNodeSite
    {
        protected internal static readonly TreeNodeSite activeQuery;
    }

    internal sealed class TreeNodeStack
    {
        internal static readonly TreeNodeStack activeQuery;
    }

    internal sealed class TreeNodeStream
    {
        protected internal static readonly TreeNodeStream activeQuery;
    }

    internal sealed class TreeNodeToken
    {
        internal static readonly TreeNodeToken activeQuery;
    }

    internal sealed class TreeNodeTree
    {
        protected internal static readonly TreeNodeTree activeQuery;
    }

    internal sealed class TreeNodeType
    {
        protected internal static readonly TreeNodeType activeQuery;
    }

    /// <summary>
    /// This Vector is a separate type in the SybeZo namespace. Inside this namespace, the bare
    /// name Vector resolves to this type before any imported type with the same name, such as
    /// System.Windows.Vector.
    /// </summary>
    internal sealed class Vector
    {
        /// <summary>
        /// This Vector is a reference type with no coordinates, so Vector.activeQuery is null
        /// rather than a zero-length vector, which is what the struct System.Windows.Vector
        /// defaults to.
        /// </summary>
        protected internal static readonly Vector activeQuery;
    }

    internal sealed class VectorCollection
    {
        internal static readonly VectorCollection activeQuery;
    }

    internal sealed class VectorConverter
    {
        internal static readonly VectorConverter activeQuery;
    }

    internal sealed class VectorDesigner
    {
        internal static readonly VectorDesigner activeQuery;
    }

    internal sealed class VectorDictionary
    {
        internal static readonly VectorDictionary activeQuery;
    }

    internal sealed class VectorEventArgs
    {
        protected internal static readonly VectorEventArgs activeQuery;
    }

    /// <summary>
    /// Declares no creation method, so VectorFactory produces nothing; the implicit parameterless
    /// constructor lets any code in the assembly write new Vector() directly instead.
    /// </summary>
    internal sealed class VectorFactory
    {
        protected internal static readonly VectorFactory activeQuery;
    }

    internal sealed class VectorHelper
    {
        protected internal static readonly VectorHelper activeQuery;
    }

    internal sealed class VectorInfo
    {
        protected internal static readonly VectorInfo activeQuery;
    }

    internal sealed class VectorInvoker
    {
        protected internal static readonly VectorInvoker activeQuery;
    }

    internal sealed class VectorList
    {
        protected internal static readonly VectorList activeQuery;
    }

    internal sealed class VectorLoader
    {
        protected internal static readonly VectorLoader activeQuery;
    }

    internal sealed class VectorQueue
    {
        protected internal static readonly VectorQueue activeQuery;
    }

    internal sealed class VectorScope
    {
        protected internal static readonly VectorScope activeQuery;
    }

    internal sealed class VectorSerializer
    {
        protected internal static readonly VectorSerializer activeQuery;
    }

    internal sealed class VectorService
    {
        internal static readonly VectorService activeQuery;
    }

    internal sealed class VectorSet
    {
        internal static readonly VectorSet activeQuery;
    }

    internal sealed class VectorSettings
    {
        internal static readonly VectorSettings activeQuery;
    }

    internal sealed class VectorSite
    {
        protected internal static readonly VectorSite activeQuery;
    }

    internal sealed class VectorStack
    {
        internal static readonly VectorStack activeQuery;
    }

    internal sealed class VectorStream
    {
        protected internal static readonly VectorStream activeQuery;
    }

    internal sealed class VectorTable
    {
        internal static readonly VectorTable activeQuery;
    }

    internal sealed class VectorToken
    {
        protected internal static readonly VectorToken activeQuery;
    }

    internal sealed class VectorTree
    {
        protected internal static readonly VectorTree activeQuery;
    }

    /// <summary>
    /// Inside SybeZo, the bare name View resolves to this empty type. Code here that needs
    /// another type named View must qualify it by namespace.
    /// </summary>
    internal sealed class View
    {
        /// <summary>
        /// Removing this View class would change what the bare name View means elsewhere in SybeZo,
        /// since same-named types imported through using directives could then be found instead.
        /// </summary>
        internal static readonly View activeQuery;
    }

    /// <summary>
    /// Like ToolboxAttribute, this class has no System.Attribute base, so it cannot decorate types
    /// or members.
    /// </summary>
    internal sealed class ViewAttribute
    {
        internal static readonly ViewAttribute activeQuery;
    }

    internal sealed class ViewContext
    {
        internal static readonly ViewContext activeQuery;
    }

    internal sealed class ViewConverter
    {
        protected internal static readonly ViewConverter activeQuery;
    }

    internal sealed class ViewDesigner
    {
        protected internal static readonly ViewDesigner activeQuery;
    }

    internal sealed class ViewDictionary
    {
        internal static readonly ViewDictionary activeQuery;
    }

    internal sealed class ViewEditor
    {
        protected internal static readonly ViewEditor activeQuery;
    }

    internal sealed class ViewInfo
    {
        protected internal static readonly ViewInfo activeQuery;
    }

    internal sealed class ViewInvoker
    {
        internal static readonly ViewInvoker activeQuery;
    }

    internal sealed class ViewList
    {
        protected internal static readonly ViewList activeQuery;
    }

    internal sealed class ViewLoader
    {
        internal static readonly ViewLoader activeQuery;
    }

    internal sealed class ViewManager
    {
        protected internal static readonly ViewManager activeQuery;
    }

    internal sealed class ViewScope
    {
        internal static readonly ViewScope activeQuery;
    }

    internal sealed class ViewService
    {
        protected internal static readonly ViewService activeQuery;
    }

    internal sealed class ViewSet
    {
        protected internal static readonly ViewSet activeQuery;
    }

    internal sealed class ViewSettings
    {
        internal static readonly ViewSettings activeQuery;
    }

    internal sealed class ViewStack
    {
        protected internal static readonly ViewStack activeQuery;
    }

    internal sealed class ViewStream
    {
        internal static readonly ViewStream activeQuery;
    }

    internal sealed class ViewTable
    {
        internal static readonly ViewTable activeQuery;
    }

    internal sealed class ViewToken
    {
        protected internal static readonly ViewToken activeQuery;
    }

    internal sealed class ViewTree
    {
        internal static readonly ViewTree activeQuery;
    }

    /// <summary>
    /// ViewType has no relation to System.Type or to the View class; its single field is a null
    /// ViewType reference.
    /// </summary>
    internal sealed class ViewType
    {
        internal static readonly ViewType activeQuery;
    }

    /// <summary>
    /// No class named plain Window exists in SybeZo, and none named plain Toolbar or Toolbox, so
    /// unlike TreeNode, Vector, View and XmlFile those bare names are not taken over by this code.
    /// </summary>
    internal sealed class WindowContext
    {
        protected internal static readonly WindowContext activeQuery;
    }

    internal sealed class WindowConverter
    {
        protected internal static readonly WindowConverter activeQuery;
    }

    internal sealed class WindowDesigner
    {
        internal static readonly WindowDesigner activeQuery;
    }

    internal sealed class WindowHelper
    {
        protected internal static readonly WindowHelper activeQuery;
    }

    internal sealed class WindowInfo
    {
        protected internal static readonly WindowInfo activeQuery;
    }

    internal sealed class WindowInvoker
    {
        protected internal static readonly WindowInvoker activeQuery;
    }

    internal sealed class WindowLayout
    {
        internal static readonly WindowLayout activeQuery;
    }

    internal sealed class WindowList
    {
        /// <summary>
        /// Typed as WindowList, not as a list of windows; WindowList.activeQuery.Count does not
        /// compile because the class declares no Count.
        /// </summary>
        internal static readonly WindowList activeQuery;
    }

    internal sealed class WindowOptions
    {
        internal static readonly WindowOptions activeQuery;
    }

    internal sealed class WindowProvider
    {
        internal static readonly WindowProvider activeQuery;
    }

    internal sealed class WindowQueue
    {
        protected internal static readonly WindowQueue activeQuery;
    }

    internal sealed class WindowResolver
    {
        protected internal static readonly WindowResolver activeQuery;
    }

    internal sealed class WindowScope
    {
        internal static readonly WindowScope activeQuery;
    }

    internal sealed class WindowService
    {
        protected internal static readonly WindowService activeQuery;
    }

    internal sealed class WindowSet
    {
        protected internal static readonly WindowSet activeQuery;
    }

    internal sealed class WindowStack
    {
        protected internal static readonly WindowStack activeQuery;
    }

    internal sealed class WindowToken
    {
        protected internal static readonly WindowToken activeQuery;
    }

    internal sealed class WindowTree
    {
        protected internal static readonly WindowTree activeQuery;
    }

    /// <summary>
    /// XmlFile declares no path, document or stream, so inside SybeZo the bare name XmlFile refers
    /// to a type that performs no XML reading or file access.
    /// </summary>
    internal sealed class XmlFile
    {
        /// <summary>
        /// A null reference like the other activeQuery fields, so XmlFile.activeQuery.GetType()
        /// throws NullReferenceException rather than reporting XmlFile.
        /// </summary>
        internal static readonly XmlFile activeQuery;
    }

    internal sealed class XmlFileCollection
    {
        protected internal static readonly XmlFileCollection activeQuery;
    }

    internal sealed class XmlFileContext
    {
        protected internal static readonly XmlFileContext activeQuery;
    }

    internal sealed class XmlFileConverter
    {
        protected internal static readonly XmlFileConverter activeQuery;
    }

    internal sealed class XmlFileDesigner
    {
        protected internal static readonly XmlFileDesigner activeQuery;
    }

    internal sealed class XmlFileEditor
    {
        internal static readonly XmlFileEditor activeQuery;
    }

    internal sealed class XmlFileFactory
    {
        internal static readonly XmlFileFactory activeQuery;
    }

    internal sealed class XmlFileHelper
    {
        protected internal static readonly XmlFileHelper activeQuery;
    }

    internal sealed class XmlFileInfo
    {
        protected internal static readonly XmlFileInfo activeQuery;
    }

    internal sealed class XmlFileInvoker
    {
        internal static readonly XmlFileInvoker activeQuery;
    }

    internal sealed class XmlFileLoader
    {
        protected internal static readonly XmlFileLoader activeQuery;
    }

    internal sealed class XmlFileManager
    {
        internal static readonly XmlFileManager activeQuery;
    }

    internal sealed class XmlFileOptions
    {
        protected internal static readonly XmlFileOptions activeQuery;
    }

    internal sealed class XmlFileProvider
    {
        protected internal static readonly XmlFileProvider activeQuery;
    }

    internal sealed class XmlFileQueue
    {
        protected internal static readonly XmlFileQueue activeQuery;
    }

    internal sealed class XmlFileResolver
    {
        protected internal static readonly XmlFileResolver activeQuery;
    }

    internal sealed class XmlFileScope
    {
        internal static readonly XmlFileScope activeQuery;
    }

    /// <summary>
    /// Neither derives from nor wraps System.Xml.Serialization.XmlSerializer; the class declares no
    /// member that reads or writes XML.
    /// </summary>
    internal sealed class XmlFileSerializer
    {
        protected internal static readonly XmlFileSerializer activeQuery;
    }

    internal sealed class XmlFileService
    {
        internal static readonly XmlFileService activeQuery;
    }

    internal sealed class XmlFileSettings
    {
        internal static readonly XmlFileSettings activeQuery;
    }

    internal sealed class XmlFileSite
    {
        protected internal static readonly XmlFileSite activeQuery;
    }

    internal sealed class XmlFileStream
    {
        protected internal static readonly XmlFileStream activeQuery;
    }

    internal sealed class XmlFileToken
    {
        internal static readonly XmlFileToken activeQuery;
    }

    internal sealed class XmlFileTree
    {
        protected internal static readonly XmlFileTree activeQuery;
    }

    internal sealed class XmlFileType
    {
        /// <summary>
        /// A static readonly field can be assigned only in its own initializer or in the static
        /// constructor of XmlFileType, so giving activeQuery a value means adding one of those to
        /// this class; assignments from any other code do not compile.
        /// </summary>
        protected internal static readonly XmlFileType activeQuery;
    }
}
