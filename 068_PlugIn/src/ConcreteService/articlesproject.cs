/*
 * Declares internal types with almost no behaviour, plus a handful of uint-backed enums and three
 * static setters. Each sealed class holds one static readonly field named parentKeywords, typed as
 * the class itself. None of these fields is assigned anywhere in its class, so each stays null.
 * EmulatorService, OptionsTree and PathSettings each add a static SearchDevice that takes a
 * DomainOptions and writes one of its members (CModules, Key or ShowDlg) from the second argument,
 * returning nothing. FormSite lists status codes, TextFileContext is a flag set, and the other
 * enums list single choices.
 */
namespace PlugIn.ConcreteService {
    
    
    internal sealed class DockingPaneInfo {
        
        /// <summary>
        /// Static readonly with no initializer and no static constructor, so it holds null for the
        /// whole run, and any code that reads it must expect null.
        /// </summary>
        internal static readonly DockingPaneInfo parentKeywords;
    }
    
    internal sealed class DomainInfo {
        
        /// <summary>
        /// Protected internal reaches no further than internal here: the class is sealed, so no
        /// type can derive from it. The field is null like the others.
        /// </summary>
        protected internal static readonly DomainInfo parentKeywords;
    }
    
    internal sealed class DomainStream {
        
        /// <summary>
        /// Not related to System.IO.Stream: the class has no base type beyond object and exposes no
        /// read or write members.
        /// </summary>
        internal static readonly DomainStream parentKeywords;
    }
    
    internal sealed class DriveSettings {
        
        protected internal static readonly DriveSettings parentKeywords;
    }
    
    internal sealed class EditorOptions {
        
        protected internal static readonly EditorOptions parentKeywords;
    }
    
    internal sealed class EmulatorDesigner {
        
        internal static readonly EmulatorDesigner parentKeywords;
    }
    
    internal sealed class EmulatorProvider {
        
        protected internal static readonly EmulatorProvider parentKeywords;
    }
    
    internal sealed class EmulatorScope {
        
        protected internal static readonly EmulatorScope parentKeywords;
    }
    
    internal sealed class EmulatorService {
        
        /// <summary>
        /// Null like every parentKeywords field. SearchDevice below is static and does not use it.
        /// </summary>
        internal static readonly EmulatorService parentKeywords;

        /// <summary>A holder of DomainOptions' start: sets the list of the client's modules (CModules) of the new configuration; the constructor's values are all defaults, whichever of its fields of this type it stands for.</summary>
        internal static void SearchDevice(DomainOptions options, System.Collections.Generic.List<int> value)
        {
            // Makes no null or content check of its own, so the only rules on CModules are those
            // of the DomainOptions member itself.
            options.CModules = value;
        }
    }
    
    internal sealed class EmulatorTable {
        
        protected internal static readonly EmulatorTable parentKeywords;
    }
    
    internal sealed class FileCollection {
        
        protected internal static readonly FileCollection parentKeywords;
    }
    
    internal sealed class FileEditor {
        
        internal static readonly FileEditor parentKeywords;
    }
    
    internal sealed class FileSettings {
        
        protected internal static readonly FileSettings parentKeywords;
    }
    
    internal sealed class FormConverter {
        
        protected internal static readonly FormConverter parentKeywords;
    }
    
    /// <summary>
    /// Backed by uint because most values exceed int.MaxValue. ObjectNotFound is 2148081668, which
    /// is above 2147483647, so an int-backed enum could not hold it.
    /// </summary>
    internal enum FormSite : uint {
        
        /// <summary>
        /// The only zero member, so default(FormSite), and any unset field of this type, reads as
        /// Success.
        /// </summary>
        Success = 0,
        
        /// <summary>
        /// Values are sparse, so casting an arbitrary uint can give a value with no named member,
        /// and Enum.IsDefined is the way to test membership.
        /// </summary>
        ObjectNotFound = 2148081668,
        
        SelfSignedCertificate = 2148081671,
        
        SignatureOrFileCorrupt = 2148098064,
        
        ProviderUnknown = 2148204545,
        
