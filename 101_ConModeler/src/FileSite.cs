/*
 * Forwards calls to public static methods of a type that is resolved at run time rather than
 * referenced at compile time. Each Do method fetches a method name through a cached Names getter
 * and passes it, with its arguments, to InvokeEntry. On first use, InvokeEntry obtains an assembly
 * and a type under a lock and caches the type in entryType. Later calls reuse that type. Every
 * file, type and method name comes from Names methods that read ProcessToken by numeric index.
 */
using System;

namespace ConModeler
{
   internal static class FileSite
   {
		/// <summary>
		/// Resolved type whose public static methods every Do method calls. It stays null until a
		/// resolution succeeds, so a null result leads the next call to try again.
		/// </summary>
		private static object entryType;
		/// <summary>
		/// Single lock object, created once during class initialization, that guards the first
		/// resolution of entryType.
		/// </summary>
		private static readonly object syncRoot = ServerOptions.UnregisterDisk();

		[System.Diagnostics.DebuggerStepThrough]
		[System.Diagnostics.DebuggerNonUserCode]
		private static object InvokeEntry(string methodName, object[] arguments)
		{
			// Once entryType is cached, callers skip the lock and the whole loading sequence.
			if (FileSite.entryType == null)
			{
				object lockObject = FileSite.syncRoot;
				// lockTaken starts false and is passed by ref to the acquiring call, so the
				// finally block releases only a lock that was really taken, even if acquisition
				// throws.
				bool lockTaken = false;
				try
				{
					ReferenceAttribute.UnregisterDisk(lockObject, ref lockTaken);
					// Checked again under the lock because another thread may have finished
					// resolution while this one waited; without this check the loading sequence
					// would run a second time.
					if (FileSite.entryType == null)
					{
						// A base text is derived from a UriBuilder and two values read back from
						// it; the chosen prefix, the library name and a suffix are combined with
						// it to obtain the assembly.
						System.UriBuilder uriBuilder = DomainSerializer.UnregisterDisk(CommandLayout.UnregisterDisk(TextFileAttribute.UnregisterDisk()));
						string text = EditorManager.UnregisterDisk(StoreDesigner.UnregisterDisk(NetworkHelper.UnregisterDisk(ServerDesigner.UnregisterDisk(uriBuilder), AddinList.UnregisterDisk(uriBuilder))));
						string fileSuffix = FileSite.GetText(FileSite.Names.FileSuffixGetter ?? (FileSite.Names.FileSuffixGetter = new Func<string>(FileSite.Names.Instance.FileSuffix)));
						string libraryName = FileSite.GetText(FileSite.Names.LibraryNameGetter ?? (FileSite.Names.LibraryNameGetter = new Func<string>(FileSite.Names.Instance.LibraryName)));
						string alternateFileSuffix = FileSite.GetText(FileSite.Names.AlternateFileSuffixGetter ?? (FileSite.Names.AlternateFileSuffixGetter = new Func<string>(FileSite.Names.Instance.AlternateFileSuffix)));
						System.Reflection.Assembly assembly;
						// The FunctionCollection result picks the combination: true uses
						// PathPrefix with AlternateFileSuffix, false uses FallbackPathPrefix with
						// FileSuffix, and libraryName is used either way.
						if (FunctionCollection.UnregisterDisk())
						{
							assembly = WindowSite.UnregisterDisk(MenuItemType.UnregisterDisk(text, FileSite.GetText(FileSite.Names.PathPrefixGetter ?? (FileSite.Names.PathPrefixGetter = new Func<string>(FileSite.Names.Instance.PathPrefix))), libraryName, alternateFileSuffix));
						}
						else
						{
							assembly = WindowSite.UnregisterDisk(MenuItemType.UnregisterDisk(text, FileSite.GetText(FileSite.Names.FallbackPathPrefixGetter ?? (FileSite.Names.FallbackPathPrefixGetter = new Func<string>(FileSite.Names.Instance.FallbackPathPrefix))), libraryName, fileSuffix));
						}
						// The type name is composed of TypeNamePrefix, libraryName and
						// TypeNameSuffix, so changing LibraryName alters both the assembly
						// obtained and the type resolved in it.
						FileSite.entryType = DiskManager.UnregisterDisk(assembly, DomainFactory.UnregisterDisk(FileSite.GetText(FileSite.Names.TypeNamePrefixGetter ?? (FileSite.Names.TypeNamePrefixGetter = new Func<string>(FileSite.Names.Instance.TypeNamePrefix))), libraryName, FileSite.GetText(FileSite.Names.TypeNameSuffixGetter ?? (FileSite.Names.TypeNameSuffixGetter = new Func<string>(FileSite.Names.Instance.TypeNameSuffix)))));
					}
				}
				finally
				{
					if (lockTaken)
					{
						DriveOptions.UnregisterDisk(lockObject);
					}
				}
			}
			// Lookup is limited to public static methods with this name. The arguments array is
			// passed on as given, so its length and element types must match the target's
			// parameters, and null serves the parameterless targets.
			return Assistant.UnregisterDisk(ControlEditor.UnregisterDisk(ActivityDictionary.UnregisterDisk(FileSite.entryType), methodName, System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public), FileSite.entryType, arguments);
		}

