/*
 * Fetches an object through reflection and treats it as an int-keyed dictionary of feature values.
 * Each feature number n maps to key 1000 + n. A check succeeds only when that key holds a
 * non-null, non-zero int, and the parameterless check needs ten such keys to pass. The
 * two-argument overload writes a value for key 1000 + n into the same dictionary. big runs afresh
 * on every check or write, so each call repeats the reflection lookup. Cache holds lazily created
 * delegates; FunctionOptions carries the StringEncoder so that one of its methods can serve as a
 * delegate.
 */
namespace ConModeler {
	using global::System;
	using global::System.Collections.Generic;
	using global::System.Diagnostics;
	using global::PrideZa.Diagnostics;
	using global::SyneLin.LTools;

	internal static partial class LineTree
	{
		/// <summary>
		/// Created when LineTree is first touched. If VectorHelper throws here, any use of a
		/// LineTree member fails with TypeInitializationException.
		/// </summary>
		private static IIdeaLogger pathAvailable = VectorHelper.UnregisterDisk(ProcessToken.UnregisterDisk(1), default(LoggerCreationOptions));

		[DebuggerStepThrough, DebuggerNonUserCode]
		internal static bool DisposeDisk()
		{
			// A null result makes the check false without any lookup.
			object value = big();
			if (value != null)
			{
				// A value that is not an int-keyed dictionary becomes null here and is passed on
				// as such to MenuItemSite.
				IDictionary<int, object> dictionary = value as IDictionary<int, object>;
				// The nested checks stop at the first failing key, so this returns true only if
				// keys 1008, 1016, 1019, 1033, 1037, 1041, 1046, 1048, 1051 and 1053 all hold
				// non-zero ints.
				if (DisposeDisk(dictionary, DisposeDisk(Cache.FeatureKey1 ?? (Cache.FeatureKey1 = new Func<int>(Cache.Instance.DisposeDisk)))))
				{
					if (DisposeDisk(dictionary, DisposeDisk(Cache.FeatureKey2 ?? (Cache.FeatureKey2 = new Func<int>(Cache.Instance.UnregisterDisk)))))
					{
						if (DisposeDisk(dictionary, DisposeDisk(Cache.FeatureKey3 ?? (Cache.FeatureKey3 = new Func<int>(Cache.Instance.ReduceAction)))))
						{
							if (DisposeDisk(dictionary, DisposeDisk(Cache.FeatureKey4 ?? (Cache.FeatureKey4 = new Func<int>(Cache.Instance.ShowSolution)))))
							{
								if (DisposeDisk(dictionary, DisposeDisk(Cache.FeatureKey5 ?? (Cache.FeatureKey5 = new Func<int>(Cache.Instance.ClearDeployment)))))
								{
									if (DisposeDisk(dictionary, DisposeDisk(Cache.FeatureKey6 ?? (Cache.FeatureKey6 = new Func<int>(Cache.Instance.CopyDomain)))))
									{
										if (DisposeDisk(dictionary, DisposeDisk(Cache.FeatureKey7 ?? (Cache.FeatureKey7 = new Func<int>(Cache.Instance.LoadMemory)))))
										{
											if (DisposeDisk(dictionary, DisposeDisk(Cache.FeatureKey8 ?? (Cache.FeatureKey8 = new Func<int>(Cache.Instance.AttachPlugin)))))
											{
												if (DisposeDisk(dictionary, DisposeDisk(Cache.FeatureKey9 ?? (Cache.FeatureKey9 = new Func<int>(Cache.Instance.CloseDrive)))))
												{
													return DisposeDisk(dictionary, DisposeDisk(Cache.FeatureKey10 ?? (Cache.FeatureKey10 = new Func<int>(Cache.Instance.FindComponent))));
												}
												return false;
											}
											return false;
										}
										return false;
									}
									return false;
								}
								return false;
							}
							return false;
						}
						return false;
					}
					return false;
				}
				return false;
			}
			return false;
		}

		[DebuggerStepThrough, DebuggerNonUserCode]
		internal static bool DisposeDisk(int pathAvailable)
		{
			// Single-feature check; for example, n = 46 looks up key 1046.
			object value = big();
			return value != null && DisposeDisk(value as IDictionary<int, object>, pathAvailable);
		}

