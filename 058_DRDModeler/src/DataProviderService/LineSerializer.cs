using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Runtime.InteropServices;
using PrideZa.Diagnostics;
using Unity;

namespace DRDModeler.DataProviderService;

internal sealed class LineSerializer
{
	/// <summary>
	/// Status codes reported by the native library. Positive values are licensed states, zero is
	/// undetermined and negative values are failures. The Description text is the human-readable
	/// label for each code.
	/// </summary>
	internal enum DeploymentConverter
	{
		[Description("Normal LTCO")]
		PROD_LTCO_AUTHORIZED = 0x33,
		[Description("Online concurrency LTCO")]
		PROD_LTCO_CONCURRENT = 0x35,
		[Description("NetworkMaster")]
		PROD_LTCO_ACCOUNT = 0x36,
		[Description("ABL concurrent LTCO")]
		PROD_LTCO_ACCOUNT_CONCURRENT = 0x37,
		[Description("NetworkMaster")]
		PROD_NETWORK_MASTER = 0x10,
		[Description("ActivatedNetworkLTCO")]
		PROD_NETWORK_LTCO = 0xF,
		[Description("ActivatedNetwork")]
		PROD_NETWORK = 0xE,
		[Description("ActivatedABL")]
		PROD_ABL = 4,
		[Description("ActivatedABLConcurrent")]
		PROD_ABL_CONCURRENT = 5,
		[Description("ActivatedConcurrent")]
		PROD_CONCURRENT = 3,
		[Description("InTrial")]
		PROD_INTRIAL = 2,
		[Description("Authorized")]
		PROD_AUTHORIZED = 1,
		[Description("Undetermined")]
		PROD_UNDETERMINED = 0,
		[Description("Product has expired")]
		PROD_PRODUCT_EXPIRED = -1,
		[Description("Backtime Counter Tripped")]
		PROD_BTCOUNTER = -2,
		[Description("Feature not Authorised")]
		PROD_FAETURESWICHEDOFF = -3,
		[Description("Feature/Product not Found")]
		PROD_PRODFEATNOTFOUND = -4,
		[Description("License doesn't verify")]
		PROD_LICENSE_DOESNT_VERIFY = -5,
		[Description("Returned license to server")]
		PROD_RETURNED_LICENSE = -6,
		[Description("Date set back too far")]
		PROD_DATE_SET_BACK_TOO_FAR = -7,
		[Description("Product in Invalid State")]
		PROD_INVALID_STATE = -8,
		[Description("License is a activation receipt")]
		PROD_OFFLINELIC_RECEIPT = -9,
		[Description("No Available Licenses")]
		PROD_NO_LICENSES = -50,
		[Description("Daemon Failed to Verify")]
		PROD_DAEMON_VERIFY_FAILURE = -51,
		[Description("Daemon System ID Failure")]
		PROD_DAEMON_SYSTEMID_FAILURE = -52,
		[Description("Daemon didn't find metadata")]
		PROD_DAEMON_MISSING_META = -53,
		[Description("Shafer marked Simon invalid")]
		PROD_SHAFER_INVALID = -60,
		[Description("ABL cached credentials need validattion")]
		PROD_SHAFER_CREDCHECK = -70,
		[Description("Error start")]
		PROD_SERVER_ERROR_START = 0x64,
		[Description("Product is InActive")]
		PROD_PRODINACTIVE = -110,
		[Description("Invalid Trial Period")]
		PROD_INVALIDTRIAL = -111,
		[Description("ComputerID has already been activated")]
		PROD_COMPUTERIDALREADYACTIVE = -112,
		[Description("Trial Expired")]
		PROD_TRIAL_EXPIRED = -113,
		[Description("LicenseCode is inactive")]
		PROD_LCINACTIVE = -114,
		[Description("Number of Allowed Activations Exceeded")]
		PROD_NOT_AUTHORIZED = -115,
		[Description("Subscription Expired")]
		PROD_SUBSCRIPTION_EXPIRED = -116,
		[Description("Duplicate Device ID")]
		PROD_DUPLICATE_DEVICE = -117,
		[Description("Too Many Heartbeats Missed (Network)")]
		PROD_MISSED_HEARTBEATS = -200,
		[Description("Seat Revoked By Daemon")]
		PROD_SEAT_REVOKED = -201
	}

	/// <summary>
	/// The underlying type is short because ProcessFile(short), which maps to NSASetPrivacy, takes
	/// this value as a 16-bit argument.
	/// </summary>
	internal enum OutlineEditor : short
	{
		OFF,
		ON,
		NOT_SET
	}

	internal enum ClientAttribute
	{
		FEATSTATUS_EXPIRED = -5,
		FEATSTATUS_UNAUTH = -4,
		FEATSTATUS_DENIED = -3,
		FEATSTATUS_UNKNOWN = -2,
		FEATSTATUS_ERROR = -1,
		FEATSTATUS_UNSET = 0,
		FEATSTATUS_AUTH = 1
	}

