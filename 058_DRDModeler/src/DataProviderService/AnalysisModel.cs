using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace DRDModeler.DataProviderService
{
	/// <summary>
	/// Bit flags whose values match the Win32 WinVerifyTrust provider flags (WTD_*). The numbers,
	/// not the member names, are what the native side reads, so they must not be renumbered.
	/// </summary>
	[Flags]
	internal enum ActionQueue : uint
	{
		UseIe4TrustFlag = 0x00000001,

		NoIe4ChainFlag = 0x00000002,

		NoPolicyUsageFlag = 0x00000004,

		/// <summary>
		/// The four RevocationCheck* members sit on separate bits (0x10, 0x20, 0x40, 0x80), so
		/// [Flags] lets them be OR-ed like the other options.
		/// </summary>
		RevocationCheckNone = 0x00000010,

		RevocationCheckEndCert = 0x00000020,

		RevocationCheckChain = 0x00000040,

		RevocationCheckChainExcludeRoot = 0x00000080,

		SaferFlag = 0x00000100,

		/// <summary>
		/// 0x200 asks only for the file hash to be checked.
		/// </summary>
		HashOnlyFlag = 0x00000200,

		UseDefaultOsverCheck = 0x00000400,

		LifetimeSigningFlag = 0x00000800,

		CacheOnlyUrlRetrieval = 0x00001000,

		/// <summary>
		/// 0x2000 is the highest bit used here, so every member fits easily in the uint backing
		/// type.
		/// </summary>
		DisableMD2andMD4 = 0x00002000,
	}

	internal sealed class ActionSite
	{
		/// <summary>
		/// The class declares no constructor, so the implicit public one still lets code in this
		/// assembly create further instances besides this one.
		/// </summary>
		internal static readonly ActionSite @lock = new ActionSite();
	}

	internal sealed class ActivatorCollection
	{
		internal static readonly ActivatorCollection @lock = new ActivatorCollection();
	}

	internal sealed class ActivatorScope
	{
		internal static readonly ActivatorScope @lock = new ActivatorScope();
	}

	internal sealed class ActivatorStream
	{
		internal static readonly ActivatorStream @lock = new ActivatorStream();
	}

	internal sealed class ActivatorTree
	{
		internal static readonly ActivatorTree @lock = new ActivatorTree();
	}

	internal sealed class ActivityStack
	{
		internal static readonly ActivityStack @lock = new ActivityStack();

		internal static string ShowOptions(byte[] data) => System.Convert.ToBase64String(data);
	}

	internal sealed class ActivityStream
	{
		internal static readonly ActivityStream @lock = new ActivityStream();
	}

	internal sealed class ActivityType
	{
		internal static readonly ActivityType @lock = new ActivityType();
	}

	internal sealed class AddinInfo
	{
		internal static readonly AddinInfo @lock = new AddinInfo();

		internal static byte[] ShowOptions(byte[] data, byte[] entropy, System.Security.Cryptography.DataProtectionScope scope) => System.Security.Cryptography.ProtectedData.Unprotect(data, entropy, scope);
	}

	internal sealed class AddinLoader
	{
		internal static readonly AddinLoader @lock = new AddinLoader();
	}

	internal sealed class AddinManager
	{
		internal static readonly AddinManager @lock = new AddinManager();
	}

	internal sealed class AspectContext
	{
		internal static readonly AspectContext @lock = new AspectContext();
	}

	internal sealed class AspectDesigner
	{
		internal static readonly AspectDesigner @lock = new AspectDesigner();
	}

	internal sealed class AspectInfo
	{
		internal static readonly AspectInfo @lock = new AspectInfo();
	}

	internal sealed class AspectLayout
	{
		internal static readonly AspectLayout @lock = new AspectLayout();
	}

	internal sealed class AspectSerializer
	{
		internal static readonly AspectSerializer @lock = new AspectSerializer();
	}

	internal sealed class AspectStack
	{
		internal static readonly AspectStack @lock = new AspectStack();
	}

	internal sealed class AspectTable
	{
		internal static readonly AspectTable @lock = new AspectTable();
	}

	internal sealed class AspectTree
	{
		internal static readonly AspectTree @lock = new AspectTree();
	}

	internal sealed class AssemblyManager
	{
		internal static readonly AssemblyManager @lock = new AssemblyManager();
	}

	internal sealed class Assistant
	{
		internal static readonly Assistant @lock = new Assistant();
	}

	internal sealed class AssistantHelper
	{
		internal static readonly AssistantHelper @lock = new AssistantHelper();
	}

	internal sealed class AssistantList
	{
		internal static readonly AssistantList @lock = new AssistantList();
	}

	internal sealed class AssistantTree
	{
		internal static readonly AssistantTree @lock = new AssistantTree();
	}

	internal sealed class BitmapDesigner
	{
		internal static readonly BitmapDesigner @lock = new BitmapDesigner();
	}

	internal sealed class BookmarkDesigner
	{
		internal static readonly BookmarkDesigner @lock = new BookmarkDesigner();
	}

	internal sealed class BookmarkDictionary
	{
		internal static readonly BookmarkDictionary @lock = new BookmarkDictionary();
	}

	internal sealed class BookmarkInfo
	{
		internal static readonly BookmarkInfo @lock = new BookmarkInfo();
	}

	internal sealed class BookmarkStack
	{
		internal static readonly BookmarkStack @lock = new BookmarkStack();
	}

	internal sealed class BookmarkStream
	{
		internal static readonly BookmarkStream @lock = new BookmarkStream();
	}

	internal sealed class BuilderDesigner
	{
		internal static readonly BuilderDesigner @lock = new BuilderDesigner();
	}

	internal sealed class BuilderTable
	{
		internal static readonly BuilderTable @lock = new BuilderTable();
	}

	internal sealed class Client
	{
		internal static readonly Client @lock = new Client();
	}

	internal sealed class ClientEditor
	{
		internal static readonly ClientEditor @lock = new ClientEditor();
	}

	internal sealed class ClientProvider
	{
		internal static readonly ClientProvider @lock = new ClientProvider();
	}

	internal sealed class ClientType
	{
		internal static readonly ClientType @lock = new ClientType();
	}

	internal sealed class CommandQueue
	{
		internal static readonly CommandQueue @lock = new CommandQueue();
	}

	internal sealed class CommandScope
	{
		internal static readonly CommandScope @lock = new CommandScope();
	}

	internal sealed class CommandSerializer
	{
		internal static readonly CommandSerializer @lock = new CommandSerializer();
	}

	internal sealed class ComponentDesigner
	{
		internal static readonly ComponentDesigner @lock = new ComponentDesigner();
	}

	internal sealed class ComponentOptions
	{
		internal static readonly ComponentOptions @lock = new ComponentOptions();
	}


	/// <summary>
	/// Typed settings store. Each value is addressed by a category plus a key within it, and each
	/// type has its own Write/Read pair. What a Read returns for an absent key, and how null
	/// arguments are handled, is left to the implementation.
	/// </summary>
	internal interface ComponentSettings
	{
		/// <summary>
		/// Writing again to the same category and key is expected to replace the earlier value.
		/// </summary>
		void WriteString(string category, string key, string value);

		void WriteInt(string category, string key, int @value);

		void WriteDouble(string category, string key, double @value);

		void WriteBool(string category, string key, bool @value);

		string ReadString(string category, string key);

		/// <summary>
		/// The Read* methods return plain value types, so a missing entry cannot be reported as
		/// null. Callers rely on the implementation's own convention for that case.
		/// </summary>
		int ReadInt(string category, string key);

		double ReadDouble(string category, string key);

		bool ReadBool(string category, string key);
	}

	internal sealed class ConditionOptions
	{
		internal static readonly ConditionOptions @lock = new ConditionOptions();
	}

	internal sealed class ConditionService
	{
		internal static readonly ConditionService @lock = new ConditionService();
	}

	internal sealed class ConditionSite
	{
		internal static readonly ConditionSite @lock = new ConditionSite();
	}

	internal sealed class ConfigDictionary
	{
		internal static readonly ConfigDictionary @lock = new ConfigDictionary();
	}

	internal sealed class ConfigEventArgs
	{
		internal static readonly ConfigEventArgs @lock = new ConfigEventArgs();
	}

	internal sealed class ConfigSettings
	{
		internal static readonly ConfigSettings @lock = new ConfigSettings();
	}

	internal sealed class ConfigType
	{
		internal static readonly ConfigType @lock = new ConfigType();
	}

	internal sealed class Connection
	{
		internal static readonly Connection @lock = new Connection();
	}

	internal sealed class ConnectionSet
	{
		internal static readonly ConnectionSet @lock = new ConnectionSet();
	}

	internal sealed class ContextSet
	{
		internal static readonly ContextSet @lock = new ContextSet();
	}

	internal sealed class ControlInvoker
	{
		internal static readonly ControlInvoker @lock = new ControlInvoker();
	}

	internal sealed class ControlLayout
	{
		internal static readonly ControlLayout @lock = new ControlLayout();
	}

	internal sealed class ControlToken
	{
		internal static readonly ControlToken @lock = new ControlToken();
	}

	internal sealed class DatabaseLayout
	{
		internal static readonly DatabaseLayout @lock = new DatabaseLayout();
	}

	internal sealed class DatabaseProvider
	{
		internal static readonly DatabaseProvider @lock = new DatabaseProvider();
	}

	internal sealed class DeploymentAttribute
	{
		internal static readonly DeploymentAttribute @lock = new DeploymentAttribute();
	}

	/// <summary>
	/// Result codes in HRESULT form. They are uint because values such as 0x800B0001 exceed
	/// int.MaxValue. A result returned as a signed int has to be cast unchecked to uint before it
	/// is compared with these members.
	/// </summary>
	internal enum DeploymentDictionary : uint
	{
		/// <summary>
		/// Zero is the only success value here; every other member has the high (failure) bit set.
		/// </summary>
		Success = 0,

		ProviderUnknown = 0x800B0001,

		ActionUnknown = 0x800B0002,

		SubjectFormUnknown = 0x800B0003,

		SubjectNotTrusted = 0x800B0004,

		FileNotSigned = 0x800B0100,

		SubjectExplicitlyDistrusted = 0x800B0111,

		/// <summary>
		/// This code is in the 0x8009 range, not 0x800B like its neighbours, so a range test on
		/// 0x800Bxxxx alone would miss it.
		/// </summary>
		SignatureOrFileCorrupt = 0x80096010,

		SubjectCertExpired = 0x800B0101,

		SubjectCertificateRevoked = 0x800B010C,

		UntrustedRoot = 0x800B0109,
	}

	internal sealed class DeploymentList
	{
		internal static readonly DeploymentList @lock = new DeploymentList();
	}

	internal sealed class DeploymentScope
	{
		internal static readonly DeploymentScope @lock = new DeploymentScope();
	}

	internal sealed class DeploymentSettings
	{
		internal static readonly DeploymentSettings @lock = new DeploymentSettings();
	}

	internal sealed class DeploymentType
	{
		internal static readonly DeploymentType @lock = new DeploymentType();

		internal static bool ShowOptions(string text) => string.IsNullOrEmpty(text);
	}

	internal sealed class DeviceEventArgs
	{
		internal static readonly DeviceEventArgs @lock = new DeviceEventArgs();
	}

	internal sealed class DeviceLayout
	{
		internal static readonly DeviceLayout @lock = new DeviceLayout();
	}

	internal sealed class DeviceQueue
	{
		internal static readonly DeviceQueue @lock = new DeviceQueue();
	}

	internal sealed class DeviceResolver
	{
		internal static readonly DeviceResolver @lock = new DeviceResolver();
	}

	internal sealed class DeviceSet
	{
		internal static readonly DeviceSet @lock = new DeviceSet();
	}

	internal sealed class DeviceSite
	{
		internal static readonly DeviceSite @lock = new DeviceSite();
	}

	internal sealed class DeviceStream
	{
		internal static readonly DeviceStream @lock = new DeviceStream();
	}

	internal sealed class DialogAttribute
	{
		internal static readonly DialogAttribute @lock = new DialogAttribute();
	}

	internal sealed class DialogType
	{
		internal static readonly DialogType @lock = new DialogType();

		// The text encoding of the protected values; what it stands for is in no file.
		internal static System.Text.Encoding ShowOptions() => null;
	}

	internal sealed class DirectoryDictionary
	{
		internal static readonly DirectoryDictionary @lock = new DirectoryDictionary();
	}

	/// <summary>
	/// Inside this namespace, an unqualified DirectoryInfo resolves to this class rather than
	/// System.IO.DirectoryInfo, even in files that import System.IO. Use the full name when the
	/// framework type is meant.
	/// </summary>
	internal sealed class DirectoryInfo
	{
		internal static readonly DirectoryInfo @lock = new DirectoryInfo();
	}

	internal sealed class DirectoryProvider
	{
		internal static readonly DirectoryProvider @lock = new DirectoryProvider();
	}

	internal sealed class DirectoryType
	{
		internal static readonly DirectoryType @lock = new DirectoryType();
	}

	internal sealed class DiskCollection
	{
		internal static readonly DiskCollection @lock = new DiskCollection();
	}

	internal sealed class DiskHelper
	{
		internal static readonly DiskHelper @lock = new DiskHelper();
	}

	/// <summary>
	/// Revocation scope for the chain: 0 checks nothing, 1 checks the whole chain. No other values
	/// are defined.
	/// </summary>
	internal enum DiskToken : uint
	{
		None = 0,

		WholeChain = 1,
	}

	internal sealed class DiskType
	{
		internal static readonly DiskType @lock = new DiskType();
	}

	internal sealed class DockingPane
	{
		internal static readonly DockingPane @lock = new DockingPane();
	}

	internal sealed class DockingPaneAttribute
	{
		internal static readonly DockingPaneAttribute @lock = new DockingPaneAttribute();
	}

	internal sealed class DockingPaneLayout
	{
		internal static readonly DockingPaneLayout @lock = new DockingPaneLayout();
	}

	internal sealed class DomainContext
	{
		internal static readonly DomainContext @lock = new DomainContext();
	}

	internal sealed class DomainHelper
	{
		internal static readonly DomainHelper @lock = new DomainHelper();
	}

	internal sealed class DomainInfo
	{
		internal static readonly DomainInfo @lock = new DomainInfo();
	}

	internal sealed class DomainSet
	{
		internal static readonly DomainSet @lock = new DomainSet();
	}

	internal sealed class DomainToken
	{
		internal static readonly DomainToken @lock = new DomainToken();
	}

	internal sealed class DriveCollection
	{
		internal static readonly DriveCollection @lock = new DriveCollection();
	}

	/// <summary>
	/// Flags for the Windows credential prompt (CREDUIWIN_*). The backing type is int to match the
	/// native flag parameter, and the values are fixed by that API.
	/// </summary>
	[Flags]
	internal enum DriveLoader : int
	{
		CREDUIWIN_GENERIC = 0x00000001,

		CREDUIWIN_CHECKBOX = 0x00000002,

		CREDUIWIN_AUTHPACKAGE_ONLY = 0x00000010,

		CREDUIWIN_IN_CRED_ONLY = 0x00000020,

		CREDUIWIN_ENUMERATE_ADMINS = 0x00000100,

		CREDUIWIN_ENUMERATE_CURRENT_USER = 0x00000200,

		CREDUIWIN_SECURE_PROMPT = 0x00001000,

		/// <summary>
		/// 0x10000000 is far above the other bits, so it can be combined with any of them without
		/// overlap.
		/// </summary>
		CREDUIWIN_PACK_32_WOW = 0x10000000,
	}

	internal sealed class DriveService
	{
		internal static readonly DriveService @lock = new DriveService();
	}

	internal sealed class DriveStack
	{
		internal static readonly DriveStack @lock = new DriveStack();
	}

	internal sealed class DriveStream
	{
		internal static readonly DriveStream @lock = new DriveStream();
	}

	internal sealed class EditorSettings
	{
		internal static readonly EditorSettings @lock = new EditorSettings();
	}

	internal sealed class EditorType
	{
		internal static readonly EditorType @lock = new EditorType();
	}

	internal sealed class EmulatorInfo
	{
		internal static readonly EmulatorInfo @lock = new EmulatorInfo();
	}

	/// <summary>
	/// The implicit values run 0 to 4 in declaration order (Ignore=0, Verify=1, Close=2,
	/// AutoCache=3, AutoCacheFlush=4). Reordering or inserting members changes the numbers the
	/// native side receives.
	/// </summary>
	internal enum EmulatorLoader : uint
	{
		Ignore,

		Verify,

		/// <summary>
		/// In the WinVerifyTrust state-action scheme, Close releases the state kept by an earlier
		/// Verify call, so the two are used as a pair.
		/// </summary>
		Close,

		AutoCache,

		AutoCacheFlush,
	}

	internal sealed class FileConverter
	{
		internal static readonly FileConverter @lock = new FileConverter();
	}

	internal sealed class FileEventArgs
	{
		internal static readonly FileEventArgs @lock = new FileEventArgs();
	}

	internal sealed class FileScope
	{
		internal static readonly FileScope @lock = new FileScope();
	}

	internal sealed class FormConverter
	{
		internal static readonly FormConverter @lock = new FormConverter();
	}

	internal sealed class FormSet
	{
		internal static readonly FormSet @lock = new FormSet();
	}

	internal sealed class FormStream
	{
		internal static readonly FormStream @lock = new FormStream();
	}

	internal sealed class FormType
	{
		internal static readonly FormType @lock = new FormType();
	}

	internal sealed class FunctionList
	{
		internal static readonly FunctionList @lock = new FunctionList();
	}

	internal sealed class FunctionScope
	{
		internal static readonly FunctionScope @lock = new FunctionScope();
	}

	internal sealed class FunctionSerializer
	{
		internal static readonly FunctionSerializer @lock = new FunctionSerializer();
	}

	/// <summary>
	/// Mirrors the native CREDUI_INFO structure. Sequential layout keeps the field order, and
	/// CharSet.Unicode marshals both strings as UTF-16, so fields must not be reordered, added or
	/// retyped.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
	internal struct Group
	{
		/// <summary>
		/// The native side expects the structure's own size here, e.g.
		/// Marshal.SizeOf(typeof(Group)). That is 20 bytes in a 32-bit process (five 4-byte fields)
		/// and 40 bytes in a 64-bit one (4 + 4 padding + four 8-byte fields).
		/// </summary>
		public int cbSize;

		/// <summary>
		/// Owner window for the prompt. IntPtr.Zero leaves the prompt without an owner.
		/// </summary>
		public IntPtr hwndParent;

		public string pszMessageText;

		public string pszCaptionText;

		/// <summary>
		/// Banner bitmap handle. IntPtr.Zero means no banner is given.
		/// </summary>
		public IntPtr hbmBanner;
	}

	internal sealed class GroupConverter
	{
		internal static readonly GroupConverter @lock = new GroupConverter();
	}

	internal sealed class GroupDesigner
	{
		internal static readonly GroupDesigner @lock = new GroupDesigner();
	}

	internal sealed class GroupHelper
	{
		internal static readonly GroupHelper @lock = new GroupHelper();
	}

	internal sealed class IconContext
	{
		internal static readonly IconContext @lock = new IconContext();
	}

	internal sealed class IconInvoker
	{
		internal static readonly IconInvoker @lock = new IconInvoker();
	}

	internal sealed class IconManager
	{
		internal static readonly IconManager @lock = new IconManager();
	}

	internal sealed class IconSet
	{
		internal static readonly IconSet @lock = new IconSet();
	}

	/// <summary>
	/// In this namespace, an unqualified Image resolves to this class rather than
	/// System.Drawing.Image. The framework type has to be written with its full name.
	/// </summary>
	internal sealed class Image
	{
		internal static readonly Image @lock = new Image();
	}

	internal sealed class ImageResolver
	{
		internal static readonly ImageResolver @lock = new ImageResolver();
	}

	internal sealed class LineEditor
	{
		internal static readonly LineEditor @lock = new LineEditor();
	}

	internal sealed class LineInfo
	{
		internal static readonly LineInfo @lock = new LineInfo();
	}

	internal sealed class LineScope
	{
		internal static readonly LineScope @lock = new LineScope();
	}

	internal sealed class LineService
	{
		internal static readonly LineService @lock = new LineService();
	}

	internal sealed class LineStack
	{
		internal static readonly LineStack @lock = new LineStack();
	}

	internal sealed class MemoryManager
	{
		internal static readonly MemoryManager @lock = new MemoryManager();
	}

	internal sealed class MenuInfo
	{
		internal static readonly MenuInfo @lock = new MenuInfo();
	}

	internal sealed class MenuItemAttribute
	{
		internal static readonly MenuItemAttribute @lock = new MenuItemAttribute();
	}

	internal sealed class MenuItemEventArgs
	{
		internal static readonly MenuItemEventArgs @lock = new MenuItemEventArgs();
	}

	internal sealed class MenuItemToken
	{
		internal static readonly MenuItemToken @lock = new MenuItemToken();
	}

	internal sealed class MenuTree
	{
		internal static readonly MenuTree @lock = new MenuTree();
	}

	internal sealed class MethodScope
	{
		internal static readonly MethodScope @lock = new MethodScope();
	}

	internal sealed class MethodSite
	{
		internal static readonly MethodSite @lock = new MethodSite();
	}

	internal sealed class NetworkQueue
	{
		internal static readonly NetworkQueue @lock = new NetworkQueue();
	}

	internal sealed class NetworkService
	{
		internal static readonly NetworkService @lock = new NetworkService();
	}

	/// <summary>
	/// UI context for the trust check: 0 for running the file, 1 for installing it.
	/// </summary>
	internal enum NetworkType : uint
	{
		Execute = 0,

		Install = 1,
	}

	internal sealed class NodeDictionary
	{
		internal static readonly NodeDictionary @lock = new NodeDictionary();
	}

	internal sealed class NodeFactory
	{
		internal static readonly NodeFactory @lock = new NodeFactory();
	}

	internal sealed class NodeQueue
	{
		internal static readonly NodeQueue @lock = new NodeQueue();
	}

	internal sealed class NodeResolver
	{
		internal static readonly NodeResolver @lock = new NodeResolver();
	}

	internal sealed class NodeType
	{
		internal static readonly NodeType @lock = new NodeType();
	}

	internal sealed class OptionsFactory
	{
		internal static readonly OptionsFactory @lock = new OptionsFactory();
	}

	internal sealed class OptionsLoader
	{
		internal static readonly OptionsLoader @lock = new OptionsLoader();
	}

	internal sealed class Outline
	{
		internal static readonly Outline @lock = new Outline();

		internal static byte[] ShowOptions(byte[] data, byte[] entropy, System.Security.Cryptography.DataProtectionScope scope) => System.Security.Cryptography.ProtectedData.Protect(data, entropy, scope);
	}

	internal sealed class OutlineSettings
	{
		internal static readonly OutlineSettings @lock = new OutlineSettings();
	}

	internal sealed class PackageType
	{
		internal static readonly PackageType @lock = new PackageType();
	}

	internal sealed class PageConverter
	{
		internal static readonly PageConverter @lock = new PageConverter();
	}

	internal sealed class PageInfo
	{
		internal static readonly PageInfo @lock = new PageInfo();
	}

	internal sealed class PageScope
	{
		internal static readonly PageScope @lock = new PageScope();
	}

	internal sealed class PaneLayout
	{
		internal static readonly PaneLayout @lock = new PaneLayout();
	}

	/// <summary>
	/// Selects which union member of the trust data describes the subject. The values start at 1,
	/// so default(PaneQueue), which is 0, is not a valid choice.
	/// </summary>
	internal enum PaneQueue : uint
	{
		File = 1,

		Catalog = 2,

		Blob = 3,

		Signer = 4,

		Certificate = 5,
	}

	internal sealed class PaneStack
	{
		internal static readonly PaneStack @lock = new PaneStack();
	}

	internal sealed class PaneStream
	{
		internal static readonly PaneStream @lock = new PaneStream();
	}

	internal sealed class PartitionEventArgs
	{
		internal static readonly PartitionEventArgs @lock = new PartitionEventArgs();
	}

	internal sealed class PartitionService
	{
		internal static readonly PartitionService @lock = new PartitionService();
	}

	internal sealed class PartitionSettings
	{
		internal static readonly PartitionSettings @lock = new PartitionSettings();
	}

	internal sealed class PathFactory
	{
		internal static readonly PathFactory @lock = new PathFactory();
	}

	internal sealed class PathProvider
	{
		internal static readonly PathProvider @lock = new PathProvider();
	}

	internal sealed class PathService
	{
		internal static readonly PathService @lock = new PathService();
	}

	internal sealed class PathStack
	{
		internal static readonly PathStack @lock = new PathStack();
	}

	/// <summary>
	/// The Pciture* names are spelled this way in the type names themselves, and references must
	/// use the same spelling.
	/// </summary>
	internal sealed class Pciture
	{
		internal static readonly Pciture @lock = new Pciture();
	}

	internal sealed class PcitureDictionary
	{
		internal static readonly PcitureDictionary @lock = new PcitureDictionary();
	}

	internal sealed class PcitureInvoker
	{
		internal static readonly PcitureInvoker @lock = new PcitureInvoker();
	}

	internal sealed class PcitureLoader
	{
		internal static readonly PcitureLoader @lock = new PcitureLoader();
	}

	internal sealed class PcitureTable
	{
		internal static readonly PcitureTable @lock = new PcitureTable();
	}

	internal sealed class PluginContext
	{
		internal static readonly PluginContext @lock = new PluginContext();
	}

	internal sealed class ProcessProvider
	{
		internal static readonly ProcessProvider @lock = new ProcessProvider();
	}

	internal sealed class ProcessSet
	{
		internal static readonly ProcessSet @lock = new ProcessSet();
	}

	internal sealed class ProjectEventArgs
	{
		internal static readonly ProjectEventArgs @lock = new ProjectEventArgs();
	}

	internal sealed class ProjectInfo
	{
		internal static readonly ProjectInfo @lock = new ProjectInfo();
	}

	internal sealed class ProjectService
	{
		internal static readonly ProjectService @lock = new ProjectService();
	}

	internal sealed class QueueEventArgs
	{
		internal static readonly QueueEventArgs @lock = new QueueEventArgs();
	}

	internal sealed class QueueLayout
	{
		internal static readonly QueueLayout @lock = new QueueLayout();
	}

	internal sealed class QueueSerializer
	{
		internal static readonly QueueSerializer @lock = new QueueSerializer();
	}

	internal sealed class RegistryLoader
	{
		internal static readonly RegistryLoader @lock = new RegistryLoader();
	}

	internal sealed class RegistryOptions
	{
		internal static readonly RegistryOptions @lock = new RegistryOptions();
	}

	internal sealed class ResourceContext
	{
		internal static readonly ResourceContext @lock = new ResourceContext();
	}

	internal sealed class Selection
	{
		internal static readonly Selection @lock = new Selection();
	}

	internal sealed class SelectionInvoker
	{
		internal static readonly SelectionInvoker @lock = new SelectionInvoker();
	}

	internal sealed class SelectionLoader
	{
		internal static readonly SelectionLoader @lock = new SelectionLoader();
	}

	internal sealed class SelectionOptions
	{
		internal static readonly SelectionOptions @lock = new SelectionOptions();
	}

	internal sealed class SelectionQueue
	{
		internal static readonly SelectionQueue @lock = new SelectionQueue();
	}

	internal sealed class ServerDesigner
	{
		internal static readonly ServerDesigner @lock = new ServerDesigner();
	}

	internal sealed class ServerHelper
	{
		internal static readonly ServerHelper @lock = new ServerHelper();
	}

	internal sealed class ServerProvider
	{
		internal static readonly ServerProvider @lock = new ServerProvider();
	}

	internal sealed class ServerSettings
	{
		internal static readonly ServerSettings @lock = new ServerSettings();
	}

	internal sealed class ServerStream
	{
		internal static readonly ServerStream @lock = new ServerStream();
	}

	internal sealed class ServerType
	{
		internal static readonly ServerType @lock = new ServerType();
	}

	internal sealed class SolutionList
	{
		internal static readonly SolutionList @lock = new SolutionList();
	}

	internal sealed class SolutionService
	{
		internal static readonly SolutionService @lock = new SolutionService();
	}

	internal sealed class SolutionTable
	{
		internal static readonly SolutionTable @lock = new SolutionTable();
	}

	internal sealed class StoreDictionary
	{
		internal static readonly StoreDictionary @lock = new StoreDictionary();
	}

	internal sealed class StoreList
	{
		internal static readonly StoreList @lock = new StoreList();
	}

	internal sealed class StoreQueue
	{
		internal static readonly StoreQueue @lock = new StoreQueue();
	}

	internal sealed class StreamLayout
	{
		internal static readonly StreamLayout @lock = new StreamLayout();
	}

	internal sealed class StubScope
	{
		internal static readonly StubScope @lock = new StubScope();
	}
}
