/*
 * Builds a per-user data folder path, initialises FileSite with the caller's app name, the
 * executing assembly version and that folder, then on Enable feeds FileSite strings taken from a
 * settings object read by reflection. Enable does its work at most once, and only when the
 * initialisation result is not 1. Its first step fills settings, and the two string builders that
 * follow read it, so that order must stay. StringCache holds static delegates that are created on
 * first use and reused afterwards; every text or number is read through them. Dispose runs
 * StreamAttribute.UnregisterDisk once, guarded by a flag.
 */
using global::System;
using global::System.Collections.Generic;
using global::System.Diagnostics;
using global::System.Reflection;
using global::System.Text;

namespace ConModeler
{
	internal sealed class DialogOptions : IDisposable
	{
		/// <summary>
		/// Set the first time the dispose path runs, so any later Dispose call does nothing.
		/// </summary>
		private bool pathAvailable;

		/// <summary>
		/// Read once in the constructor; the parameterless DisposeDisk passes it with 0 and 2 to
		/// FileHelper.UnregisterDisk as one part of the name it builds.
		/// </summary>
		private string productCode;

		/// <summary>
		/// Filled by the parameterless DisposeDisk. UnregisterDisk and ShowSolution read it as an
		/// int-keyed collection, so it must be set before either runs; while it is null, their `as`
		/// casts yield null.
		/// </summary>
		private object settings;

		private const int rootContainer = 80;

		/// <summary>
		/// Guards Enable so that the FileSite sequence runs once per instance.
		/// </summary>
		private bool enabled;

		/// <summary>
		/// Starts at 1, the value for which Enable does nothing; the constructor overwrites it with
		/// the DoInitialize result.
		/// </summary>
		private readonly int initResult = 1;

		public DialogOptions(string appName)
		{
			// The `field ?? (field = new Func...)` form creates the delegate on first use and
			// caches it in the static field for every later instance.
			productCode = DisposeDisk(StringCache.ProductCodeText ?? (StringCache.ProductCodeText = new Func<string>(StringCache.Instance.DisposeDisk)));
			string folderName = DisposeDisk(StringCache.FolderNameText ?? (StringCache.FolderNameText = new Func<string>(StringCache.Instance.UnregisterDisk)));
			// The four parts are joined with no separator added, so any path separators must come
			// from the prefix and suffix texts.
			string dataFolder = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + DisposeDisk(StringCache.PathPrefixText ?? (StringCache.PathPrefixText = new Func<string>(StringCache.Instance.ReduceAction))) + folderName + DisposeDisk(StringCache.PathSuffixText ?? (StringCache.PathSuffixText = new Func<string>(StringCache.Instance.ShowSolution)));
			string assemblyVersion = Assembly.GetExecutingAssembly().GetName().Version.ToString();
			initResult = FileSite.DoInitialize(appName, assemblyVersion, dataFolder);
		}

		public void Enable()
		{
			if (enabled)
			{
				return;
			}
			// With initResult equal to 1, enabled stays false and each call just returns here
			// again, because initResult is readonly.
			if (initResult != 1)
			{
				// Must come first: UnregisterDisk and ShowSolution below read settings, which this
				// call fills.
				DisposeDisk();
				// GetApplicationInfo and ReduceAction return string.Empty, so those arguments are
				// always empty.
				FileSite.DoPhdl_RAIW(GetApplicationInfo(), true);
				FileSite.DoPhdl_RVLIW(UnregisterDisk(), true);
				FileSite.DoPhdl_RPLIW(ReduceAction(), ShowSolution(), true);
				FileSite.DoPhdl_SDOTFA();
				FileSite.DoPhdl_SAC(1);
				FileSite.DoPhdl_StaCS();
				// Set only after all six calls; if one throws, enabled stays false and the next
				// Enable repeats the whole sequence from the start.
				enabled = true;
			}
		}