		[DebuggerStepThrough, DebuggerNonUserCode]
		internal static void DisposeDisk(int pathAvailable, object rootContainer)
		{
			// Both offsets are 1000, so one key is used twice: for n = 5, LineProvider is called
			// with key 1005, then OutlineEditor with key 1005 and the value, in that order.
			IDictionary<int, object> dictionary = big() as IDictionary<int, object>;
			IDictionary<int, object> obj = dictionary;
			Func<int> storeOffset = Cache.StoreOffset;
			if (storeOffset == null)
			{
				storeOffset = new Func<int>(Cache.Instance.DisablePackage);
				Cache.StoreOffset = storeOffset;
			}
			LineProvider.UnregisterDisk(obj, DisposeDisk(storeOffset) + pathAvailable);
			Func<int> editorOffset = Cache.EditorOffset;
			if (editorOffset == null)
			{
				editorOffset = new Func<int>(Cache.Instance.ViewDirectory);
				Cache.EditorOffset = editorOffset;
			}
			OutlineEditor.UnregisterDisk(dictionary, DisposeDisk(editorOffset) + pathAvailable, rootContainer);
		}

		[DebuggerStepThrough, DebuggerNonUserCode]
		private static bool DisposeDisk(IDictionary<int, object> pathAvailable, int rootContainer)
		{
			object obj = null;
			// MenuItemSite returns its result through the ref argument. The boolean it returns
			// plays no part in the outcome; only obj decides.
			bool result = MenuItemSite.UnregisterDisk(pathAvailable, DisposeDisk(Cache.ReadOffset ?? (Cache.ReadOffset = new Func<int>(Cache.Instance.ToggleAction))) + rootContainer, ref obj);
			// Unboxing throws if the stored value is not an int; a stored 0 counts as off.
			if (obj != null && (int)obj!=0)
			{
				return true;
			}
			return false;
		}

		[DebuggerStepThrough, DebuggerNonUserCode]
		internal static object big()
		{
			// The encoder is stored on the instance so that the FunctionOptions.DisposeDisk
			// delegate passed below can use it.
			FunctionOptions functionOptions = new FunctionOptions();
			functionOptions.enc = ToolbarInvoker.UnregisterDisk();
			// A UriBuilder is formed from the TextFileAttribute result. Its two parts combine with
			// the FunctionOptions text into a name that DialogResolver resolves, with two true
			// flags, together with EncodedText2 read through MethodProvider with 12 and '\0'.
			UriBuilder uriBuilder = DomainSerializer.UnregisterDisk(CommandLayout.UnregisterDisk(TextFileAttribute.UnregisterDisk()));
			Type type = DialogResolver.UnregisterDisk(WindowSite.UnregisterDisk(NetworkHelper.UnregisterDisk(EditorManager.UnregisterDisk(StoreDesigner.UnregisterDisk(NetworkHelper.UnregisterDisk(ServerDesigner.UnregisterDisk(uriBuilder), AddinList.UnregisterDisk(uriBuilder)))), DisposeDisk(new Func<string>(functionOptions.DisposeDisk)))), MethodProvider.UnregisterDisk(functionOptions.enc, Cache.EncodedText2 ?? (Cache.EncodedText2 = new Func<byte[]>(Cache.Instance.bij)), 12, '\0'), true, true);
			StringEncoder enc = functionOptions.enc;
			Func<byte[]> obj = Cache.EncodedText3;
			if (obj == null)
			{
				obj = new Func<byte[]>(Cache.Instance.bik);
				Cache.EncodedText3 = obj;
			}
			// A member named by EncodedText3 is looked up on the type and called through
			// ContextConverter with two null arguments, giving the root object.
			object rootContainer = ContextConverter.UnregisterDisk(MenuLayout.UnregisterDisk(type, MethodProvider.UnregisterDisk(enc, obj, 31, '\0')), null, null);
			// The returned value is a member named by EncodedText4, found on the root object's
			// type and read from that object.
			return PackageConverter.UnregisterDisk(MenuLayout.UnregisterDisk(ActivityDictionary.UnregisterDisk(rootContainer), MethodProvider.UnregisterDisk(functionOptions.enc, Cache.EncodedText4 ?? (Cache.EncodedText4 = new Func<byte[]>(Cache.Instance.bil)), 31, '\0')), rootContainer);
		}

