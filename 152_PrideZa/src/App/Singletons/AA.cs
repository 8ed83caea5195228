/*
 * Turns a selection from a steel model into connection data and keeps the runtime it needs in
 * place. The constructor stores the design code, builds a hidden WPF window when no application
 * object is found, and registers ResolveAssembly; Dispose unregisters it once. GetSelection runs a
 * seat status check before asking for a selection and returns null when that check fails.
 * GetConnectionData and CollectBeams both end in ConvertSelection, which builds an open model,
 * asks a connection service for templates and settings, and merges them into the returned
 * contract. ToolConfig is a separate holder of settings values.
 */
using Autodesk.AdvanceSteel.CADAccess;
using Autodesk.AdvanceSteel.CADLink.Database;
using Autodesk.AdvanceSteel.Modelling;
using ConModeler.Data;
using SyneLin.ConnectionService.Service;
using SyneLin.LTools;
using SyneLin.OpenModel;
using SyneLin.OpenModel.Result;
using SyneLin.WsBase;
using SyneLin.WsLibCssService;
using PrideZa.AdvanceSteel;
using PrideZa.CADCommon;
using PrideZa.Diagnostics;
using PrideZa.License.Seat;
using PrideZa.License.Tools;
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows;

namespace App.Singletons
{
	internal partial class ModelConverter : IDisposable
	{
		/// <summary>
		/// The three type constants are compared in CollectBeams with the object type of each
		/// selected object; any other type is skipped.
		/// </summary>
		private const int StraightBeamType = 203;

		private const int CompoundStraightBeamType = 217;

		private const int PolyBeamType = 218;

		private bool disposed;

		/// <summary>
		/// Static, so one tracking object is shared by all instances; GetSelection creates it on
		/// its first successful seat check.
		/// </summary>
		private static ApplicationTracking applicationTracking;

		private CodeType designCode;

		/// <summary>
		/// Static, so a value set here is seen by every converter in the process.
		/// </summary>
		private static string ideaInstallDir;

		/// <summary>
		/// Each converter builds its own logger when it is constructed.
		/// </summary>
		private IIdeaLogger logger = ValeToken.Invoke(MessageResourceProvider.GetString(145), default(LoggerCreationOptions));

		internal CodeType DesignCode
		{
			get
			{
				return designCode;
			}
			set
			{
				designCode = value;
			}
		}

		public static string IdeaInstallDir
		{
			get
			{
				return ideaInstallDir;
			}
			set
			{
				ideaInstallDir = value;
			}
		}

		internal ModelConverter(CodeType designCode)
		{
			DuneNozzle.Invoke(this, designCode);
			// The hidden window is only built when the helper yields no application; a new
			// Application is constructed and the helper is called again to get it.
			if ((object)Cursor.Invoke() == null)
			{
				new Application();
				Application app = Cursor.Invoke();
				// The window is given zero for two values, no window style and three flags, then
				// handed to the application with its owner.
				Window hiddenWindow = new Window();
				Marker119.Call(hiddenWindow, 0.0);
				SingletonHolder084.Call(hiddenWindow, 0.0);
				Mu.Call(hiddenWindow, value: false);
				WindowStyleHolder.Call(hiddenWindow, WindowStyle.None);
				Marker056.Call(hiddenWindow, value: false);
				Session.Call(hiddenWindow, value: true);
				SingletonHolder83.Call(app, hiddenWindow);
			}
			CedarDrum.Invoke(InstanceHolder075.Invoke(InstanceHolder022.Call(SingletonHolder91.Invoke())));
			// ResolveAssembly is handed over as a ResolveEventHandler; Dispose passes a new
			// handler for the same method to another helper, which pairs the two calls over the
			// converter's life.
			Holder021.Call(SingletonHolder74.Invoke(), new ResolveEventHandler(ResolveAssembly));
		}

		internal static string GetAppName()
		{
			return MessageResourceProvider.GetString(1);
		}

		internal static string GetLocalAppDataDir()
		{
			return InstanceHolder66.Invoke(Marker039.Invoke(Environment.SpecialFolder.LocalApplicationData), MessageResourceProvider.GetString(14));
		}

		internal static string GetVersionedDataDir()
		{
			return InstanceHolder66.Invoke(GetLocalAppDataDir(), Spinner.Invoke().ToString());
		}

		public string ComputeMachineId()
		{
			return EmberSlot.Call(Marker102.Call(SingletonHolder127.Invoke()));
		}