	internal enum BookmarkInvoker
	{
		POOLSTATUS_EXPIRED = -5,
		POOLSTATUS_UNAUTH = -4,
		POOLSTATUS_DENIED = -3,
		POOLSTATUS_UNKNOWN = -2,
		POOLSTATUS_ERROR = -1,
		POOLSTATUS_UNSET = 0,
		POOLSTATUS_AUTH = 1
	}

	/// <summary>
	/// Callback signature for NSLSetCredentials. A delegate passed to native code must stay
	/// referenced for as long as the library may call it, or the garbage collector can reclaim it.
	/// Open avoids this by passing null.
	/// </summary>
	internal delegate int PartitionEditor(string username, string password, IntPtr data, ref string authToken, int outDataSize, ref IntPtr outData);

	/// <summary>
	/// Resolves every string in this class, so it must be initialised before logger, which is built
	/// from one of its strings.
	/// </summary>
	private static DeploymentOptions decoder = new DeploymentOptions();

	private static readonly IIdeaLogger logger = Toolbar.ShowOptions(decoder.ProcessFile(() => PageScope.ShowOptions().ReduceOutline(), 19), default(LoggerCreationOptions));

	private const string LibraryName = "ShaferFilechck.DLL";

	private uint transactionId;

	private uint nextCaption;

	private string dataPath;

	/// <summary>
	/// Maps a code to its text. Codes 1 and any value above 18 fall through to an empty string, so
	/// callers must handle an empty result.
	/// </summary>
	internal static string ProcessFile(uint @lock)
	{
		return @lock switch
		{
			0u => decoder.ProcessFile(() => PageScope.ShowOptions().ProcessFile(), 5), 
			2u => decoder.ProcessFile(() => PageScope.ShowOptions().ShowOptions(), 5), 
			3u => decoder.ProcessFile(() => PageScope.ShowOptions().TestComponent(), 5), 
			4u => decoder.ProcessFile(() => PageScope.ShowOptions().ClearDockingPane(), 9), 
			5u => decoder.ProcessFile(() => PageScope.ShowOptions().PublishAssembly(), 9), 
			6u => decoder.ProcessFile(() => PageScope.ShowOptions().CleanFile(), 9), 
			7u => decoder.ProcessFile(() => PageScope.ShowOptions().FreePackage(), 9), 
			8u => decoder.ProcessFile(() => PageScope.ShowOptions().DisposeForm(), 15), 
			9u => decoder.ProcessFile(() => PageScope.ShowOptions().RemoveProject(), 15), 
			10u => decoder.ProcessFile(() => PageScope.ShowOptions().NavigateAction(), 21), 
			11u => decoder.ProcessFile(() => PageScope.ShowOptions().PrintDatabase(), 24), 
			12u => decoder.ProcessFile(() => PageScope.ShowOptions().PublishMemory(), 24), 
			13u => decoder.ProcessFile(() => PageScope.ShowOptions().EnableActivity(), 26), 
			14u => decoder.ProcessFile(() => PageScope.ShowOptions().PublishPane(), 26), 
			15u => decoder.ProcessFile(() => PageScope.ShowOptions().ProcessToolbox(), 26), 
			16u => decoder.ProcessFile(() => PageScope.ShowOptions().FreeMenuItem(), 26), 
			17u => decoder.ProcessFile(() => PageScope.ShowOptions().EnableServer(), 28), 
			18u => decoder.ProcessFile(() => PageScope.ShowOptions().SortStream(), 35), 
			_ => "", 
		};
	}

	/// <summary>
	/// Same mapping for a second code range. Anything above 4 yields an empty string.
	/// </summary>
	internal static string ShowOptions(uint @lock)
	{
		return @lock switch
		{
			0u => decoder.ProcessFile(() => PageScope.ShowOptions().Open(), 36), 
			1u => decoder.ProcessFile(() => PageScope.ShowOptions().InsertProcess(), 36), 
			2u => decoder.ProcessFile(() => PageScope.ShowOptions().CleanServer(), 36), 
			3u => decoder.ProcessFile(() => PageScope.ShowOptions().IncreaseConnection(), 36), 
			4u => decoder.ProcessFile(() => PageScope.ShowOptions().DisconnectView(), 38), 
			_ => "", 
		};
	}