		[DebuggerStepThrough, DebuggerNonUserCode]
		private static string DisposeDisk(Func<string> pathAvailable)
		{
			return GroupLayout.UnregisterDisk(pathAvailable);
		}

		[DebuggerStepThrough, DebuggerNonUserCode]
		private static int DisposeDisk(Func<int> pathAvailable)
		{
			return ToolboxDesigner.UnregisterDisk(pathAvailable);
		}

		[Serializable]
		internal sealed partial class Cache
		{
			/// <summary>
			/// FeatureKey1 to FeatureKey10 supply the ten feature numbers that the parameterless
			/// check requires, each added to ReadOffset.
			/// </summary>
			public static Func<int> FeatureKey1;
			public static Func<int> FeatureKey2;
			public static Func<int> FeatureKey3;
			public static Func<int> FeatureKey4;
			public static Func<int> FeatureKey5;
			public static Func<int> FeatureKey6;
			public static Func<int> FeatureKey7;
			public static Func<int> FeatureKey8;
			public static Func<int> FeatureKey9;
			public static Func<int> FeatureKey10;
			public static Func<int> StoreOffset;
			public static Func<int> EditorOffset;
			public static Func<int> ReadOffset;
			public static Func<byte[]> EncodedText1;
			public static Func<byte[]> EncodedText2;
			public static Func<byte[]> EncodedText3;
			public static Func<byte[]> EncodedText4;
			/// <summary>
			/// Shared target for every delegate created in the static fields above.
			/// </summary>
			public static readonly Cache Instance = EditorHelper.UnregisterDisk();

			[DebuggerStepThrough, DebuggerNonUserCode]
			internal int DisposeDisk()
			{
				return 8;
			}

			[DebuggerStepThrough, DebuggerNonUserCode]
			internal int UnregisterDisk()
			{
				return 16;
			}

			[DebuggerStepThrough, DebuggerNonUserCode]
			internal int ReduceAction()
			{
				return 19;
			}

			[DebuggerStepThrough, DebuggerNonUserCode]
			internal int ShowSolution()
			{
				return 33;
			}

			[DebuggerStepThrough, DebuggerNonUserCode]
			internal int ClearDeployment()
			{
				return 37;
			}

			[DebuggerStepThrough, DebuggerNonUserCode]
			internal int CopyDomain()
			{
				return 41;
			}

			[DebuggerStepThrough, DebuggerNonUserCode]
			internal int LoadMemory()
			{
				return 46;
			}

			[DebuggerStepThrough, DebuggerNonUserCode]
			internal int AttachPlugin()
			{
				return 48;
			}

			[DebuggerStepThrough, DebuggerNonUserCode]
			internal int CloseDrive()
			{
				return 51;
			}

			[DebuggerStepThrough, DebuggerNonUserCode]
			internal int FindComponent()
			{
				return 53;
			}

			/// <summary>
			/// Offset that the write overload adds for LineProvider.
			/// </summary>
			[DebuggerStepThrough, DebuggerNonUserCode]
			internal int DisablePackage()
			{
				return 1000;
			}

			/// <summary>
			/// Offset that the write overload adds for OutlineEditor; equal to the one above, so
			/// both calls use the same key.
			/// </summary>
			[DebuggerStepThrough, DebuggerNonUserCode]
			internal int ViewDirectory()
			{
				return 1000;
			}

			/// <summary>
			/// Offset that every check adds to a feature number before the lookup.
			/// </summary>
			[DebuggerStepThrough, DebuggerNonUserCode]
			internal int ToggleAction()
			{
				return 1000;
			}
		}

		/// <summary>
		/// Holds the encoder that big creates, so that DisposeDisk can be handed over as a
		/// Func&lt;string&gt;.
		/// </summary>
		private sealed class FunctionOptions
		{
			public StringEncoder enc;

			[DebuggerStepThrough, DebuggerNonUserCode]
			internal string DisposeDisk()
			{
				// Reads EncodedText1 through MethodProvider with 8 and '\0' using the encoder
				// stored on this instance; enc must be set before the call.
				return MethodProvider.UnregisterDisk(enc, Cache.EncodedText1 ?? (Cache.EncodedText1 = new Func<byte[]>(Cache.Instance.bii)), 8, '\0');
			}
		}
	}
}
