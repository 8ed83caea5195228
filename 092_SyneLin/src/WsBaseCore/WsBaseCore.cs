/*
 * Declares, inside SyneLin.WsBaseCore, a long run of internal sealed classes that each hold
 * nothing but one static readonly field typed as the class itself, plus seven uint-based
 * enumerations whose numbers are fixed either explicitly or by counting up from the previous
 * member. No class declares a constructor, method or instance field, and no field has an
 * initializer or a static constructor, so every nameAvailable field reads as null. The types share
 * no state and need no call order; they relate only by living in the same namespace and assembly.
 * Because every declaration is internal, none of it is reachable from outside this assembly.
 */
using System;
using System.Reflection;
using System.IO;
using Microsoft.Win32;

namespace SyneLin.WsBaseCore
{
  #region CommandFactory invoke
  /// <summary>
  /// With no constructor declared, C# supplies a public parameterless one, but the internal class
  /// limits new CommandFactory() to code in this assembly, and the resulting object carries no
  /// data.
  /// </summary>
  internal sealed class CommandFactory
  {
    /// <summary>
    /// Nothing in CommandFactory assigns this field, and readonly forbids assignment anywhere
    /// except a static initializer or static constructor of this class, so it stays null;
    /// dereferencing it throws NullReferenceException.
    /// </summary>
    internal static readonly CommandFactory nameAvailable;
  }
  internal sealed class CommandType
  {
    /// <summary>
    /// In a sealed class no subclass can exist, so protected internal grants exactly the reach of
    /// plain internal; this field and the internal one in CommandFactory are visible to the same
    /// code.
    /// </summary>
    protected internal static readonly CommandType nameAvailable;
  }
  internal sealed class ComponentType
  {
    protected internal static readonly ComponentType nameAvailable;
  }
  internal sealed class ConditionAttribute
  {
    /// <summary>
    /// Despite the Attribute suffix, this class derives only from object, not System.Attribute, so
    /// it cannot be applied with [Condition] bracket syntax; the same holds for QueueAttribute and
    /// PackageAttribute below.
    /// </summary>
    internal static readonly ConditionAttribute nameAvailable;
  }
  internal sealed class ConfigConverter
  {
    protected internal static readonly ConfigConverter nameAvailable;
  }
  internal sealed class ConnectionDictionary
  {
    protected internal static readonly ConnectionDictionary nameAvailable;
  }
  #endregion
  #region ControlDesigner action
  /// <summary>
  /// None is 0, so default(ControlAttribute) and any unset field of this type read as None; casting
  /// any uint other than 0 or 1 gives an unnamed value without raising an error.
  /// </summary>
  internal enum ControlAttribute : uint { None = 0, WholeChain = 1 }
  internal sealed class ControlDesigner
  {
    internal static readonly ControlDesigner nameAvailable;
  }
  internal sealed class ControlLoader
  {
    protected internal static readonly ControlLoader nameAvailable;
  }
  #endregion
  #region DatabaseTree action
  internal sealed class DatabaseLayout
  {
    protected internal static readonly DatabaseLayout nameAvailable;
  }
  internal sealed class DatabaseSettings
  {
    protected internal static readonly DatabaseSettings nameAvailable;
  }
  internal sealed class DatabaseType
  {
    protected internal static readonly DatabaseType nameAvailable;
  }
  #endregion
  #region DeploymentManager events
  internal sealed class DeploymentManager
  {
    /// <summary>
    /// A static field may be typed as its own enclosing class because it holds a reference, not an
    /// embedded copy, so the declaration does not nest without end.
    /// </summary>
    internal static readonly DeploymentManager nameAvailable;
  }
  #endregion
  #region DirectoryResolver settings
  internal sealed class DirectoryResolver
  {
    internal static readonly DirectoryResolver nameAvailable;
  }
  #endregion
  #region DiskConverter layout
  internal sealed class DiskConverter
  {
    protected internal static readonly DiskConverter nameAvailable;
  }
  internal sealed class DiskSet
  {
    internal static readonly DiskSet nameAvailable;
  }
  /// <summary>
  /// Marked [Flags] with each member a distinct single bit, so members combine with |:
  /// UseIe4TrustFlag | RevocationCheckChain gives 0x41, and ToString renders it as
  /// "UseIe4TrustFlag, RevocationCheckChain". No member uses bit 0x8, and none is zero, so
  /// default(DomainLoader) has no name and prints as "0".
  /// </summary>
  [Flags]
  internal enum DomainLoader : uint
  {
    UseIe4TrustFlag = 0x1,
    NoIe4ChainFlag = 0x2,
    NoPolicyUsageFlag = 0x4,
    /// <summary>
    /// The four revocation members take bits 0x10 through 0x80; the type does not make them
    /// exclusive, so RevocationCheckNone | RevocationCheckChain (0x50) can be formed like any other
    /// combination.
    /// </summary>
    RevocationCheckNone = 0x10,
    RevocationCheckEndCert = 0x20,
    RevocationCheckChain = 0x40,
    RevocationCheckChainExcludeRoot = 0x80,
    SaferFlag = 0x100,
    HashOnlyFlag = 0x200,
    UseDefaultOsverCheck = 0x400,
    LifetimeSigningFlag = 0x800,
    CacheOnlyUrlRetrieval = 0x1000,
    /// <summary>
    /// Highest member; ORing all thirteen members gives 0x3FF7 (0x7 + 0xF0 + 0xF00 + 0x3000), far
    /// inside the uint range.
    /// </summary>
    DisableMD2andMD4 = 0x2000
  }
  #endregion
  #region DriveCollection settings
  internal sealed class DriveCollection
  {
    protected internal static readonly DriveCollection nameAvailable;
  }
  #endregion
  #region EditorLayout settings
  internal sealed class EditorLayout
  {
    internal static readonly EditorLayout nameAvailable;
  }
  /// <summary>
  /// Every class names its field nameAvailable without clashing, because static members are scoped
  /// to their class, so each access is qualified, as in EditorInvoker.nameAvailable.
  /// </summary>
  internal sealed class EditorInvoker
  {
    internal static readonly EditorInvoker nameAvailable;
  }
  internal sealed class EditorToken
  {
    internal static readonly EditorToken nameAvailable;
  }
  #endregion
  #region EmulatorStack functions
  internal sealed class EmulatorStack
  {
    internal static readonly EmulatorStack nameAvailable;
  }
  #endregion
  #region FileFactory processing
  internal sealed class FileFactory
  {
    /// <summary>
    /// With no instance fields, two FileFactory objects differ only by identity: Equals and
    /// GetHashCode come from object and compare by reference.
    /// </summary>
    protected internal static readonly FileFactory nameAvailable;
  }
  #endregion
  #region FileInvoker class
  internal sealed class FileInvoker
  {
    internal static readonly FileInvoker nameAvailable;
  }
  #endregion
  #region FormDesigner layout
  internal sealed class FormDesigner
  {
    protected internal static readonly FormDesigner nameAvailable;
  }
  internal sealed class FormQueue
  {
    protected internal static readonly FormQueue nameAvailable;
  }
  internal sealed class FormService
  {
    protected internal static readonly FormService nameAvailable;
  }
  internal sealed class FormType
  {
    protected internal static readonly FormType nameAvailable;
  }
  #endregion
  #region FunctionSettings class
  internal sealed class FunctionSettings
  {
    protected internal static readonly FunctionSettings nameAvailable;
  }
  #endregion
  #region FunctionType enumeration constant values
  internal sealed class FunctionType
  {
    protected internal static readonly FunctionType nameAvailable;
  }
  #endregion
  #region GroupFactory definitions
  internal sealed class GroupFactory
  {
    /// <summary>
    /// The first read of GroupFactory.nameAvailable runs the type's static initialization, which
    /// has nothing to set, so the read returns null whenever it happens.
    /// </summary>
    internal static readonly GroupFactory nameAvailable;
  }
  #endregion
  #region GroupManager processing
  internal sealed class GroupManager
  {
    protected internal static readonly GroupManager nameAvailable;
  }
  #endregion
  #region GroupSerializer Support
  internal sealed class GroupSerializer
  {
    protected internal static readonly GroupSerializer nameAvailable;
  }
  #endregion
  #region IconProvider Builder
  internal sealed class IconProvider
  {
    internal static readonly IconProvider nameAvailable;
  }
  #endregion
  #region ImageEditor Viewer
  internal sealed class ImageEditor
  {
    internal static readonly ImageEditor nameAvailable;
  }
  #endregion
  