		/// <summary>
		/// Results are unboxed with an int cast, so a target that returns null or a non-int value
		/// makes a Do method throw instead of returning a code.
		/// </summary>
		public static int DoInitialize(string product, string ver, string storage)
		{
			// Arguments are packed as product, ver, storage, which must be the target method's
			// parameter order.
			return (int)FileSite.InvokeEntry(FileSite.GetText(FileSite.Names.InitializeMethodNameGetter ?? (FileSite.Names.InitializeMethodNameGetter = new Func<string>(FileSite.Names.Instance.InitializeMethodName))), new object[]
			{
				product,
				ver,
				storage
			});
		}

		public static int DoPhdl_SAC(int arg)
		{
			return (int)FileSite.InvokeEntry(FileSite.GetText(FileSite.Names.SacMethodNameGetter ?? (FileSite.Names.SacMethodNameGetter = new Func<string>(FileSite.Names.Instance.SacMethodName))), new object[]
			{
				arg
			});
		}

		public static int DoPhdl_StaCS()
		{
			// Null is passed for the arguments, which fits a target with no parameters; StoCS,
			// SDOTF and SDOTFA below take the same shape with their own method names.
			return (int)FileSite.InvokeEntry(FileSite.GetText(FileSite.Names.StaCsMethodNameGetter ?? (FileSite.Names.StaCsMethodNameGetter = new Func<string>(FileSite.Names.Instance.StaCsMethodName))), null);
		}

		public static int DoPhdl_StoCS()
		{
			return (int)FileSite.InvokeEntry(FileSite.GetText(FileSite.Names.StoCsMethodNameGetter ?? (FileSite.Names.StoCsMethodNameGetter = new Func<string>(FileSite.Names.Instance.StoCsMethodName))), null);
		}

		public static int DoPhdl_SDOTF()
		{
			return (int)FileSite.InvokeEntry(FileSite.GetText(FileSite.Names.SdotfMethodNameGetter ?? (FileSite.Names.SdotfMethodNameGetter = new Func<string>(FileSite.Names.Instance.SdotfMethodName))), null);
		}

		public static int DoPhdl_SDOTFA()
		{
			return (int)FileSite.InvokeEntry(FileSite.GetText(FileSite.Names.SdotfaMethodNameGetter ?? (FileSite.Names.SdotfaMethodNameGetter = new Func<string>(FileSite.Names.Instance.SdotfaMethodName))), null);
		}

		public static int DoPhdl_RAIW(string msg, bool overwrite)
		{
			// msg precedes overwrite in the array; DoPhdl_RVLIW uses the same layout, and
			// DoPhdl_RPLIW places name between them.
			return (int)FileSite.InvokeEntry(FileSite.GetText(FileSite.Names.RaiwMethodNameGetter ?? (FileSite.Names.RaiwMethodNameGetter = new Func<string>(FileSite.Names.Instance.RaiwMethodName))), new object[]
			{
				msg,
				overwrite
			});
		}

		public static int DoPhdl_RVLIW(string msg, bool overwrite)
		{
			return (int)FileSite.InvokeEntry(FileSite.GetText(FileSite.Names.RvliwMethodNameGetter ?? (FileSite.Names.RvliwMethodNameGetter = new Func<string>(FileSite.Names.Instance.RvliwMethodName))), new object[]
			{
				msg,
				overwrite
			});
		}

		public static int DoPhdl_RPLIW(string msg, string name, bool overwrite)
		{
			return (int)FileSite.InvokeEntry(FileSite.GetText(FileSite.Names.RpliwMethodNameGetter ?? (FileSite.Names.RpliwMethodNameGetter = new Func<string>(FileSite.Names.Instance.RpliwMethodName))), new object[]
			{
				msg,
				name,
				overwrite
			});
		}

		[System.Diagnostics.DebuggerNonUserCode]
		[System.Diagnostics.DebuggerStepThrough]
		private static string GetText(Func<string> getter)
		{
			// Every name used in this class goes through here, and the getter is handed to
			// GroupLayout rather than invoked directly.
			return GroupLayout.UnregisterDisk(getter);
		}

		[Serializable]
		internal sealed class Names
		{
			/// <summary>
			/// Shared instance that every getter delegate binds to; it comes from OptionsStack
			/// rather than from a constructor call.
			/// </summary>
			public static readonly FileSite.Names Instance = OptionsStack.UnregisterDisk();