	internal int ProcessFile(ref bool @lock, PageManager nextCaption)
	{
		FormHelper fh = new FormHelper();
		int num = 0;
		FunctionList.ShowOptions();
		uint value = (uint)ShowOptions(() => 150);
		// The instance offset is only computed when all three values from fh are non-zero.
		// Otherwise it stays 0 and every "- (int)nextCaption" below leaves results unchanged. It
		// must be set before any wrapper that subtracts it is called.
		if (PcitureLoader.ShowOptions(fh) != 0)
		{
			if (PartitionService.ShowOptions(fh) != 0 && DeviceEventArgs.ShowOptions(fh) != 0)
			{
				this.nextCaption = BookmarkStack.ShowOptions(value, PcitureLoader.ShowOptions(fh), PartitionService.ShowOptions(fh), DeviceEventArgs.ShowOptions(fh));
			}
		}
		string text = string.Empty;
		string text2 = string.Empty;
		string text3 = string.Empty;
		string text4 = string.Empty;
		// With no PageManager these four settings are sent as empty strings rather than left out.
		if (nextCaption != null)
		{
			text = DirectoryProvider.ShowOptions(nextCaption);
			int num5 = DriveStream.ShowOptions(nextCaption);
			text2 = BitmapDesigner.ShowOptions(ref num5);
			text3 = PartitionEventArgs.ShowOptions(nextCaption);
			text4 = RegistryLoader.ShowOptions(nextCaption);
		}
		dataPath = ConfigEventArgs.ShowOptions(StoreList.ShowOptions(Environment.SpecialFolder.ApplicationData), decoder.ProcessFile(() => PageScope.ShowOptions().EnableCommand(), 38));
		// The directory is created if missing, before the library is pointed at a data path under
		// the same application-data folder.
		if (!ConfigSettings.ShowOptions(dataPath))
		{
			CommandScope.ShowOptions(dataPath);
		}
		// This second path is the one stored in dataPath. It is passed into the settings and later
		// scanned for cache files.
		dataPath = ConfigEventArgs.ShowOptions(StoreList.ShowOptions(Environment.SpecialFolder.ApplicationData), decoder.ProcessFile(() => PageScope.ShowOptions().JoinDisk(), 40));
		bool flag = false;
		IIdeaDiagnosticsSettings iIdeaDiagnosticsSettings = MenuTree.ShowOptions();
		if (iIdeaDiagnosticsSettings != null)
		{
			flag = WindowResolver.ShowOptions(iIdeaDiagnosticsSettings);
		}
		// One of two values is chosen depending on whether diagnostics settings exist and
		// WindowResolver reports true for them. Without settings the first value is always used.
		int num2 = ((!flag) ? ShowOptions(() => 3) : ShowOptions(() => 4));
		// Every entry below is added to this one dictionary. DeviceLayout then turns it into the
		// single settings string passed to NalpLibOpen.
		Dictionary<string, string> dictionary = ResourceContext.ShowOptions();
		NetworkService.ShowOptions(dictionary, decoder.ProcessFile(() => PageScope.ShowOptions().SplitSelection(), 40), BitmapDesigner.ShowOptions(ref num2));
		Dictionary<string, string> dictionary3 = dictionary;
		string add = decoder.ProcessFile(() => PageScope.ShowOptions().DeleteDockingPane(), 27);
		int num6 = ShowOptions(() => 524800);
		NetworkService.ShowOptions(dictionary3, add, BitmapDesigner.ShowOptions(ref num6));
		Dictionary<string, string> dictionary4 = dictionary;
		string item = decoder.ProcessFile(() => PageScope.ShowOptions().ResolveCondition(), 2);
		int num7 = ShowOptions(() => 0);
		NetworkService.ShowOptions(dictionary4, item, BitmapDesigner.ShowOptions(ref num7));
		NetworkService.ShowOptions(dictionary, decoder.ProcessFile(() => PageScope.ShowOptions().ReduceAspect(), 2), dataPath);
		Dictionary<string, string> dictionary5 = dictionary;
		string item2 = decoder.ProcessFile(() => PageScope.ShowOptions().QuoteContext(), 2);
		int num8 = ShowOptions(() => 300);
		NetworkService.ShowOptions(dictionary5, item2, BitmapDesigner.ShowOptions(ref num8));
		Dictionary<string, string> dictionary6 = dictionary;
		string item3 = decoder.ProcessFile(() => PageScope.ShowOptions().SelectActivity(), 6);
		int num9 = ShowOptions(() => 25);
		NetworkService.ShowOptions(dictionary6, item3, BitmapDesigner.ShowOptions(ref num9));
		Dictionary<string, string> dictionary7 = dictionary;
		string item4 = decoder.ProcessFile(() => PageScope.ShowOptions().ChangeAspect(), 6);
		int num10 = ShowOptions(() => 10);
		NetworkService.ShowOptions(dictionary7, item4, BitmapDesigner.ShowOptions(ref num10));
		Dictionary<string, string> dictionary8 = dictionary;
		string item5 = decoder.ProcessFile(() => PageScope.ShowOptions().AddIcon(), 11);
		int num11 = ShowOptions(() => 10);
		NetworkService.ShowOptions(dictionary8, item5, BitmapDesigner.ShowOptions(ref num11));
		NetworkService.ShowOptions(dictionary, decoder.ProcessFile(() => PageScope.ShowOptions().OpenPath(), 13), text);
		NetworkService.ShowOptions(dictionary, decoder.ProcessFile(() => PageScope.ShowOptions().FormatWindow(), 13), text2);
		NetworkService.ShowOptions(dictionary, decoder.ProcessFile(() => PageScope.ShowOptions().GenerateVector(), 17), text3);
		NetworkService.ShowOptions(dictionary, decoder.ProcessFile(() => PageScope.ShowOptions().DeleteSolution(), 8), text4);
		Dictionary<string, string> dictionary9 = dictionary;
		string item6 = decoder.ProcessFile(() => PageScope.ShowOptions().ExtractRegistry(), 88);
		int num12 = ShowOptions(() => 1);
		NetworkService.ShowOptions(dictionary9, item6, BitmapDesigner.ShowOptions(ref num12));
		Dictionary<string, string> dictionary10 = dictionary;
		string item7 = decoder.ProcessFile(() => PageScope.ShowOptions().TestQueue(), 88);
		int num13 = ShowOptions(() => 1);
		NetworkService.ShowOptions(dictionary10, item7, BitmapDesigner.ShowOptions(ref num13));
		NetworkService.ShowOptions(dictionary, decoder.ProcessFile(() => PageScope.ShowOptions().ChangeMenu(), 88), DomainInfo.ShowOptions(ref value));
		NetworkService.ShowOptions(dictionary, decoder.ProcessFile(() => PageScope.ShowOptions().DisconnectPartition(), 88), dataPath);
		Dictionary<string, string> dictionary11 = dictionary;
		string item8 = decoder.ProcessFile(() => PageScope.ShowOptions().SearchEditor(), 88);
		int num14 = ShowOptions(() => 0);
		NetworkService.ShowOptions(dictionary11, item8, BitmapDesigner.ShowOptions(ref num14));
		// A null from fh is replaced by an empty string so the settings never hold a null value.
		NetworkService.ShowOptions(dictionary, decoder.ProcessFile(() => PageScope.ShowOptions().RebuildImage(), 1), TemplateSet.ShowOptions(fh) ?? string.Empty);
		NetworkService.ShowOptions(dictionary, decoder.ProcessFile(() => PageScope.ShowOptions().CopyFile(), 6), MethodProvider.ShowOptions(fh) ?? string.Empty);
		NetworkService.ShowOptions(dictionary, decoder.ProcessFile(() => PageScope.ShowOptions().EnableImage(), 11), QueueEventArgs.ShowOptions(fh) ?? string.Empty);
		NetworkService.ShowOptions(dictionary, decoder.ProcessFile(() => PageScope.ShowOptions().PrintPage(), 18), AspectStack.ShowOptions(fh) ?? string.Empty);
		string text5 = DeviceLayout.ShowOptions(dictionary, decoder.ProcessFile(() => PageScope.ShowOptions().BuildActivator(), 40));
		try
		{
			// The first attempt to open the library with the generated settings.
			num = ProcessFile(text5);
			// These two results mean the cached library state is unusable. Matching files in
			// dataPath are deleted and the open is tried exactly once more.
			if (num == ShowOptions(() => -7089) || num == ShowOptions(() => -2023))
			{
				NodeFactory.ShowOptions(logger, NetworkQueue.ShowOptions(decoder.ProcessFile(() => PageScope.ShowOptions().ExtractDevice(), 197), num));
				FileInfo[] array = RegistryOptions.ShowOptions(EmulatorInfo.ShowOptions(dataPath));
				for (int i = 0; i < array.Length; i++)
				{
					FileInfo fileInfo = array[i];
					// Only files for which the comparison returns non-zero are deleted. Others in
					// the folder are kept.
					if (DeviceDesigner.ShowOptions(DeploymentAttribute.ShowOptions(fileInfo), QueueInvoker.ShowOptions(126), true) != 0)
					{
						Connection.ShowOptions(fileInfo);
					}
				}
				num = ProcessFile(text5);
			}
			// For this result the library is closed, the thread waits 1000 ms and the open is
			// repeated once. Only the last result is checked below.
			if (num == ShowOptions(() => -3638))
			{
				ProcessFile();
				ConditionService.ShowOptions(1000);
				num = ProcessFile(text5);
			}
			// Any negative result stops here and is returned, except this one code, which is
			// allowed through to validation.
			if (num != ShowOptions(() => -1074) && num < 0)
			{
				int result = num;
				return result;
			}
			// A non-zero privacy value from NSAGetPrivacy is switched OFF. The result of setting
			// it is not checked.
			if (PublishPane() != 0)
			{
				int num4 = ProcessFile(OutlineEditor.OFF);
			}
		}
		catch (BadImageFormatException ex)
		{
			SelectionInvoker.ShowOptions(logger, decoder.ProcessFile(() => PageScope.ShowOptions().ConnectAssistant(), 189), ex);
			@lock = true;
			int result = num;
			return result;
		}
		catch (Exception ex2)
		{
			SelectionInvoker.ShowOptions(logger, decoder.ProcessFile(() => PageScope.ShowOptions().EnableControl(), 24), ex2);
			int result = num;
			return result;
		}
		// Runs only after a successful open. Negative validation results are logged and returned
		// unchanged.
		num = PrintDatabase(FileEventArgs.ShowOptions(fh), ServerProvider.ShowOptions(fh));
		if (num < 0)
		{
			DirectoryInfo.ShowOptions(logger, NetworkQueue.ShowOptions(decoder.ProcessFile(() => PageScope.ShowOptions().OrderEmulator(), 113), num));
			return num;
		}
		return num;
	}