		[DebuggerStepThrough, DebuggerNonUserCode]
		private void DisposeDisk()
		{
			// Builds a six-part string array: separator, assembly name, a piece of productCode,
			// ProcessToken text 10, separator again, and a suffix. The resulting name is then
			// resolved to a type, and a public static property named by StaticPropertyText is
			// looked up on it.
			string assemblyName = DisposeDisk(StringCache.AssemblyNameText ?? (StringCache.AssemblyNameText = new Func<string>(StringCache.Instance.ClearDeployment)));
			// Same lazy delegate caching as the `??` form, written out in full.
			Func<string> funcString = StringCache.SeparatorText;
			if (funcString == null)
			{
				funcString = new Func<string>(StringCache.Instance.CopyDomain);
				StringCache.SeparatorText = funcString;
			}
			string separator = DisposeDisk(funcString);
			// Reading the static property with a null target gives index. A public instance
			// property named by ValuePropertyText is then looked up on what ActivityDictionary
			// returns for index.
			object index = PackageConverter.UnregisterDisk(PluginEditor.UnregisterDisk(ActivityAttribute.UnregisterDisk(DeviceLoader.UnregisterDisk(new string[6]
			{
				separator,
				assemblyName,
				FileHelper.UnregisterDisk(productCode, 0, 2),
				ProcessToken.UnregisterDisk(10),
				separator,
				DisposeDisk(StringCache.TypeSuffixText ?? (StringCache.TypeSuffixText = new Func<string>(StringCache.Instance.LoadMemory)))
			})), DisposeDisk(StringCache.StaticPropertyText ?? (StringCache.StaticPropertyText = new Func<string>(StringCache.Instance.AttachPlugin))), BindingFlags.Static | BindingFlags.Public), null);
			PropertyInfo property = PluginEditor.UnregisterDisk(ActivityDictionary.UnregisterDisk(index), DisposeDisk(StringCache.ValuePropertyText ?? (StringCache.ValuePropertyText = new Func<string>(StringCache.Instance.CloseDrive))), BindingFlags.Instance | BindingFlags.Public);
			// settings is that instance property's value, read from index.
			settings = PackageConverter.UnregisterDisk(property, index);
		}

		[DebuggerNonUserCode, DebuggerStepThrough]
		private string GetApplicationInfo()
		{
			return string.Empty;
		}

		[DebuggerStepThrough, DebuggerNonUserCode]
		private string UnregisterDisk()
		{
			// Appends one formatted entry for each settings pair whose key lies strictly between
			// 859 and 3000. For example, keys 859 and 3000 are skipped and 860 is kept. Each kept
			// entry is formatted from EntryFormatText, the key and the value.
			StringBuilder stringBuilder = ConditionInvoker.UnregisterDisk();
			// If settings is not an ICollection of int/object pairs, null is passed on here.
			IEnumerator<KeyValuePair<int, object>> enumerator = PaneProvider.UnregisterDisk(settings as ICollection<KeyValuePair<int, object>>);
			try
			{
				while (SolutionType.UnregisterDisk(enumerator))
				{
					KeyValuePair<int, object> current = ControlService.UnregisterDisk(enumerator);
					// Both bounds are exclusive; the key is read again for each comparison and for
					// formatting.
					if (OutlineManager.UnregisterDisk(ref current) > DisposeDisk(StringCache.LowerBound ?? (StringCache.LowerBound = new Func<int>(StringCache.Instance.GetLowerBound))))
					{
						if (OutlineManager.UnregisterDisk(ref current) < DisposeDisk(StringCache.UpperBound ?? (StringCache.UpperBound = new Func<int>(StringCache.Instance.GetUpperBound))))
						{
							StringBuilder stringBuilder2 = SolutionDesigner.UnregisterDisk(stringBuilder, ViewConverter.UnregisterDisk(DisposeDisk(StringCache.EntryFormatText ?? (StringCache.EntryFormatText = new Func<string>(StringCache.Instance.FindComponent))), (object)OutlineManager.UnregisterDisk(ref current), IconStream.UnregisterDisk(ref current)));
						}
					}
				}
			}
			finally
			{
				// The finally block releases the enumerator even if formatting throws part way
				// through the loop.
				if (enumerator != null)
				{
					ConditionService.UnregisterDisk(enumerator);
				}
			}
			return DriveAttribute.UnregisterDisk(stringBuilder);
		}

