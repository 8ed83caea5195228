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
  }
  /// <summary>
  /// Same pattern as ActionTable: only a static readonly self-typed field with no initializer.
  /// </summary>
  internal sealed class ActivityHelper
  {
    protected internal static readonly ActivityHelper parentCaption;
  }
  internal sealed class Aspect
  {
    protected internal static readonly Aspect parentCaption;
  }
  internal sealed class AspectEventArgs
  {
    protected internal static readonly AspectEventArgs parentCaption;
  }
  internal sealed class AssemblyInfo
  {
    protected internal static readonly AssemblyInfo parentCaption;
  }
  internal sealed class BookmarkSerializer
  {
    internal static readonly BookmarkSerializer parentCaption;
  }
  internal sealed class BuilderDictionary
  {
    internal static readonly BuilderDictionary parentCaption;
  }
  internal sealed class CommandDictionary
  {
    internal static readonly CommandDictionary parentCaption;
  }
  internal sealed class CommandSet
  {
    internal static readonly CommandSet parentCaption;
  }
  internal sealed class CommandType
  {
    internal static readonly CommandType parentCaption;
  }
  internal sealed class ComponentSettings
  {
    internal static readonly ComponentSettings parentCaption;
  }
  /// <summary>
  /// ConditionInfo supplies the invoker's lock object; the field here is declared but never set.
  /// </summary>
  internal sealed class ConditionInfo
  {
    internal static readonly ConditionInfo parentCaption;
  }
  internal sealed class ConditionList
  {
    internal static readonly ConditionList parentCaption;
  }
  /// <summary>
  /// The invoker's branch between the primary and fallback load paths is decided by a call on this
  /// type.
  /// </summary>
  internal sealed class ConnectionAttribute
  {
    internal static readonly ConnectionAttribute parentCaption;
  }
  internal sealed class ContextConverter
  {
    protected internal static readonly ContextConverter parentCaption;
  }
  internal sealed class ControlSettings
  {
    protected internal static readonly ControlSettings parentCaption;
  }
  internal sealed class DatabaseTree
  {
    protected internal static readonly DatabaseTree parentCaption;
  }
  /// <summary>
  /// This name matches System.IO.DirectoryInfo, but inside this namespace it refers to the sealed
  /// class here, which the invoker uses to obtain the loaded assembly.
  /// </summary>
  internal sealed class DirectoryInfo
  {
    internal static readonly DirectoryInfo parentCaption;
  }
  internal sealed class DirectoryInvoker
  {
    protected internal static readonly DirectoryInvoker parentCaption;
  }
  internal sealed class DockingPaneLoader
  {
    protected internal static readonly DockingPaneLoader parentCaption;
  }
  internal sealed class DriveStack
  {
    internal static readonly DriveStack parentCaption;
  }
  internal sealed class EditorEventArgs
  {
    protected internal static readonly EditorEventArgs parentCaption;
  }
  internal sealed class FormTable
  {
    internal static readonly FormTable parentCaption;
  }

  internal sealed class FunctionEventArgs
  {
    protected internal static readonly FunctionEventArgs parentCaption;
  }
  internal sealed class GroupDictionary
  {
    protected internal static readonly GroupDictionary parentCaption;
  }
  internal sealed class LineManager
  {
    protected internal static readonly LineManager parentCaption;
  }
  internal sealed class PackageLayout
  {
    protected internal static readonly PackageLayout parentCaption;
  }
  internal sealed class PageCollection
  {
    protected internal static readonly PageCollection parentCaption;
  }
  internal sealed class PageInvoker
  {
    internal static readonly PageInvoker parentCaption;
  }
  internal sealed class PartitionSerializer
  {
    internal static readonly PartitionSerializer parentCaption;
  }
  internal sealed class PartitionSettings
  {
    internal static readonly PartitionSettings parentCaption;
  }
  internal sealed class PathProvider
  {
    internal static readonly PathProvider parentCaption;
  }
  internal sealed class ProcessSet
  {
    protected internal static readonly ProcessSet parentCaption;
  }
  internal sealed class ProjectContext
  {
    internal static readonly ProjectContext parentCaption;
  }
  /// <summary>
  /// The invoker passes its lock object and lockTaken flag to this type when it acquires the guard.
  /// </summary>
  internal sealed class QueueConverter
  {
    internal static readonly QueueConverter parentCaption;
  }
  internal sealed class ResourceConverter
  {
    internal static readonly ResourceConverter parentCaption;
  }
  /// <summary>
  /// Provides the shared StringSource instance.
  /// </summary>
  internal sealed class StoreStream
  {
    internal static readonly StoreStream parentCaption;
  }
  internal sealed class ToolbarSerializer
  {
    internal static readonly ToolbarSerializer parentCaption;
  }
  internal sealed class VectorInvoker
  {
    protected internal static readonly VectorInvoker parentCaption;
  }
  internal sealed class VectorScope
  {
    protected internal static readonly VectorScope parentCaption;
  }
  internal sealed class XmlFile
  {
    protected internal static readonly XmlFile parentCaption;
  }
}