	/// <summary>
	/// Arguments for which DeploymentType.ShowOptions returns true are sent to NSASysInfo as null.
	/// The last string is always null.
	/// </summary>
	internal int EnableActivity(string @lock, string nextCaption, string uriAvailable, string handlerToken, string sessionCount, string propStoreLength)
	{
		uint activeHandler = 0u;
		return TestComponent(DeploymentType.ShowOptions(@lock) ? null : @lock, DeploymentType.ShowOptions(nextCaption) ? null : nextCaption, DeploymentType.ShowOptions(uriAvailable) ? null : uriAvailable, DeploymentType.ShowOptions(handlerToken) ? null : handlerToken, DeploymentType.ShowOptions(sessionCount) ? null : sessionCount, DeploymentType.ShowOptions(propStoreLength) ? null : propStoreLength, null, ref activeHandler);
	}

	internal int PublishPane()
	{
		return PublishMemory();
	}

	internal int ProcessFile(OutlineEditor @lock)
	{
		return ProcessFile((short)@lock);
	}

	/// <summary>
	/// Shuts the library down. Cached analytics are sent first, but that result is overwritten. The
	/// application-stop result decides whether NalpLibClose runs: a non-zero result skips the close
	/// and is returned.
	/// </summary>
	internal int ShowOptions(string @lock)
	{
		uint uriAvailable = 0u;
		string nextCaption = "";
		int num = ClearDockingPane(@lock, ref uriAvailable);
		// transactionId is passed by reference, so the native call can update it for later calls.
		num = ProcessFile(DeploymentType.ShowOptions(@lock) ? null : @lock, DeploymentType.ShowOptions(nextCaption) ? null : nextCaption, ref transactionId);
		if (num != 0)
		{
			return num;
		}
		num = ProcessFile();
		return num;
	}