        ActionUnknown = 2148204546,
        
        SubjectFormUnknown = 2148204547,
        
        SubjectNotTrusted = 2148204548,
        
        FileNotSigned = 2148204800,
        
        SubjectCertExpired = 2148204801,
        
        UntrustedRoot = 2148204809,
        
        SubjectCertificateRevoked = 2148204812,
        
        SubjectExplicitlyDistrusted = 2148204817,
    }
    
    internal sealed class FunctionConverter {
        
        internal static readonly FunctionConverter parentKeywords;
    }
    
    internal sealed class FunctionFactory {
        
        internal static readonly FunctionFactory parentKeywords;
    }
    
    internal sealed class GroupEventArgs {
        
        /// <summary>
        /// Despite the name, this class does not derive from System.EventArgs. Its base is object
        /// and its only member is the null field.
        /// </summary>
        protected internal static readonly GroupEventArgs parentKeywords;
    }
    
    internal sealed class GroupService {
        
        internal static readonly GroupService parentKeywords;
    }
    
    internal sealed class ImageConverter {
        
        internal static readonly ImageConverter parentKeywords;
    }
    
    internal sealed class ImageDictionary {
        
        internal static readonly ImageDictionary parentKeywords;
    }
    
    internal sealed class ImageLoader {
        
        internal static readonly ImageLoader parentKeywords;
    }
    
    internal sealed class ImageStream {
        
        protected internal static readonly ImageStream parentKeywords;
    }
    
    /// <summary>
    /// Members start at 1, so default(LineOptions) is 0, which matches no member. A field of this
    /// type left unset holds that unnamed value.
    /// </summary>
    internal enum LineOptions : uint {
        
        All = 1,
        
        None = 2,
        
        NoBad = 3,
        
        NoGood = 4,
    }
    
    /// <summary>
    /// Also starts at 1, so its default of 0 names no member. File through Certificate run
    /// consecutively from 1 to 5.
    /// </summary>
    internal enum LineService : uint {
        
        File = 1,
        
        Catalog = 2,
        
        Blob = 3,
        
        Signer = 4,
        
        Certificate = 5,
    }
    
    internal sealed class LineSet {
        
        /// <summary>
        /// Shares only a name stem with the LineOptions and LineService enums; nothing in its body
        /// refers to them.
        /// </summary>
        protected internal static readonly LineSet parentKeywords;
    }
    
    internal sealed class MemoryLayout {
        
        internal static readonly MemoryLayout parentKeywords;
    }
    
    internal sealed class MemoryScope {
        
        internal static readonly MemoryScope parentKeywords;
    }
    
    internal sealed class MenuEditor {
        
        protected internal static readonly MenuEditor parentKeywords;
    }
    
    internal sealed class MenuQueue {
        
        protected internal static readonly MenuQueue parentKeywords;
    }
    
    internal sealed class MenuSet {
        
        protected internal static readonly MenuSet parentKeywords;
    }
    
    internal sealed class MethodResolver {
        
        protected internal static readonly MethodResolver parentKeywords;
    }
    
    internal sealed class NetworkProvider {
        
        internal static readonly NetworkProvider parentKeywords;
    }
    
    internal sealed class NetworkSettings {
        
        protected internal static readonly NetworkSettings parentKeywords;
    }
    
    internal sealed class NetworkStream {
        
        protected internal static readonly NetworkStream parentKeywords;
    }
    
    internal sealed class NodeSite {
        
        internal static readonly NodeSite parentKeywords;
    }
    
    internal sealed class NodeTable {
        
        protected internal static readonly NodeTable parentKeywords;
    }
    
    internal sealed class OptionsScope {
        
        protected internal static readonly OptionsScope parentKeywords;
    }
    
    internal sealed class OptionsStack {
        
        protected internal static readonly OptionsStack parentKeywords;
    }
    
    internal sealed class OptionsTree {
        
        /// <summary>
        /// Unassigned and null. The class's only behaviour is the static SearchDevice below.
        /// </summary>
        internal static readonly OptionsTree parentKeywords;

