/*
 * Routes every public entry point through one reflective call. SelectNode(string, object[]) loads
 * an assembly once, keeps the result in the static reasonID field, then looks up a public static
 * member by name and invokes it with the caller's arguments. Every name text comes from a
 * TextCache method, read through the one-argument SelectNode overload. The load runs inside a
 * guarded section keyed on the childTimer field, and if it throws, the next call retries it. Each
 * public method casts the invoked result to int.
 */
namespace GALVENO.Prestress.TendonDesignerProject
{
	internal static class EditorResolver
	{
		/// <summary>
		/// Cached result of the one-time load. It is null until SelectNode(string, object[]) sets
		/// it, and every later call reuses it. Inside that method a parameter with the same name
		/// hides this field, so the field is always written as EditorResolver.reasonID.
		/// </summary>
		private static object reasonID;
		/// <summary>
		/// Object passed to the guard call before loading and to the release call after it. It is
		/// separate from SelectNode's childTimer parameter, which holds the invocation arguments.
		/// </summary>
		private static readonly object childTimer = NetworkProvider.LoadPciture();

		[System.Diagnostics.DebuggerNonUserCode]
		[System.Diagnostics.DebuggerStepThrough]
		private static object SelectNode(string reasonID, object[] childTimer)
		{
			// This outer check skips the guarded section once the load has succeeded. The inner
			// check repeats it after the guard is entered, so two callers that both saw null load
			// only once.
			if (EditorResolver.reasonID == null)
			{
				object value = EditorResolver.childTimer;
				bool flag = false;
				try
				{
					// Sets flag through ref. The finally block releases only when flag is true, so
					// a throw during loading still releases what was taken and never releases what
					// was not.
					PartitionLoader.LoadPciture(value, ref flag);
					if (EditorResolver.reasonID == null)
					{
						// The path is built from two values read from this one UriBuilder, then
						// passed through two more conversions before it is used.
						System.UriBuilder rand = BuilderFactory.LoadPciture(VectorLayout.LoadPciture(LineConverter.LoadPciture()));
						string path = AddinQueue.LoadPciture(PcitureLoader.LoadPciture(ClientSite.LoadPciture(NetworkTable.LoadPciture(rand), RegistryInvoker.LoadPciture(rand))));
						// nameAlternative is used only in the else branch and nameSuffix only in
						// the if branch. namePart is used in both branches and again in the final
						// step.
						string nameAlternative = SelectNode(EditorResolver.TextCache.SelectNodeText ?? (EditorResolver.TextCache.SelectNodeText = new System.Func<string>(EditorResolver.TextCache.Instance.SelectNode)));
						string namePart = SelectNode(EditorResolver.TextCache.LoadPcitureText ?? (EditorResolver.TextCache.LoadPcitureText = new System.Func<string>(EditorResolver.TextCache.Instance.LoadPciture)));
						string nameSuffix = SelectNode(EditorResolver.TextCache.HideImageText ?? (EditorResolver.TextCache.HideImageText = new System.Func<string>(EditorResolver.TextCache.Instance.HideImage)));
						System.Reflection.Assembly assembly;
						// Both branches pass the same middle argument, because UncheckReference
						// and ClearTemplate call ToolbarStack.LoadPciture with the same number.
						// Only the last text differs: nameSuffix here, nameAlternative below.
						if (ResourceQueue.LoadPciture())
						{
							assembly = ToolbarAttribute.LoadPciture(ToolboxLoader.LoadPciture(path, SelectNode(EditorResolver.TextCache.UncheckReferenceText ?? (EditorResolver.TextCache.UncheckReferenceText = new System.Func<string>(EditorResolver.TextCache.Instance.UncheckReference))), namePart, nameSuffix));
						}
						else
						{
							assembly = ToolbarAttribute.LoadPciture(ToolboxLoader.LoadPciture(path, SelectNode(EditorResolver.TextCache.ClearTemplateText ?? (EditorResolver.TextCache.ClearTemplateText = new System.Func<string>(EditorResolver.TextCache.Instance.ClearTemplate))), namePart, nameAlternative));
						}
						// Stores the loaded result. If any earlier step throws, the field stays
						// null and the whole load runs again on the next call.
						EditorResolver.reasonID = DriveHelper.LoadPciture(assembly, PartitionFactory.LoadPciture(SelectNode(EditorResolver.TextCache.PublishLineText ?? (EditorResolver.TextCache.PublishLineText = new System.Func<string>(EditorResolver.TextCache.Instance.PublishLine))), namePart, SelectNode(EditorResolver.TextCache.SearchWindowText ?? (EditorResolver.TextCache.SearchWindowText = new System.Func<string>(EditorResolver.TextCache.Instance.SearchWindow)))));
					}
				}
				finally
				{
					if (flag)
					{
						PaneInvoker.LoadPciture(value);
					}
				}
			}
			// Runs on every call. The lookup uses the caller's name parameter with static public
			// binding. The invocation passes the cached object and the argument array, which is
			// null for the parameterless entry points.
			return VectorConverter.LoadPciture(DiskSerializer.LoadPciture(EmulatorList.LoadPciture(EditorResolver.reasonID), reasonID, System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public), EditorResolver.reasonID, childTimer);
		}