	internal int ProcessToolbox()
	{
		return ProcessFile();
	}

	internal int ShowOptions(string @lock, string nextCaption, ref uint uriAvailable)
	{
		return ProcessFile(@lock, nextCaption, null, ref uriAvailable);
	}

	internal int ProcessFile(string @lock, string nextCaption, uint uriAvailable)
	{
		// nextCaption2 is always empty here, so the third native argument depends only on how
		// DeploymentType.ShowOptions treats an empty string.
		string nextCaption2 = "";
		string @lock2 = @lock;
		string text = nextCaption;
		string uriAvailable2;
		if (!DeploymentType.ShowOptions(nextCaption2))
		{
			uriAvailable2 = nextCaption2;
		}
		else
		{
			uriAvailable2 = null;
		}
		return ShowOptions(@lock2, text, uriAvailable2, ref uriAvailable);
	}

	/// <summary>
	/// Both values come from NSLGetLicenseInfo and are converted before being returned. Only the
	/// status has the instance offset subtracted.
	/// </summary>
	internal int FreeMenuItem(ref uint @lock, ref uint nextCaption)
	{
		int result = RemoveProject(out var nextCaption2, out var nextCaption3);
		@lock = DeploymentSettings.ShowOptions(IconManager.ShowOptions(ref nextCaption2));
		nextCaption = DeploymentSettings.ShowOptions(IconManager.ShowOptions(ref nextCaption3));
		return result - (int)this.nextCaption;
	}

	/// <summary>
	/// Pattern for native strings: the pointer is copied into a managed string first and then
	/// released with NSLFree. Swapping those steps would read freed memory. The result of the free
	/// is ignored.
	/// </summary>
	internal int ProcessFile(out string @lock)
	{
		int result = ProcessFile(out IntPtr nextCaption2) - (int)nextCaption;
		@lock = ProjectService.ShowOptions(nextCaption2);
		int num = ProcessFile(nextCaption2);
		return result;
	}

	internal int ClearDockingPane(ref int @lock)
	{
		return ProcessFile(out @lock) - (int)nextCaption;
	}

	internal int TestComponent(string @lock)
	{
		// The license code is logged masked, and the null case uses a separate message.
		// MaskLicenseCode is never reached with null.
		DirectoryInfo.ShowOptions(logger, NetworkQueue.ShowOptions(decoder.ProcessFile(() => PageScope.ShowOptions().AllocatePciture(), 0), (@lock != null) ? FunctionSerializer.ShowOptions(QueueInvoker.ShowOptions(135), MaskLicenseCode(@lock), QueueInvoker.ShowOptions(135)) : QueueInvoker.ShowOptions(138)));
		int uriAvailable = 0;
		return ShowOptions(@lock, ref uriAvailable, null) - (int)nextCaption;
	}