		internal SelectionDescriptor GetSelection(bool primaryOption = false, bool secondaryOption = false)
		{
			// The seat value comes back through a ref parameter, so it stays null if the helper
			// never sets it.
			object seatState = default(object);
			LogInfoWriter.Call(logger, MessageResourceProvider.GetString(29), null);
			StringDecoder decoder = new StringDecoder();
			try
			{
				CedarNode.Invoke(LicenseObjectFactory.CreateInstance<ISeatStatusProvider>(), null);
				SingletonHolder094.Call(SingletonHolder76.Call(InstanceHolder90.Invoke()), 1034, ref seatState);
				// A null or zero seat value throws on purpose, so the catch block below handles it
				// like any other failure. Unboxing to uint also throws if the helper stored a
				// boxed value of another type.
				if (seatState == null || (uint)seatState == 0u)
				{
					// The byte-array delegate is created on first use and kept in DelegateCache,
					// so later failures reuse it.
					throw Marker041.Invoke(decoder.Decode(DelegateCache.PrimaryResourceProvider ?? (DelegateCache.PrimaryResourceProvider = new Func<byte[]>(DelegateCache.Instance.GetPrimaryResource)), (byte)0, '\0'));
				}
			}
			catch (Exception)
			{
				// Any exception in the seat check ends here: a decoded message is passed to a
				// helper, and null tells callers such as GetConnectionData to stop.
				YarrowTag.Invoke(decoder.Decode(DelegateCache.FallbackResourceProvider ?? (DelegateCache.FallbackResourceProvider = new Func<byte[]>(DelegateCache.Instance.GetFallbackResource)), (byte)0, '\0'));
				return null;
			}
			// Tracking is set up only once per process, after the first check that passes.
			if ((object)applicationTracking == null)
			{
				applicationTracking = MapleToken.Invoke(MessageResourceProvider.GetString(70));
				Holder010.Call(applicationTracking, GetAppName());
			}
			InstanceHolder1162.Call(logger, Holder032.Invoke(GetAppName(), null, 0), null, null);
			return SelectionProvider.Invoke().GetSelection(primaryOption, secondaryOption);
		}

		internal ConDataContract GetConnectionData(bool primaryOption = false)
		{
			// A null selection, which GetSelection returns when the seat check fails, is passed on
			// as null without conversion.
			SelectionDescriptor selection = GetSelection(primaryOption, false);
			if (selection == null)
			{
				return null;
			}
			return ConvertSelection(selection);
		}

		internal ConDataContract CollectBeams(SelectionDescriptor selection)
		{
			Holder015.Call(selection, GaleNode.Invoke());
			// The list enumerator is a struct, so it is passed by ref; a copy would not advance
			// and the loop would never end.
			List<ObjectId>.Enumerator enumerator = InstanceHolder071.Call(InstanceHolder07.Call(selection));
			try
			{
				while (SingletonHolder77.Invoke(ref enumerator))
				{
					ObjectId objectId = Holder124.Invoke(ref enumerator);
					ObjectIdHandleHolder.Call(objectId);
					FilerObject filerObject = InstanceHolder131.Invoke(objectId);
					// Objects that this check matches are skipped before their type is read.
					if (InstanceHolder100.Invoke(filerObject, null))
					{
						continue;
					}
					FilerObject.eObjectType objectType = GladeAnchor.Call(filerObject);
					if ((int)objectType != StraightBeamType)
					{
						if ((int)objectType != CompoundStraightBeamType)
						{
							if ((int)objectType != PolyBeamType)
							{
								continue;
							}
							// Each matched object is cast and added to the same list on the
							// selection, so all three beam kinds are converted together.
							PolyBeam polyBeam = filerObject as PolyBeam;
							BeamListAdder.Call(Marker063.Call(selection), polyBeam);
						}
						else
						{
							CompoundStraightBeam compoundBeam = filerObject as CompoundStraightBeam;
							BeamListAdder.Call(Marker063.Call(selection), compoundBeam);
						}
					}
					else
					{
						Beam beam = filerObject as Beam;
						BeamListAdder.Call(Marker063.Call(selection), beam);
					}
				}
			}
			finally
			{
				// Disposing in finally releases the enumerator even when a lookup or a cast
				// throws.
				enumerator.Dispose();
			}
			return ConvertSelection(selection);
		}