        /// <summary>A holder of DomainOptions' start: sets the licence key (Key) of the new configuration; the constructor's values are all defaults, whichever of its fields of this type it stands for.</summary>
        internal static void SearchDevice(DomainOptions options, string value)
        {
            // Assigns the string as passed, with no trimming, empty check or null check here.
            options.Key = value;
        }
    }
    
    internal sealed class OutlineHelper {
        
        internal static readonly OutlineHelper parentKeywords;
    }
    
    internal sealed class OutlineScope {
        
        internal static readonly OutlineScope parentKeywords;
    }
    
    internal sealed class PageService {
        
        protected internal static readonly PageService parentKeywords;
    }
    
    internal sealed class PaneEditor {
        
        protected internal static readonly PaneEditor parentKeywords;
    }
    
    internal sealed class PaneInfo {
        
        internal static readonly PaneInfo parentKeywords;
    }
    
    internal sealed class PaneInvoker {
        
        internal static readonly PaneInvoker parentKeywords;
    }
    
    internal sealed class Partition {
        
        protected internal static readonly Partition parentKeywords;
    }
    
    internal sealed class PartitionContext {
        
        protected internal static readonly PartitionContext parentKeywords;
    }
    
    internal sealed class PathSettings {
        
        /// <summary>
        /// Stays null. SearchDevice below is reached through the class name and needs no instance.
        /// </summary>
        internal static readonly PathSettings parentKeywords;

        /// <summary>A holder of DomainOptions' start: sets whether the dialog is shown (ShowDlg) of the new configuration; the constructor's values are all defaults, whichever of its fields of this type it stands for.</summary>
        internal static void SearchDevice(DomainOptions options, bool value)
        {
            // Takes a bool, which is a value type, so there is no null case for value.
            options.ShowDlg = value;
        }
    }
    
    internal sealed class PcitureSerializer {
        
        protected internal static readonly PcitureSerializer parentKeywords;
    }
    
    internal sealed class ProcessQueue {
        
        protected internal static readonly ProcessQueue parentKeywords;
    }
    
    internal sealed class ProcessStack {
        
        protected internal static readonly ProcessStack parentKeywords;
    }
    
    internal sealed class ProjectResolver {
        
        protected internal static readonly ProjectResolver parentKeywords;
    }
    
    internal sealed class ProjectStream {
        
        internal static readonly ProjectStream parentKeywords;
    }
    
    internal sealed class QueueAttribute {
        
        internal static readonly QueueAttribute parentKeywords;
    }
    
    internal sealed class ReferenceContext {
        
        protected internal static readonly ReferenceContext parentKeywords;
    }
    
    internal sealed class ReferenceSerializer {
        
        internal static readonly ReferenceSerializer parentKeywords;
    }
    
    internal sealed class RegistryInfo {
        
        internal static readonly RegistryInfo parentKeywords;
    }
    
    /// <summary>
    /// Starts at Ignore = 0, so an unset value reads as Ignore. Members run consecutively up to
    /// AutoCacheFlush = 4.
    /// </summary>
    internal enum ResourceEventArgs : uint {
        
        Ignore = 0,
        
        Verify = 1,
        
        Close = 2,
        
        AutoCache = 3,
        
        AutoCacheFlush = 4,
    }
    
    internal sealed class ServerAttribute {
        
        protected internal static readonly ServerAttribute parentKeywords;
    }
    
    internal sealed class ServerHelper {
        
        internal static readonly ServerHelper parentKeywords;
    }
    
    internal sealed class SolutionDesigner {
        
        internal static readonly SolutionDesigner parentKeywords;
    }
    
    internal sealed class SolutionInvoker {
        
        internal static readonly SolutionInvoker parentKeywords;
    }
    
    internal sealed class SolutionScope {
        
        internal static readonly SolutionScope parentKeywords;
    }
    
    internal sealed class SolutionStream {
        
        protected internal static readonly SolutionStream parentKeywords;
    }
    
    internal sealed class StoreFactory {
        
        internal static readonly StoreFactory parentKeywords;
    }
    