	/// <summary>
	/// Keeps only the last four characters visible. For example "ABCD12345678" becomes
	/// "********5678". Codes of four characters or fewer are fully masked, and an empty code gives
	/// an empty string. A null argument would throw.
	/// </summary>
	private static string MaskLicenseCode(string licenseCode)
	{
		if (licenseCode.Length <= 4)
		{
			return new string('*', licenseCode.Length);
		}
		return new string('*', licenseCode.Length - 4) + licenseCode.Substring(licenseCode.Length - 4);
	}

	internal int ClearDockingPane(string @lock)
	{
		int nextCaption = 0;
		return ProcessFile(@lock, ref nextCaption) - (int)this.nextCaption;
	}

	internal int TestComponent(string @lock, ref int nextCaption)
	{
		return ShowOptions(@lock, ref nextCaption) - (int)this.nextCaption;
	}

	internal int PublishAssembly(ref int @lock)
	{
		int nextCaption = 0;
		return PublishAssembly(ref @lock, ref nextCaption) - (int)this.nextCaption;
	}

	internal int ShowOptions(ref string @lock)
	{
		int result = TestComponent(out IntPtr nextCaption2) - (int)nextCaption;
		@lock = ProjectService.ShowOptions(nextCaption2);
		int num = ProcessFile(nextCaption2);
		return result;
	}

	internal int TestComponent(ref uint @lock)
	{
		uint uriAvailable = 0u;
		return ClearDockingPane(ref @lock, ref uriAvailable) - (int)nextCaption;
	}

	internal int TestComponent(ref string @lock)
	{
		int result = ShowOptions(out var nextCaption) - (int)this.nextCaption;
		@lock = ProjectService.ShowOptions(nextCaption);
		int num = ProcessFile(nextCaption);
		return result;
	}

	internal int CleanFile(ref int @lock)
	{
		int nextCaption = 0;
		return CleanFile(ref @lock, ref nextCaption) - (int)this.nextCaption;
	}

	internal int ClearDockingPane(ref string @lock)
	{
		int result = ClearDockingPane(out var nextCaption) - (int)this.nextCaption;
		@lock = ProjectService.ShowOptions(nextCaption);
		ProcessFile(nextCaption);
		return result;
	}

	internal int FreePackage(ref int @lock)
	{
		int nextCaption = 0;
		return FreePackage(ref @lock, ref nextCaption) - (int)this.nextCaption;
	}

	internal int PublishAssembly(ref string @lock)
	{
		int result = PublishAssembly(out IntPtr nextCaption2) - (int)nextCaption;
		@lock = ProjectService.ShowOptions(nextCaption2);
		int num = ProcessFile(nextCaption2);
		return result;
	}

	internal int ProcessFile(string @lock, ref string nextCaption)
	{
		int result = ProcessFile(@lock, out var nextCaption2) - (int)this.nextCaption;
		nextCaption = ProjectService.ShowOptions(nextCaption2);
		ProcessFile(nextCaption2);
		return result;
	}

	/// <summary>
	/// Both arguments to NSLTestConnection2 are 0.
	/// </summary>
	internal int EnableServer()
	{
		return DisposeForm(0u, 0u) - (int)nextCaption;
	}

	/// <summary>
	/// The two arguments are passed to NSLReturnFeature in swapped order.
	/// </summary>
	internal int SortStream(string @lock, string nextCaption)
	{
		return NavigateAction(nextCaption, @lock) - (int)this.nextCaption;
	}

	internal int ClearDockingPane(string @lock, ref int nextCaption)
	{
		return ShowOptions(@lock, ref nextCaption) - (int)this.nextCaption;
	}

	internal int DisposeForm(string @lock, string nextCaption, ref int uriAvailable)
	{
		return TestComponent(nextCaption, ref uriAvailable, @lock) - (int)this.nextCaption;
	}

	internal int ShowOptions(string @lock, ref string nextCaption)
	{
		int result = ShowOptions(@lock, out var nextCaption2) - (int)this.nextCaption;
		nextCaption = ProjectService.ShowOptions(nextCaption2);
		ProcessFile(nextCaption2);
		return result;
	}

	/// <summary>
	/// Static, so unlike the instance wrappers it does not subtract the offset from the native
	/// result.
	/// </summary>
	internal static int ProcessFile(int @lock, ref string nextCaption)
	{
		int result = ProcessFile(@lock, out var nextCaption2);
		nextCaption = ProjectService.ShowOptions(nextCaption2);
		int num = ProcessFile(nextCaption2);
		return result;
	}

	/// <summary>
	/// Credentials are set without a callback or extra data. The result goes through
	/// ProcessFile(Func&lt;int&gt;), so the offset is applied.
	/// </summary>
	internal int Open(string @lock, string nextCaption)
	{
		return ProcessFile(() => ProcessFile(@lock, nextCaption, (PartitionEditor)null, 0, IntPtr.Zero));
	}

	internal int InsertProcess()
	{
		return ProcessFile(TestComponent);
	}

	internal int CleanServer()
	{
		return ProcessFile(ShowOptions);
	}

	/// <summary>
	/// Instance form: runs the call through ConditionOptions and subtracts the instance offset.
	/// </summary>
	private int ProcessFile(Func<int> @lock)
	{
		return ConditionOptions.ShowOptions(@lock) - (int)nextCaption;
	}