		/// <summary>
		/// The three strings go into the array in this order. The unboxing cast throws if the
		/// invoked member returns null or any boxed type other than int, and the same holds for
		/// every entry point below.
		/// </summary>
		public static int DoInitialize(string product, string ver, string storage)
		{
			return (int)SelectNode(SelectNode(EditorResolver.TextCache.UnregisterPluginText ?? (EditorResolver.TextCache.UnregisterPluginText = new System.Func<string>(EditorResolver.TextCache.Instance.UnregisterPlugin))), new object[3] { product, ver, storage });
		}

		public static int DoPhdl_SAC(int arg)
		{
			return (int)SelectNode(SelectNode(EditorResolver.TextCache.UncheckContextText ?? (EditorResolver.TextCache.UncheckContextText = new System.Func<string>(EditorResolver.TextCache.Instance.UncheckContext))), new object[1] { arg });
		}

		/// <summary>
		/// Passes null rather than an empty array as the argument list, as the next three entry
		/// points also do.
		/// </summary>
		public static int DoPhdl_StaCS()
		{
			return (int)SelectNode(SelectNode(EditorResolver.TextCache.ReduceActivatorText ?? (EditorResolver.TextCache.ReduceActivatorText = new System.Func<string>(EditorResolver.TextCache.Instance.ReduceActivator))), null);
		}

		public static int DoPhdl_StoCS()
		{
			return (int)SelectNode(SelectNode(EditorResolver.TextCache.ConnectDriveText ?? (EditorResolver.TextCache.ConnectDriveText = new System.Func<string>(EditorResolver.TextCache.Instance.ConnectDrive))), null);
		}

		public static int DoPhdl_SDOTF()
		{
			return (int)SelectNode(SelectNode(EditorResolver.TextCache.PublishRegistryText ?? (EditorResolver.TextCache.PublishRegistryText = new System.Func<string>(EditorResolver.TextCache.Instance.PublishRegistry))), null);
		}

		public static int DoPhdl_SDOTFA()
		{
			return (int)SelectNode(SelectNode(EditorResolver.TextCache.SortPcitureText ?? (EditorResolver.TextCache.SortPcitureText = new System.Func<string>(EditorResolver.TextCache.Instance.SortPciture))), null);
		}

		/// <summary>
		/// msg and overwrite are boxed into the array in this order. DoPhdl_RVLIW below uses the
		/// same shape with a different name text.
		/// </summary>
		public static int DoPhdl_RAIW(string msg, bool overwrite)
		{
			return (int)SelectNode(SelectNode(EditorResolver.TextCache.SearchRegistryText ?? (EditorResolver.TextCache.SearchRegistryText = new System.Func<string>(EditorResolver.TextCache.Instance.SearchRegistry))), new object[2] { msg, overwrite });
		}

		public static int DoPhdl_RVLIW(string msg, bool overwrite)
		{
			return (int)SelectNode(SelectNode(EditorResolver.TextCache.FreePackageText ?? (EditorResolver.TextCache.FreePackageText = new System.Func<string>(EditorResolver.TextCache.Instance.FreePackage))), new object[2] { msg, overwrite });
		}

		public static int DoPhdl_RPLIW(string msg, string name, bool overwrite)
		{
			// Three arguments in the order msg, name, overwrite; the name text comes from
			// JoinAction, which nothing else uses.
			return (int)SelectNode(SelectNode(EditorResolver.TextCache.JoinActionText ?? (EditorResolver.TextCache.JoinActionText = new System.Func<string>(EditorResolver.TextCache.Instance.JoinAction))), new object[3] { msg, name, overwrite });
		}

		[System.Diagnostics.DebuggerNonUserCode]
		[System.Diagnostics.DebuggerStepThrough]
		private static string SelectNode(System.Func<string> reasonID)
		{
			return DeploymentHelper.LoadPciture(reasonID);
		}