  #region LineTable settings
  internal sealed class LineTable
  {
    internal static readonly LineTable nameAvailable;
  }
  /// <summary>
  /// All is pinned to 1 and the rest count upward implicitly: None = 2, NoBad = 3, NoGood = 4. No
  /// member is 0, so default(MenuItemTable) is unnamed and Enum.IsDefined returns false for it.
  /// </summary>
  internal enum MenuItemTable : uint { All = 1, None, NoBad, NoGood }
  #endregion
  #region MenuSet Ranges
  internal sealed class MenuSet
  {
    internal static readonly MenuSet nameAvailable;
  }
  #endregion
  #region MethodInvoker class
  internal sealed class MethodInvoker
  {
    protected internal static readonly MethodInvoker nameAvailable;
  }
  #endregion
  #region MethodTable settings
  internal sealed class MethodTable
  {
    internal static readonly MethodTable nameAvailable;
  }
  #endregion
  #region NetworkLayout events
  internal sealed class NetworkLayout
  {
    protected internal static readonly NetworkLayout nameAvailable;
  }
  #endregion
  #region NetworkToken class
  internal sealed class NetworkToken
  {
    internal static readonly NetworkToken nameAvailable;
  }
  #endregion
  #region NodeConverter object:
  internal sealed class NodeConverter
  {
    internal static readonly NodeConverter nameAvailable;
  }
  #endregion
  #region NodeInvoker object:
  internal sealed class NodeInvoker
  {
    protected internal static readonly NodeInvoker nameAvailable;
  }
  #endregion
  #region NodeSet class
  internal sealed class NodeSet
  {
    internal static readonly NodeSet nameAvailable;
  }
  #endregion
  #region NodeSettings class
  internal sealed class NodeSettings
  {
    protected internal static readonly NodeSettings nameAvailable;
  }
  #endregion
  #region NodeSite service
  internal sealed class NodeSite
  {
    internal static readonly NodeSite nameAvailable;
  }
  #endregion
  #region NodeStack ampersand
  /// <summary>
  /// No explicit values, so members number from 0 in declaration order: Ignore = 0, Verify = 1,
  /// Close = 2, AutoCache = 3, AutoCacheFlush = 4; inserting or reordering a member shifts every
  /// later number.
  /// </summary>
  internal enum NodeStack : uint { Ignore, Verify, Close, AutoCache, AutoCacheFlush }
  #endregion
  #region OptionsHelper operations
  internal sealed class OptionsHelper
  {
    internal static readonly OptionsHelper nameAvailable;
  }
  #endregion
  #region OptionsLayout class
  internal sealed class OptionsLayout
  {
    protected internal static readonly OptionsLayout nameAvailable;
  }
  #endregion
  #region OptionsList class
  internal sealed class OptionsList
  {
    protected internal static readonly OptionsList nameAvailable;
  }
  #endregion
  #region OptionsSettings class
  internal sealed class OptionsSettings
  {
    protected internal static readonly OptionsSettings nameAvailable;
  }
  #endregion
  #region OptionsCollection class
  internal sealed class OptionsCollection
  {
    internal static readonly OptionsCollection nameAvailable;
  }
  #endregion
  #region Package class
  internal sealed class Package
  {
    internal static readonly Package nameAvailable;
  }
  #endregion
  #region PackageAttribute class
  internal sealed class PackageAttribute
  {
    internal static readonly PackageAttribute nameAvailable;
  }
  #endregion
  #region PackageDictionary class
  internal sealed class PackageDictionary
  {
    protected internal static readonly PackageDictionary nameAvailable;
  }
  #endregion
  #region PageTree class
  internal sealed class PageTree
  {
    internal static readonly PageTree nameAvailable;
  }
  #endregion
  #region PartitionFactory class
  internal sealed class PartitionFactory
  {
    protected internal static readonly PartitionFactory nameAvailable;
  }
  #endregion
  #region PartitionOptions
  internal sealed class PartitionOptions 
  {
    protected internal static readonly PartitionOptions nameAvailable;
  }
  #endregion
  #region PartitionStream class
  internal sealed class PartitionStream
  {
    protected internal static readonly PartitionStream nameAvailable;
  }
  #endregion
  #region PartitionSerializer class
  internal sealed class PartitionSerializer
  {
    protected internal static readonly PartitionSerializer nameAvailable;
  }
  #endregion
  #region PathHelper definitions
  /// <summary>
  /// Both values are explicit, so reordering the members keeps Execute = 0 and Install = 1; Execute
  /// is also default(PathHelper).
  /// </summary>
  internal enum PathHelper : uint { Execute = 0, Install = 1 }
  #endregion
  #region PathInfo class
  internal sealed class PathInfo
  {
    internal static readonly PathInfo nameAvailable;
  }
  #endregion
  #region PathInvoker class
  internal sealed class PathInvoker
  {
    protected internal static readonly PathInvoker nameAvailable;
  }
  #endregion
  #region PathService class
  internal sealed class PathService
  {
    internal static readonly PathService nameAvailable;
  }
  #endregion
  #region PathSettings class
  internal sealed class PathSettings
  {
    internal static readonly PathSettings nameAvailable;
  }
  #endregion
  #region PcitureDictionary class
  internal sealed class PcitureDictionary
  {
    internal static readonly PcitureDictionary nameAvailable;
  }
  #endregion
  #region PcitureSerializer class
  internal sealed class PcitureSerializer
  {
    internal static readonly PcitureSerializer nameAvailable;
  }
  #endregion
  #region PluginSettings class
  internal sealed class PluginSettings
  {
    protected internal static readonly PluginSettings nameAvailable;
  }
  #endregion
  #region ProcessScope events
  internal sealed class ProcessScope
  {
    protected internal static readonly ProcessScope nameAvailable;
  }
  #endregion
  #region ProcessSite start
  internal sealed class ProcessSite
  {
    internal static readonly ProcessSite nameAvailable;
  }
  #endregion
  #region ProjectDictionary class
  internal sealed class ProjectDictionary
  {
    protected internal static readonly ProjectDictionary nameAvailable;
  }
  #endregion
  #region ProjectManager definitions
  /// <summary>
  /// Only File is pinned: Catalog = 2, Blob = 3, Signer = 4 and Certificate = 5 follow implicitly,
  /// and the default value 0 has no name.
  /// </summary>
  internal enum ProjectManager : uint { File = 1, Catalog, Blob, Signer, Certificate }
  #endregion
  #region QueueAttribute definition:
  internal sealed class QueueAttribute
  {
    internal static readonly QueueAttribute nameAvailable;
  }
  #endregion
  #region QueueInvoker
  internal sealed class QueueInvoker
  {
    protected internal static readonly QueueInvoker nameAvailable;
  }
  #endregion
  #region QueueTable settings
  internal sealed class QueueTable
  {
    internal static readonly QueueTable nameAvailable;
  }
  internal sealed class QueueTree
  {
    protected internal static readonly QueueTree nameAvailable;
  }
  #endregion
  #region ReferenceDesigner class
  internal sealed class ReferenceDesigner
  {
    protected internal static readonly ReferenceDesigner nameAvailable;
  }
  #endregion
  #region ReferenceEventArgs class
  /// <summary>
  /// Like ActivatorEventArgs and PaneEventArgs below, this class inherits directly from object
  /// rather than System.EventArgs, so it cannot be passed where an EventArgs parameter is expected.
  /// </summary>
  internal sealed class ReferenceEventArgs
  {
    protected internal static readonly ReferenceEventArgs nameAvailable;
  }
  #endregion
  #region RegistryDesigner class
  internal sealed class RegistryDesigner
  {
    internal static readonly RegistryDesigner nameAvailable;
  }
  #endregion
  #region RegistryOptions class
  internal sealed class RegistryOptions
  {
    internal static readonly RegistryOptions nameAvailable;
  }
  #endregion
  #region RegistrySet class
  internal sealed class RegistrySet
  {
    protected internal static readonly RegistrySet nameAvailable;
  }
  #endregion
  #region RegistrySite definitions
  /// <summary>
  /// The uint base is required: every value except Success, such as 0x800B0100, exceeds
  /// int.MaxValue (0x7FFFFFFF), so an int-based enum would not accept these literals without an
  /// unchecked conversion. Success = 0 is the only named value equal to default(RegistrySite).
  /// </summary>
  internal enum RegistrySite : uint
  { Success = 0x0,
    /// <summary>
    /// Members are not in ascending order: FileNotSigned (0x800B0100) is larger than the following
    /// SubjectFormUnknown (0x800B0003), so sorting or comparing with &lt; does not follow
    /// declaration order.
    /// </summary>
    FileNotSigned = 0x800B0100,
    SubjectFormUnknown = 0x800B0003,
    ProviderUnknown = 0x800B0001,
    SubjectNotTrusted = 0x800B0004,
    UntrustedRoot = 0x800B0109,
    SubjectCertExpired = 0x800B0101,
    SubjectExplicitlyDistrusted = 0x800B0111,
    ActionUnknown = 0x800B0002,
    SubjectCertificateRevoked = 0x800B010C,
    /// <summary>
    /// This is the only failure value whose upper 16 bits are 0x8009 rather than 0x800B, so testing
    /// the upper half alone would not group it with the others.
    /// </summary>
    SignatureOrFileCorrupt = 0x80096010
  }
  #endregion
  #region RegistryTree class
  internal sealed class RegistryTree
  {
    internal static readonly RegistryTree nameAvailable;
  }
  #endregion
  #region ResourceProvider class
  internal sealed class ResourceProvider
  {
    internal static readonly ResourceProvider nameAvailable;
  }
  #endregion
  #region ResourceScope class
  internal sealed class ResourceScope
  {
    internal static readonly ResourceScope nameAvailable;
  }
  #endregion
  #region SelectionService class
  internal sealed class SelectionService
  {
    protected internal static readonly SelectionService nameAvailable;
  }
  #endregion
  #region SelectionTree class
  internal sealed class SelectionTree
  {
    internal static readonly SelectionTree nameAvailable;
  }
  #endregion
  #region SolutionInfo class
  internal sealed class SolutionInfo
  {
    internal static readonly SolutionInfo nameAvailable;
  }
  #endregion
  #region StreamHelper class
  internal sealed class StreamHelper
  {
    internal static readonly StreamHelper nameAvailable;
  }
  #endregion
  #region StubQueue class
  internal sealed class StubQueue
  {
    /// <summary>
    /// Because the field is null, StubQueue.nameAvailable == null is true and a type test such as
    /// StubQueue.nameAvailable is StubQueue is false, since null matches no type pattern.
    /// </summary>
    internal static readonly StubQueue nameAvailable;
  }
  #endregion
  #region SymbolSet class
  internal sealed class SymbolSet
  {
    protected internal static readonly SymbolSet nameAvailable;
  }
  #endregion
  #region TextFileOptions class
  internal sealed class TextFileOptions
  {
    internal static readonly TextFileOptions nameAvailable;
  }
  #endregion
  #region TextFileScope class
  internal sealed class TextFileScope
  {
    internal static readonly TextFileScope nameAvailable;
  }
  #endregion
  #region TextFileToken class
  internal sealed class TextFileToken
  {
    internal static readonly TextFileToken nameAvailable;
  }
  #endregion
  #region ToolbarResolver class
  internal sealed class ToolbarResolver
  {
    protected internal static readonly ToolbarResolver nameAvailable;
  }
  #endregion
  #region ToolbarSettings class
  internal sealed class ToolbarSettings
  {
    protected internal static readonly ToolbarSettings nameAvailable;
  }
  #endregion
  #region TreeNodeProvider class
  internal sealed class TreeNodeProvider
  {
    protected internal static readonly TreeNodeProvider nameAvailable;
  }
  #endregion
  #region VectorSettings class
  internal sealed class VectorSettings
  {
    /// <summary>
    /// Static fields belong to the type, not to instances, so creating or discarding VectorSettings
    /// objects never affects this field.
    /// </summary>
    internal static readonly VectorSettings nameAvailable;
  }
  #endregion
  #region ViewOptions class
  internal sealed class ViewOptions
  {
    protected internal static readonly ViewOptions nameAvailable;
  }
  #endregion
  #region WindowCollection class
  internal sealed class WindowCollection
  {
    protected internal static readonly WindowCollection nameAvailable;
  }
  #endregion
  #region WindowScope class
  internal sealed class WindowScope
  {
    internal static readonly WindowScope nameAvailable;
  }
  #endregion
  #region XmlFileProvider class
  internal sealed class XmlFileProvider
  {
    protected internal static readonly XmlFileProvider nameAvailable;
  }
  #endregion
  #region XmlFileStack class
  internal sealed class XmlFileStack
  {
    protected internal static readonly XmlFileStack nameAvailable;
  }
  #endregion
  #region ClientToken class
  internal sealed class ClientToken
  {
    /// <summary>
    /// ClientToken and ClientQueue follow the alphabetical run of classes above; declaration order
    /// within a namespace has no effect on name lookup or behaviour.
    /// </summary>
    internal static readonly ClientToken nameAvailable;
  }
  #endregion
  #region ClientQueue class
  internal sealed class ClientQueue
  {
    internal static readonly ClientQueue nameAvailable;
  }
  #endregion
  #region ActivatorEventArgs class
  internal sealed class ActivatorEventArgs
  {
    protected internal static readonly ActivatorEventArgs nameAvailable;
  }
  #endregion
  #region ActivityInvoker
  internal sealed class ActivityInvoker
  {
    protected internal static readonly ActivityInvoker nameAvailable;
  }
  #endregion
  #region PaneEventArgs class
  internal sealed class PaneEventArgs
  {
    internal static readonly PaneEventArgs nameAvailable;
  }
  #endregion
  #region AddinStream class
  internal sealed class AddinStream
  {
    internal static readonly AddinStream nameAvailable;
  }
  #endregion
  #region AssistantContext class
  internal sealed class AssistantContext
  {
    protected internal static readonly AssistantContext nameAvailable;
  }
  #endregion
  #region AssistantCollection class
  internal sealed class AssistantCollection
  {
    protected internal static readonly AssistantCollection nameAvailable;
  }
  #endregion
  #region AssistantDesigner class
  internal sealed class AssistantDesigner
  {
    internal static readonly AssistantDesigner nameAvailable;
  }
  #endregion
  #region AspectTree class
  internal sealed class AspectTree
  {
    internal static readonly AspectTree nameAvailable;
  }
  internal sealed class AspectDictionary
  {
    protected internal static readonly AspectDictionary nameAvailable;
  }
  #endregion

  #region BitmapStack class
  internal sealed class BitmapStack
  {
    protected internal static readonly BitmapStack nameAvailable;
  }
  #endregion

  #region BookmarkEditor class
  internal sealed class BookmarkEditor
  {
    internal static readonly BookmarkEditor nameAvailable;
  }
  internal sealed class BookmarkSettings
  {
    /// <summary>
    /// Because the field is readonly, an assignment to BookmarkSettings.nameAvailable is accepted
    /// only inside a static initializer or static constructor of BookmarkSettings itself; an
    /// assignment anywhere else, even in this assembly, does not compile.
    /// </summary>
    protected internal static readonly BookmarkSettings nameAvailable;
  }
  #endregion
}