	/// <summary>
	/// Static form: the same runner without the offset. It is used while building the open
	/// settings, before the offset matters.
	/// </summary>
	private static int ShowOptions(Func<int> @lock)
	{
		return ConditionOptions.ShowOptions(@lock);
	}

	/// <summary>
	/// LPUTF8Str on a parameter overrides CharSet.Ansi, so these strings reach the library as
	/// UTF-8. All imports use Cdecl to match the native exports.
	/// </summary>
	[DllImport("ShaferFilechck.DLL", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi, EntryPoint = "NalpLibOpen")]
	internal static extern int ProcessFile([MarshalAs(UnmanagedType.LPUTF8Str)] string @lock);

	[DllImport("ShaferFilechck.DLL", CallingConvention = CallingConvention.Cdecl, EntryPoint = "NalpLibClose")]
	internal static extern int ProcessFile();

	[DllImport("ShaferFilechck.DLL", CallingConvention = CallingConvention.Cdecl, EntryPoint = "NSLGetLicenseStatus")]
	internal static extern int ProcessFile(out int @lock);

	[DllImport("ShaferFilechck.DLL", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi, EntryPoint = "NSLGetLicense")]
	internal static extern int ShowOptions([MarshalAs(UnmanagedType.LPUTF8Str)] string @lock, ref int nextCaption, [MarshalAs(UnmanagedType.LPUTF8Str)] string uriAvailable);

	[DllImport("ShaferFilechck.DLL", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi, EntryPoint = "NSLSetCredentials")]
	internal static extern int ProcessFile([MarshalAs(UnmanagedType.LPUTF8Str)] string @lock, [MarshalAs(UnmanagedType.LPUTF8Str)] string nextCaption, PartitionEditor uriAvailable, int handlerToken, IntPtr sessionCount);

	[DllImport("ShaferFilechck.DLL", CallingConvention = CallingConvention.Cdecl, EntryPoint = "NSLCheckCredentials")]
	internal static extern int ShowOptions();

	[DllImport("ShaferFilechck.DLL", CallingConvention = CallingConvention.Cdecl, EntryPoint = "NSLClearCredentials")]
	internal static extern int TestComponent();