		internal ConDataContract ConvertSelection(SelectionDescriptor selection)
		{
			AdvanceSteelToIOM converter = Marker100.Invoke();
			// Fresh point, selection and member id tables are set before each conversion, so ids
			// from an earlier call are not reused.
			converter.ConversionPointIdTable = LumenHinge.Invoke();
			converter.ConversionSelectionIdTable = LumenHinge.Invoke();
			converter.ConversionMemberIdTable = LumenHinge.Invoke();
			CountryCode countryCode = (CountryCode)InstanceHolder1312.Invoke(TypeResolver.Invoke(typeof(CountryCode).TypeHandle), CountryCodeProvider.GetCountryCode(InstanceHolder123.Invoke(this)));
			OpenModel openModel = ValeSlot.Call(converter, countryCode);
			OpenModelResult newResult = SingletonHolder009.Invoke();
			// Both locals refer to the same result object; member results added through one are
			// visible through openModelResult.
			OpenModelResult resultToFill = newResult;
			List<ResultOnMembers> memberResults = SingletonHolder054.Invoke();
			LumenTag.Call(memberResults, FernFlask.Invoke());
			SingletonHolder75.Call(resultToFill, memberResults);
			OpenModelResult openModelResult = newResult;
			Marker074.Call(converter, openModel, selection);
			IList<Tuple<string, string, string, string>> connectionTemplates = null;
			IList<Tuple<string, string, string>> connectionSettings = null;
			SingletonHolder130.Invoke(MessageResourceProvider.GetString(99));
			// The self-hosted flag is set before the service instance is obtained at the next
			// line.
			ConnectionSrvSingleton.IsSelfHosted = true;
			ConnectionSrv service = Window2.Invoke();
			try
			{
				// Templates and settings are both requested with the same value taken from the
				// open model.
				connectionTemplates = Encoder.Call(service, AmberHinge.Call(QuartzSlot.Call(openModel)));
				connectionSettings = StaticHolder031.Call(service, AmberHinge.Call(QuartzSlot.Call(openModel)));
			}
			finally
			{
				// The finally block passes the service to a helper even when a request throws; the
				// exception still leaves this method.
				if ((object)service != null)
				{
					Prism.Call(service);
				}
			}
			// The open model is replaced by the result of merging templates and settings into it,
			// and that result is what gets wrapped in the contract.
			openModel = SingletonHolder01.Call(SingletonHolder020.Invoke(openModel, connectionTemplates, connectionSettings));
			return SableToken.Call(SingletonHolder67.Invoke(), openModel, openModelResult, 0, null, default(AmericanSubcode), null);
		}

		private static Assembly ResolveAssembly(object sender, ResolveEventArgs args)
		{
			try
			{
				AssemblyName assemblyName = GladeGauge.Invoke(InstanceHolder025.Call(args));
				// The path joins a directory with the requested assembly's name plus a resource
				// suffix.
				string assemblyPath = InstanceHolder66.Invoke(InstanceHolder10.Invoke(), CoralSlot.Invoke(DriftHandle.Call(assemblyName), MessageResourceProvider.GetString(136)));
				if (InstanceHolder110.Invoke(assemblyPath))
				{
					// The file is loaded only when the existence check on that path passes.
					return StaticHolder017.Invoke(assemblyPath);
				}
			}
			catch (Exception)
			{
			}
			// Returning null, including after a swallowed exception, leaves the assembly
			// unresolved by this handler.
			return null;
		}

		public void Dispose()
		{
			Dispose(disposing: true);
			InstanceHolder1092.Invoke(this);
		}

		private void Dispose(bool disposing)
		{
			// The disposed flag makes second and later calls do nothing, so the handler is
			// unregistered once at most.
			if (!disposed)
			{
				if (disposing)
				{
					InstanceHolder097.Call(SingletonHolder74.Invoke(), new ResolveEventHandler(ResolveAssembly));
				}
				disposed = true;
			}
		}

		[Serializable]
		internal sealed partial class DelegateCache
		{
			/// <summary>
			/// Both fields start null and are filled lazily by GetSelection on the first failure
			/// that needs them.
			/// </summary>
			public static Func<byte[]> PrimaryResourceProvider;

			public static Func<byte[]> FallbackResourceProvider;

			public static readonly DelegateCache Instance = Holder024.Invoke();

			public DelegateCache()
			{
			}
		}
	}

	internal class AssemblyInfoAttribute : Attribute
	{
		public AssemblyInfoAttribute(string str)
		{
		}
	}

	internal class ToolConfig : IConfig
	{
		private int lType;

		private List<int> disabled;

		private List<int> cModules;

		private bool useCModules;

		private bool showDlg;

		private string key;

		private string haspKeyAddress;

		public int LType
		{
			get
			{
				return lType;
			}
			set
			{
				lType = value;
			}
		}

		public List<int> Disabled
		{
			get
			{
				return disabled;
			}
			set
			{
				disabled = value;
			}
		}

		public List<int> CModules
		{
			get
			{
				return cModules;
			}
			set
			{
				cModules = value;
			}
		}

		public bool UseCModules
		{
			get
			{
				return useCModules;
			}
			set
			{
				useCModules = value;
			}
		}

		public bool ShowDlg
		{
			get
			{
				return showDlg;
			}
			set
			{
				showDlg = value;
			}
		}

		public string Key
		{
			get
			{
				return key;
			}
			set
			{
				key = value;
			}
		}

		public string HaspKeyAddress
		{
			get
			{
				return haspKeyAddress;
			}
			set
			{
				haspKeyAddress = value;
			}
		}

		internal ToolConfig()
		{
			// The constructor hands this instance to helpers with two new empty lists, a zero, a
			// null and two false values.
			InstanceHolder49.Invoke(this, new List<int>());
			SingletonHolder099.Invoke(this, new List<int>());
			Marker126.Invoke(this, 0);
			SableSlot.Invoke(this, null);
			SingletonHolder70.Invoke(this, value: false);
			HollowToken.Invoke(this, value: false);
		}
	}
}