		[DebuggerStepThrough, DebuggerNonUserCode]
		private string ReduceAction()
		{
			return string.Empty;
		}

		[DebuggerStepThrough, DebuggerNonUserCode]
		private string ShowSolution()
		{
			// Checks three settings keys in order. If key 1040 holds a non-zero int, PrimaryText
			// is returned. Otherwise, if key 860 holds 1 and key 868 is absent or null,
			// SecondaryText is returned; in every other case the result is empty. For example,
			// {1040:0, 860:1} gives SecondaryText, and {860:1, 868:5} gives empty.
			IDictionary<int, object> dictionary = settings as IDictionary<int, object>;
			Func<int> funcInt = StringCache.PrimaryKey;
			if (funcInt == null)
			{
				funcInt = new Func<int>(StringCache.Instance.GetPrimaryKey);
				StringCache.PrimaryKey = funcInt;
			}
			object value = null;
			// The null check short-circuits before the unboxing cast. A stored value that is not a
			// boxed int throws InvalidCastException.
			if (MenuItemSite.UnregisterDisk(dictionary, DisposeDisk(funcInt), ref value) && value != null && (int)value != 0)
			{
				return DisposeDisk(StringCache.PrimaryText ?? (StringCache.PrimaryText = new Func<string>(StringCache.Instance.DisablePackage)));
			}
			IDictionary<int, object> dictionary2 = settings as IDictionary<int, object>;
			Func<int> funcInt2 = StringCache.MissingKey;
			if (funcInt2 == null)
			{
				funcInt2 = new Func<int>(StringCache.Instance.GetMissingKey);
				StringCache.MissingKey = funcInt2;
			}
			object b = null;
			// Only whether b ends up null matters below; the value itself is never read.
			MenuItemSite.UnregisterDisk(dictionary2, DisposeDisk(funcInt2), ref b);
			IDictionary<int, object> dictionary3 = settings as IDictionary<int, object>;
			Func<int> funcInt3 = StringCache.SecondaryKey;
			if (funcInt3 == null)
			{
				funcInt3 = new Func<int>(StringCache.Instance.GetSecondaryKey);
				StringCache.SecondaryKey = funcInt3;
			}
			object value2 = null;
			bool result = MenuItemSite.UnregisterDisk(dictionary3, DisposeDisk(funcInt3), ref value2);
			// Unboxing value2 throws if key 860 holds anything other than an int.
			if (value2 != null && (int)value2 == 1)
			{
				if (b == null)
				{
					return DisposeDisk(StringCache.SecondaryText ?? (StringCache.SecondaryText = new Func<string>(StringCache.Instance.ViewDirectory)));
				}
			}
			return string.Empty;
		}

		public void Dispose()
		{
			DisposeDisk(pathAvailable: true);
			GC.SuppressFinalize(this);
		}

		[DebuggerStepThrough, DebuggerNonUserCode]
		private void DisposeDisk(bool pathAvailable)
		{
			// The flag is set whatever the argument is, so the guarded call below runs at most
			// once.
			if (!this.pathAvailable)
			{
				if (pathAvailable)
				{
					int result = StreamAttribute.UnregisterDisk();
				}
				this.pathAvailable = true;
			}
		}

		[DebuggerStepThrough, DebuggerNonUserCode]
		private string DisposeDisk(Func<string> pathAvailable)
		{
			// Every string read goes through GroupLayout.UnregisterDisk rather than invoking the
			// delegate directly.
			return GroupLayout.UnregisterDisk(pathAvailable);
		}

		[DebuggerStepThrough, DebuggerNonUserCode]
		private static int DisposeDisk(Func<int> pathAvailable)
		{
			// Every int read goes through ToolboxDesigner.UnregisterDisk.
			return ToolboxDesigner.UnregisterDisk(pathAvailable);
		}