    internal sealed class StoreOptions {
        
        internal static readonly StoreOptions parentKeywords;
    }
    
    internal sealed class StoreStack {
        
        protected internal static readonly StoreStack parentKeywords;
    }
    
    internal sealed class StreamSerializer {
        
        protected internal static readonly StreamSerializer parentKeywords;
    }
    
    internal sealed class StubFactory {
        
        internal static readonly StubFactory parentKeywords;
    }
    
    internal sealed class StubProvider {
        
        internal static readonly StubProvider parentKeywords;
    }
    
    internal sealed class StubService {
        
        protected internal static readonly StubService parentKeywords;
    }
    
    internal sealed class StubSettings {
        
        internal static readonly StubSettings parentKeywords;
    }
    
    internal sealed class SymbolTree {
        
        protected internal static readonly SymbolTree parentKeywords;
    }
    
    /// <summary>
    /// Marked Flags, and every member is a distinct power of two, so members combine with |. For
    /// example, RevocationCheckChain | SaferFlag is 64 | 256 = 320, and HasFlag(SaferFlag) on that
    /// value is true.
    /// </summary>
    [System.Flags()]
    internal enum TextFileContext : uint {
        
        /// <summary>
        /// There is no member for 0, so an empty combination has no name and formats as "0".
        /// </summary>
        UseIe4TrustFlag = 1,
        
        NoIe4ChainFlag = 2,
        
        /// <summary>
        /// No member has the value 8: the sequence jumps from 4 to 16. Bit 8 is unnamed, and a
        /// value with it set formats as a plain number.
        /// </summary>
        NoPolicyUsageFlag = 4,
        
        /// <summary>
        /// The four RevocationCheck members are separate bits, so the type itself does not stop a
        /// caller from setting more than one.
        /// </summary>
        RevocationCheckNone = 16,
        
        RevocationCheckEndCert = 32,
        
        RevocationCheckChain = 64,
        
        RevocationCheckChainExcludeRoot = 128,
        
        SaferFlag = 256,
        
        HashOnlyFlag = 512,
        
        UseDefaultOsverCheck = 1024,
        
        LifetimeSigningFlag = 2048,
        
        CacheOnlyUrlRetrieval = 4096,
        
        /// <summary>
        /// Highest bit, 8192. The OR of every member is 16375, which is 16383 with bit 8 clear.
        /// </summary>
        DisableMD2andMD4 = 8192,
    }
    
    internal sealed class TextFileDesigner {
        
        protected internal static readonly TextFileDesigner parentKeywords;
    }
    
    internal sealed class TextFileHelper {
        
        internal static readonly TextFileHelper parentKeywords;
    }
    
    internal sealed class ToolbarSettings {
        
        protected internal static readonly ToolbarSettings parentKeywords;
    }
    
    internal sealed class ToolboxCollection {
        
        protected internal static readonly ToolboxCollection parentKeywords;
    }
    
    internal enum TreeNodeList : uint {
        
        /// <summary>
        /// Zero, so Execute is also the value of any unset field of this type.
        /// </summary>
        Execute = 0,
        
        Install = 1,
    }
    
    internal sealed class TreeNodeSet {
        
        protected internal static readonly TreeNodeSet parentKeywords;
    }
    
    internal sealed class VectorEditor {
        
        internal static readonly VectorEditor parentKeywords;
    }
    
    internal sealed class ViewManager {
        
        protected internal static readonly ViewManager parentKeywords;
    }
    
    internal sealed class WindowOptions {
        
        internal static readonly WindowOptions parentKeywords;
    }
    
    internal sealed class XmlFileFactory {
        
        internal static readonly XmlFileFactory parentKeywords;
    }
    
    internal sealed class XmlFileQueue {
        
        internal static readonly XmlFileQueue parentKeywords;
    }
    
    internal sealed class XmlFileToken {
        
        /// <summary>
        /// Last of the self-typed fields. As with the others, reading XmlFileToken.parentKeywords
        /// never yields an instance.
        /// </summary>
        internal static readonly XmlFileToken parentKeywords;
    }
}