	[DllImport("ShaferFilechck.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "NSLGetComputerID")]
	internal static extern int ProcessFile(out IntPtr @lock);

	[DllImport("ShaferFilechck.DLL", CallingConvention = CallingConvention.Cdecl, EntryPoint = "NSLGetSubExpSec")]
	internal static extern int ClearDockingPane(ref uint @lock, ref uint nextCaption);

	[DllImport("ShaferFilechck.DLL", CallingConvention = CallingConvention.Cdecl, EntryPoint = "NSLGetSubExpDate")]
	internal static extern int ShowOptions(out IntPtr @lock);

	[DllImport("ShaferFilechck.DLL", CallingConvention = CallingConvention.Cdecl, EntryPoint = "NSLGetTrialExpSec")]
	internal static extern int PublishAssembly(ref int @lock, ref int nextCaption);

	[DllImport("ShaferFilechck.DLL", CallingConvention = CallingConvention.Cdecl, EntryPoint = "NSLGetTrialExpDate")]
	internal static extern int TestComponent(out IntPtr @lock);

	[DllImport("ShaferFilechck.DLL", CallingConvention = CallingConvention.Cdecl, EntryPoint = "NSLGetLeaseExpSec")]
	internal static extern int CleanFile(ref int @lock, ref int nextCaption);

	[DllImport("ShaferFilechck.DLL", CallingConvention = CallingConvention.Cdecl, EntryPoint = "NSLGetLeaseExpDate")]
	internal static extern int ClearDockingPane(out IntPtr @lock);

	[DllImport("ShaferFilechck.DLL", CallingConvention = CallingConvention.Cdecl, EntryPoint = "NSLGetMaintExpSec")]
	internal static extern int FreePackage(ref int @lock, ref int nextCaption);

	[DllImport("ShaferFilechck.DLL", CallingConvention = CallingConvention.Cdecl, EntryPoint = "NSLGetMaintExpDate")]
	internal static extern int PublishAssembly(out IntPtr @lock);

	[DllImport("ShaferFilechck.DLL", CallingConvention = CallingConvention.Cdecl, EntryPoint = "NSLTestConnection2")]
	internal static extern int DisposeForm(uint @lock, uint nextCaption);

	[DllImport("ShaferFilechck.DLL", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi, EntryPoint = "NSLReturnLicense")]
	internal static extern int ProcessFile([MarshalAs(UnmanagedType.LPUTF8Str)] string @lock, ref int nextCaption);

	[DllImport("ShaferFilechck.DLL", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi, EntryPoint = "NSLGetUDFValue")]
	internal static extern int ProcessFile([MarshalAs(UnmanagedType.LPUTF8Str)] string @lock, out IntPtr nextCaption);

	[DllImport("ShaferFilechck.DLL", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi, EntryPoint = "NSLGetDeactivationCertReq")]
	internal static extern int ShowOptions([MarshalAs(UnmanagedType.LPUTF8Str)] string @lock, out IntPtr nextCaption);

	/// <summary>
	/// Returns a native string that must be released with ProcessFile(IntPtr), which maps to
	/// NSLFree.
	/// </summary>
	[DllImport("ShaferFilechck.DLL", CallingConvention = CallingConvention.Cdecl, EntryPoint = "NalpGetErrorMsg")]
	internal static extern int ProcessFile(int @lock, out IntPtr nextCaption);

	/// <summary>
	/// Every IntPtr string returned by the imports above must be passed here exactly once, after it
	/// has been copied.
	/// </summary>
	[DllImport("ShaferFilechck.DLL", CallingConvention = CallingConvention.Cdecl, EntryPoint = "NSLFree")]
	internal static extern int ProcessFile(IntPtr @lock);

	[DllImport("ShaferFilechck.DLL", CallingConvention = CallingConvention.Cdecl, EntryPoint = "NSLGetLicenseInfo")]
	internal static extern int RemoveProject(out IntPtr @lock, out IntPtr nextCaption);

	[DllImport("ShaferFilechck.DLL", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi, EntryPoint = "NSLCheckoutFeature")]
	internal static extern int TestComponent([MarshalAs(UnmanagedType.LPUTF8Str)] string @lock, ref int nextCaption, [MarshalAs(UnmanagedType.LPUTF8Str)] string uriAvailable);

	[DllImport("ShaferFilechck.DLL", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi, EntryPoint = "NSLReturnFeature")]
	internal static extern int NavigateAction([MarshalAs(UnmanagedType.LPUTF8Str)] string @lock, [MarshalAs(UnmanagedType.LPUTF8Str)] string nextCaption);

	[DllImport("ShaferFilechck.DLL", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi, EntryPoint = "NSLGetFeatureStatus")]
	internal static extern int ShowOptions([MarshalAs(UnmanagedType.LPUTF8Str)] string @lock, ref int nextCaption);

	[DllImport("ShaferFilechck.DLL", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi, EntryPoint = "NSAFeatureStart")]
	internal static extern int ProcessFile([MarshalAs(UnmanagedType.LPUTF8Str)] string @lock, [MarshalAs(UnmanagedType.LPUTF8Str)] string nextCaption, [MarshalAs(UnmanagedType.LPUTF8Str)] string uriAvailable, ref uint handlerToken);

	[DllImport("ShaferFilechck.DLL", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi, EntryPoint = "NSAFeatureStop")]
	internal static extern int ShowOptions([MarshalAs(UnmanagedType.LPUTF8Str)] string @lock, [MarshalAs(UnmanagedType.LPUTF8Str)] string nextCaption, [MarshalAs(UnmanagedType.LPUTF8Str)] string uriAvailable, ref uint handlerToken);

	[DllImport("ShaferFilechck.DLL", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi, EntryPoint = "NSASysInfo")]
	internal static extern int TestComponent([MarshalAs(UnmanagedType.LPUTF8Str)] string @lock, [MarshalAs(UnmanagedType.LPUTF8Str)] string nextCaption, [MarshalAs(UnmanagedType.LPUTF8Str)] string uriAvailable, [MarshalAs(UnmanagedType.LPUTF8Str)] string handlerToken, [MarshalAs(UnmanagedType.LPUTF8Str)] string sessionCount, [MarshalAs(UnmanagedType.LPUTF8Str)] string propStoreLength, [MarshalAs(UnmanagedType.LPUTF8Str)] string propStoreInstance, ref uint activeHandler);

	[DllImport("ShaferFilechck.DLL", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi, EntryPoint = "NSAAppStop")]
	internal static extern int ProcessFile([MarshalAs(UnmanagedType.LPUTF8Str)] string @lock, [MarshalAs(UnmanagedType.LPUTF8Str)] string nextCaption, ref uint uriAvailable);

	[DllImport("ShaferFilechck.DLL", CallingConvention = CallingConvention.Cdecl, EntryPoint = "NSAValidateLibrary")]
	internal static extern int PrintDatabase(int @lock, int nextCaption);

	[DllImport("ShaferFilechck.DLL", CallingConvention = CallingConvention.Cdecl, EntryPoint = "NSAGetPrivacy")]
	internal static extern int PublishMemory();

	/// <summary>
	/// Takes a 16-bit value, which matches the short underlying type of OutlineEditor.
	/// </summary>
	[DllImport("ShaferFilechck.DLL", CallingConvention = CallingConvention.Cdecl, EntryPoint = "NSASetPrivacy")]
	internal static extern int ProcessFile(short @lock);

	[DllImport("ShaferFilechck.DLL", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi, EntryPoint = "NSASendCache")]
	internal static extern int ClearDockingPane([MarshalAs(UnmanagedType.LPUTF8Str)] string @lock, ref uint nextCaption);
}