		[Serializable]
		internal sealed class StringCache
		{
			public static Func<string> ProductCodeText;
			public static Func<string> FolderNameText;
			public static Func<string> PathPrefixText;
			public static Func<string> PathSuffixText;
			public static Func<string> AssemblyNameText;
			public static Func<string> SeparatorText;
			public static Func<string> TypeSuffixText;
			public static Func<string> StaticPropertyText;
			public static Func<string> ValuePropertyText;
			public static Func<int> LowerBound;
			public static Func<int> UpperBound;
			public static Func<string> EntryFormatText;
			public static Func<int> PrimaryKey;
			public static Func<string> PrimaryText;
			public static Func<int> MissingKey;
			public static Func<int> SecondaryKey;
			public static Func<string> SecondaryText;
			public static readonly StringCache Instance = WindowTable.UnregisterDisk();

			[DebuggerStepThrough, DebuggerNonUserCode]
			internal string DisposeDisk()
			{
				return ProcessToken.UnregisterDisk(15);
			}

			[DebuggerStepThrough, DebuggerNonUserCode]
			internal string UnregisterDisk()
			{
				return ProcessToken.UnregisterDisk(26);
			}

			[DebuggerStepThrough, DebuggerNonUserCode]
			internal string ReduceAction()
			{
				return ProcessToken.UnregisterDisk(41);
			}

			[DebuggerStepThrough, DebuggerNonUserCode]
			internal string ShowSolution()
			{
				return ProcessToken.UnregisterDisk(54);
			}

			[DebuggerStepThrough, DebuggerNonUserCode]
			internal string ClearDeployment()
			{
				return ProcessToken.UnregisterDisk(61);
			}

			[DebuggerStepThrough, DebuggerNonUserCode]
			internal string CopyDomain()
			{
				return ProcessToken.UnregisterDisk(74);
			}

			[DebuggerStepThrough, DebuggerNonUserCode]
			internal string LoadMemory()
			{
				return ProcessToken.UnregisterDisk(83);
			}

			[DebuggerStepThrough, DebuggerNonUserCode]
			internal string AttachPlugin()
			{
				return ProcessToken.UnregisterDisk(94);
			}

			[DebuggerStepThrough, DebuggerNonUserCode]
			internal string CloseDrive()
			{
				return ProcessToken.UnregisterDisk(111);
			}

			[DebuggerStepThrough, DebuggerNonUserCode]
			internal int GetLowerBound()
			{
				// Exclusive lower bound of the key range that UnregisterDisk formats.
				return 859;
			}

			[DebuggerStepThrough, DebuggerNonUserCode]
			internal int GetUpperBound()
			{
				// Exclusive upper bound of that range.
				return 3000;
			}

			[DebuggerStepThrough, DebuggerNonUserCode]
			internal string FindComponent()
			{
				return ProcessToken.UnregisterDisk(120);
			}

			[DebuggerStepThrough, DebuggerNonUserCode]
			internal int GetPrimaryKey()
			{
				// Key checked first by ShowSolution; a non-zero int there selects PrimaryText.
				return 1040;
			}

			[DebuggerStepThrough, DebuggerNonUserCode]
			internal string DisablePackage()
			{
				return ProcessToken.UnregisterDisk(139);
			}

			[DebuggerStepThrough, DebuggerNonUserCode]
			internal int GetMissingKey()
			{
				// Key whose absence or null value ShowSolution requires before it returns
				// SecondaryText.
				return 868;
			}

			[DebuggerStepThrough, DebuggerNonUserCode]
			internal int GetSecondaryKey()
			{
				// Key that must hold exactly 1 for SecondaryText to be returned.
				return 860;
			}

			[DebuggerStepThrough, DebuggerNonUserCode]
			internal string ViewDirectory()
			{
				return ProcessToken.UnregisterDisk(144);
			}
		}
	}

}