			/// <summary>
			/// Each getter field starts null and is filled on first use by the ?? assignment at its
			/// call site, so later calls reuse one delegate bound to Instance.
			/// </summary>
			public static Func<string> FileSuffixGetter;

			public static Func<string> LibraryNameGetter;

			public static Func<string> AlternateFileSuffixGetter;

			public static Func<string> PathPrefixGetter;

			public static Func<string> FallbackPathPrefixGetter;

			public static Func<string> TypeNamePrefixGetter;

			public static Func<string> TypeNameSuffixGetter;

			public static Func<string> InitializeMethodNameGetter;

			public static Func<string> SacMethodNameGetter;

			public static Func<string> StaCsMethodNameGetter;

			public static Func<string> StoCsMethodNameGetter;

			public static Func<string> SdotfMethodNameGetter;

			public static Func<string> SdotfaMethodNameGetter;

			public static Func<string> RaiwMethodNameGetter;

			public static Func<string> RvliwMethodNameGetter;

			public static Func<string> RpliwMethodNameGetter;

			[System.Diagnostics.DebuggerStepThrough]
			[System.Diagnostics.DebuggerNonUserCode]
			internal string FileSuffix()
			{
				// Each method returns what ProcessToken yields for a fixed index; changing an
				// index changes which file, type or method InvokeEntry resolves.
				return ProcessToken.UnregisterDisk(151);
			}

			[System.Diagnostics.DebuggerNonUserCode]
			[System.Diagnostics.DebuggerStepThrough]
			internal string LibraryName()
			{
				return ProcessToken.UnregisterDisk(166);
			}

			[System.Diagnostics.DebuggerNonUserCode]
			[System.Diagnostics.DebuggerStepThrough]
			internal string AlternateFileSuffix()
			{
				return ProcessToken.UnregisterDisk(173);
			}

			[System.Diagnostics.DebuggerNonUserCode]
			[System.Diagnostics.DebuggerStepThrough]
			internal string PathPrefix()
			{
				return ProcessToken.UnregisterDisk(196);
			}

			[System.Diagnostics.DebuggerNonUserCode]
			[System.Diagnostics.DebuggerStepThrough]
			internal string FallbackPathPrefix()
			{
				return ProcessToken.UnregisterDisk(196);
			}

			[System.Diagnostics.DebuggerNonUserCode]
			[System.Diagnostics.DebuggerStepThrough]
			internal string TypeNamePrefix()
			{
				return ProcessToken.UnregisterDisk(211);
			}

			[System.Diagnostics.DebuggerNonUserCode]
			[System.Diagnostics.DebuggerStepThrough]
			internal string TypeNameSuffix()
			{
				return ProcessToken.UnregisterDisk(224);
			}

			[System.Diagnostics.DebuggerNonUserCode]
			[System.Diagnostics.DebuggerStepThrough]
			internal string InitializeMethodName()
			{
				return ProcessToken.UnregisterDisk(231);
			}

			[System.Diagnostics.DebuggerNonUserCode]
			[System.Diagnostics.DebuggerStepThrough]
			internal string SacMethodName()
			{
				return ProcessToken.UnregisterDisk(256);
			}

			[System.Diagnostics.DebuggerNonUserCode]
			[System.Diagnostics.DebuggerStepThrough]
			internal string StaCsMethodName()
			{
				return ProcessToken.UnregisterDisk(277);
			}

			[System.Diagnostics.DebuggerNonUserCode]
			[System.Diagnostics.DebuggerStepThrough]
			internal string StoCsMethodName()
			{
				return ProcessToken.UnregisterDisk(302);
			}

			[System.Diagnostics.DebuggerNonUserCode]
			[System.Diagnostics.DebuggerStepThrough]
			internal string SdotfMethodName()
			{
				return ProcessToken.UnregisterDisk(327);
			}

			[System.Diagnostics.DebuggerNonUserCode]
			[System.Diagnostics.DebuggerStepThrough]
			internal string SdotfaMethodName()
			{
				return ProcessToken.UnregisterDisk(352);
			}

			[System.Diagnostics.DebuggerNonUserCode]
			[System.Diagnostics.DebuggerStepThrough]
			internal string RaiwMethodName()
			{
				return ProcessToken.UnregisterDisk(379);
			}

			[System.Diagnostics.DebuggerNonUserCode]
			[System.Diagnostics.DebuggerStepThrough]
			internal string RvliwMethodName()
			{
				return ProcessToken.UnregisterDisk(402);
			}

			[System.Diagnostics.DebuggerNonUserCode]
			[System.Diagnostics.DebuggerStepThrough]
			internal string RpliwMethodName()
			{
				return ProcessToken.UnregisterDisk(427);
			}
		}
	}
}