		/// <summary>
		/// Each static Func field is filled on first use with a delegate bound to Instance, through
		/// the ?? pattern at the call sites, and reused afterwards. If two threads race, each may
		/// build its own delegate, but both point at the same method.
		/// </summary>
		[System.Serializable]
		internal sealed class TextCache
		{
			public static System.Func<string> SelectNodeText;
			public static System.Func<string> LoadPcitureText;
			public static System.Func<string> HideImageText;
			public static System.Func<string> UncheckReferenceText;
			public static System.Func<string> ClearTemplateText;
			public static System.Func<string> PublishLineText;
			public static System.Func<string> SearchWindowText;
			public static System.Func<string> UnregisterPluginText;
			public static System.Func<string> UncheckContextText;
			public static System.Func<string> ReduceActivatorText;
			public static System.Func<string> ConnectDriveText;
			public static System.Func<string> PublishRegistryText;
			public static System.Func<string> SortPcitureText;
			public static System.Func<string> SearchRegistryText;
			public static System.Func<string> FreePackageText;
			public static System.Func<string> JoinActionText;
			/// <summary>
			/// Created by Options.LoadPciture when the class is initialized; every delegate stored
			/// in the fields above is bound to this instance.
			/// </summary>
			public static readonly EditorResolver.TextCache Instance = Options.LoadPciture();

			[System.Diagnostics.DebuggerStepThrough]
			[System.Diagnostics.DebuggerNonUserCode]
			internal string SelectNode()
			{
				// Each method here returns ToolbarStack.LoadPciture for its own fixed argument.
				// The arguments rise from 151 to 427, and UncheckReference and ClearTemplate share
				// 196.
				return ToolbarStack.LoadPciture(151);
			}

			[System.Diagnostics.DebuggerStepThrough]
			[System.Diagnostics.DebuggerNonUserCode]
			internal string LoadPciture()
			{
				return ToolbarStack.LoadPciture(166);
			}

			[System.Diagnostics.DebuggerStepThrough]
			[System.Diagnostics.DebuggerNonUserCode]
			internal string HideImage()
			{
				return ToolbarStack.LoadPciture(173);
			}

			[System.Diagnostics.DebuggerStepThrough]
			[System.Diagnostics.DebuggerNonUserCode]
			internal string UncheckReference()
			{
				return ToolbarStack.LoadPciture(196);
			}

			[System.Diagnostics.DebuggerStepThrough]
			[System.Diagnostics.DebuggerNonUserCode]
			internal string ClearTemplate()
			{
				// Same argument as UncheckReference, so the branch in SelectNode hands
				// ToolbarStack the same number whichever way it goes.
				return ToolbarStack.LoadPciture(196);
			}

			[System.Diagnostics.DebuggerStepThrough]
			[System.Diagnostics.DebuggerNonUserCode]
			internal string PublishLine()
			{
				// PublishLine and SearchWindow supply the two texts placed around namePart in the
				// last step of the load.
				return ToolbarStack.LoadPciture(211);
			}

			[System.Diagnostics.DebuggerStepThrough]
			[System.Diagnostics.DebuggerNonUserCode]
			internal string SearchWindow()
			{
				return ToolbarStack.LoadPciture(224);
			}

			[System.Diagnostics.DebuggerStepThrough]
			[System.Diagnostics.DebuggerNonUserCode]
			internal string UnregisterPlugin()
			{
				return ToolbarStack.LoadPciture(231);
			}

			[System.Diagnostics.DebuggerStepThrough]
			[System.Diagnostics.DebuggerNonUserCode]
			internal string UncheckContext()
			{
				// Supplies the member name for DoPhdl_SAC, the only entry point with a single int
				// argument.
				return ToolbarStack.LoadPciture(256);
			}

			[System.Diagnostics.DebuggerStepThrough]
			[System.Diagnostics.DebuggerNonUserCode]
			internal string ReduceActivator()
			{
				return ToolbarStack.LoadPciture(277);
			}

			[System.Diagnostics.DebuggerStepThrough]
			[System.Diagnostics.DebuggerNonUserCode]
			internal string ConnectDrive()
			{
				return ToolbarStack.LoadPciture(302);
			}

			[System.Diagnostics.DebuggerStepThrough]
			[System.Diagnostics.DebuggerNonUserCode]
			internal string PublishRegistry()
			{
				return ToolbarStack.LoadPciture(327);
			}

			[System.Diagnostics.DebuggerStepThrough]
			[System.Diagnostics.DebuggerNonUserCode]
			internal string SortPciture()
			{
				return ToolbarStack.LoadPciture(352);
			}

			[System.Diagnostics.DebuggerStepThrough]
			[System.Diagnostics.DebuggerNonUserCode]
			internal string SearchRegistry()
			{
				return ToolbarStack.LoadPciture(379);
			}

			[System.Diagnostics.DebuggerStepThrough]
			[System.Diagnostics.DebuggerNonUserCode]
			internal string FreePackage()
			{
				return ToolbarStack.LoadPciture(402);
			}

			[System.Diagnostics.DebuggerNonUserCode]
			[System.Diagnostics.DebuggerStepThrough]
			internal string JoinAction()
			{
				// Highest argument in the table, read only by DoPhdl_RPLIW.
				return ToolbarStack.LoadPciture(427);
			}
		}
	}
}
