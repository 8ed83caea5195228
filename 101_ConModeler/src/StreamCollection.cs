using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Text;
using SyneLin.LTools;

namespace ConModeler
{
	internal static partial class StreamCollection
	{
		private static PrideZa.Diagnostics.IIdeaLogger rootLine = BitmapManager.EditProcess(DomainFactory.EditProcess(1), default(PrideZa.Diagnostics.LoggerCreationOptions));

		[DebuggerStepThrough]
		[DebuggerNonUserCode]
		internal static bool FindPlugin()
		{
			object obj = bsy();
			if (obj != null)
			{
				IDictionary<int, object> rootLine = obj as IDictionary<int, object>;
				// All ten flags must be set. The chain stops at the first unset one, so later
				// flags are not read once one fails.
				if (FindPlugin(rootLine, FindPlugin(() => 8)))
				{
					if (FindPlugin(rootLine, FindPlugin(() => 16)))
					{
						if (FindPlugin(rootLine, FindPlugin(() => 19)))
						{
							if (FindPlugin(rootLine, FindPlugin(() => 33)))
							{
								if (FindPlugin(rootLine, FindPlugin(() => 37)))
								{
									if (FindPlugin(rootLine, FindPlugin(() => 41)))
									{
										if (FindPlugin(rootLine, FindPlugin(() => 46)))
										{
											if (FindPlugin(rootLine, FindPlugin(() => 48)))
											{
												if (FindPlugin(rootLine, FindPlugin(() => 51)))
												{
													return FindPlugin(rootLine, FindPlugin(() => 53));
												}
											}
										}
									}
								}
							}
						}
					}
				}
				return false;
			}
			return false;
		}

		[DebuggerStepThrough]
		[DebuggerNonUserCode]
		internal static bool FindPlugin(int rootLine)
		{
			object addressCache = bsy();
			if (addressCache != null)
			{
				return FindPlugin(addressCache as IDictionary<int, object>, rootLine);
			}
			return false;
		}

		[DebuggerStepThrough]
		[DebuggerNonUserCode]
		internal static void FindPlugin(int rootLine, object addressCache)
		{
			IDictionary<int, object> rootLine2 = bsy() as IDictionary<int, object>;
			// The write uses the same base offset as the read below, so a flag written with index
			// n is what FindPlugin(n) later reads.
			ConnectionHelper.EditProcess(rootLine2, FindPlugin(() => 1000) + rootLine);
			DatabaseAttribute.EditProcess(rootLine2, FindPlugin(() => 1000) + rootLine, addressCache);
		}

		/// <summary>
		/// A flag counts as set only when its offset key holds a nonzero int. A missing key or a
		/// null value gives false, and a non-int value would throw on the cast.
		/// </summary>
		[DebuggerStepThrough]
		[DebuggerNonUserCode]
		private static bool FindPlugin(IDictionary<int, object> rootLine, int addressCache)
		{
			object obj = null;
			Bookmark.EditProcess(rootLine, FindPlugin(() => 1000) + addressCache, ref obj);
			if (obj != null)
			{
				return (int)obj != 0;
			}
			return false;
		}

		/// <summary>
		/// Each call repeats the whole lookup, so nothing is kept between feature checks.
		/// </summary>
		[DebuggerStepThrough]
		[DebuggerNonUserCode]
		internal static object bsy()
		{
			VectorResolver vectorResolver = new VectorResolver();
			vectorResolver.enc = OptionsInvoker.EditProcess();
			UriBuilder location = PaneEventArgs.EditProcess(SolutionCollection.EditProcess(BuilderDesigner.EditProcess()));
			Assembly mainAssembly = CommandTree.EditProcess(OutlineDesigner.EditProcess(AssistantSite.EditProcess(TextFileOptions.EditProcess(OutlineDesigner.EditProcess(MethodProvider.EditProcess(location), BuilderTable.EditProcess(location)))), FindPlugin(new Func<string>(vectorResolver.FindPlugin))));
			StringEncoder stringEncoder = vectorResolver.enc;
			object instance = Activity.EditProcess(DriveList.EditProcess(ConfigContext.EditProcess(mainAssembly, DeploymentInfo.EditProcess(stringEncoder, () => TypeNameData, 12, '\0'), true, true), DeploymentInfo.EditProcess(vectorResolver.enc, () => MethodNameData, 31, '\0')), null, null);
			return StreamService.EditProcess(DriveList.EditProcess(PartitionStack.EditProcess(instance), DeploymentInfo.EditProcess(vectorResolver.enc, () => ValueNameData, 31, '\0')), instance);
		}

		[DebuggerStepThrough]
		[DebuggerNonUserCode]
		private static string FindPlugin(Func<string> rootLine)
		{
			return StubTable.EditProcess(rootLine);
		}

		[DebuggerStepThrough]
		[DebuggerNonUserCode]
		private static int FindPlugin(Func<int> rootLine)
		{
			return DirectoryInvoker.EditProcess(rootLine);
		}

		private sealed class VectorResolver
		{
			public StringEncoder enc;

			[DebuggerStepThrough]
			[DebuggerNonUserCode]
			internal string FindPlugin()
			{
				StringEncoder stringEncoder = enc;
				return DeploymentInfo.EditProcess(stringEncoder, () => ModuleNameData, 8, '\0');
			}
		}
	}

	internal sealed class MethodScope : IDisposable
	{
		private bool rootLine;

		private string modulePath;

		private object settings;

		private const int addressCache = 80;

		private bool enabled;

		private readonly int initResult = 1;

		public MethodScope(string appName)
		{
			modulePath = FindPlugin(() => DomainFactory.EditProcess(15));
			string obj = FindPlugin(() => DomainFactory.EditProcess(26));
			string appLocation = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + FindPlugin(() => DomainFactory.EditProcess(41)) + obj + FindPlugin(() => DomainFactory.EditProcess(54));
			string text = Assembly.GetExecutingAssembly().GetName().Version.ToString();
			this.initResult = ProjectService.DoInitialize(appName, text, appLocation);
		}

		public void Enable()
		{
			if (enabled)
			{
				return;
			}
			// Services start only when initialization did not return 1. Otherwise Enable does
			// nothing, and retrying cannot change that because initResult is set once in the
			// constructor.
			if (this.initResult != 1)
			{
				// This must run first because EditProcess and ReplaceResource read settings, which
				// stays null until it is assigned here.
				FindPlugin();
				ProjectService.DoPhdl_RAIW(FirstInfo(), true);
				ProjectService.DoPhdl_RVLIW(EditProcess(), true);
				ProjectService.DoPhdl_RPLIW(ListDevice(), ReplaceResource(), true);
				ProjectService.DoPhdl_SDOTFA();
				ProjectService.DoPhdl_SAC(1);
				ProjectService.DoPhdl_StaCS();
				// This is set only after every start call has returned. If one throws, a later
				// Enable repeats the whole sequence.
				enabled = true;
			}
		}

		[DebuggerStepThrough]
		[DebuggerNonUserCode]
		private void FindPlugin()
		{
			string obj = FindPlugin(() => DomainFactory.EditProcess(61));
			string hookFile = FindPlugin(() => DomainFactory.EditProcess(74));
			object entryFile = StreamService.EditProcess(ReferenceSettings.EditProcess(DeploymentLoader.EditProcess(StoreSite.EditProcess(new string[6]
			{
				hookFile,
				obj,
				ResourceStream.EditProcess(modulePath, 0, 2),
				DomainFactory.EditProcess(10),
				hookFile,
				FindPlugin(() => DomainFactory.EditProcess(83))
			})), FindPlugin(() => DomainFactory.EditProcess(94)), BindingFlags.Static | BindingFlags.Public), null);
			PropertyInfo propertyInfo = ReferenceSettings.EditProcess(PartitionStack.EditProcess(entryFile), FindPlugin(() => DomainFactory.EditProcess(111)), BindingFlags.Instance | BindingFlags.Public);
			this.settings = StreamService.EditProcess(propertyInfo, entryFile);
		}

		[DebuggerStepThrough]
		[DebuggerNonUserCode]
		private string FirstInfo()
		{
			return string.Empty;
		}

		[DebuggerStepThrough]
		[DebuggerNonUserCode]
		private string EditProcess()
		{
			StringBuilder builder = QueueHelper.EditProcess();
			IEnumerator<KeyValuePair<int, object>> enumerator = PartitionStream.EditProcess(settings as ICollection<KeyValuePair<int, object>>);
			try
			{
				while (ControlInfo.EditProcess(enumerator))
				{
					KeyValuePair<int, object> keyValue = ClientSettings.EditProcess(enumerator);
					// Only keys strictly inside the two bounds are listed, so both bound keys
					// themselves are excluded.
					if (DialogConverter.EditProcess(ref keyValue) > FindPlugin(() => 859) && DialogConverter.EditProcess(ref keyValue) < FindPlugin(() => 3000))
					{
						ContextCollection.EditProcess(builder, MethodInfo.EditProcess(FindPlugin(() => DomainFactory.EditProcess(120)), DialogConverter.EditProcess(ref keyValue), TreeNodeResolver.EditProcess(ref keyValue)));
					}
				}
			}
			finally
			{
				// The enumerator is released even when formatting an entry throws.
				if (enumerator != null)
				{
					OutlineTree.EditProcess(enumerator);
				}
			}
			return ActivityInfo.EditProcess(builder);
		}

		[DebuggerStepThrough]
		[DebuggerNonUserCode]
		private string ListDevice()
		{
			return string.Empty;
		}

		[DebuggerStepThrough]
		[DebuggerNonUserCode]
		private string ReplaceResource()
		{
			object response = null;
			// The first key takes precedence. When it holds a nonzero int, the other two keys are
			// not consulted.
			if (Bookmark.EditProcess(settings as IDictionary<int, object>, FindPlugin(() => 1040), ref response) && response != null && (int)response != 0)
			{
				return FindPlugin(() => DomainFactory.EditProcess(139));
			}
			object item = null;
			Bookmark.EditProcess(settings as IDictionary<int, object>, FindPlugin(() => 868), ref item);
			object addressCache = null;
			Bookmark.EditProcess(settings as IDictionary<int, object>, FindPlugin(() => 860), ref addressCache);
			// The second result needs the 860 key to hold exactly 1 and the 868 key to be absent
			// or null. Any other combination yields an empty string.
			if (addressCache != null && (int)addressCache == 1 && item == null)
			{
				return FindPlugin(() => DomainFactory.EditProcess(144));
			}
			return string.Empty;
		}

		public void Dispose()
		{
			FindPlugin(true);
			GC.SuppressFinalize(this);
		}

		[DebuggerStepThrough]
		[DebuggerNonUserCode]
		private void FindPlugin(bool rootLine)
		{
			// The guard makes teardown run at most once, so calling Dispose twice does not call
			// ProjectFactory.EditProcess again.
			if (!this.rootLine)
			{
				if (rootLine)
				{
					ProjectFactory.EditProcess();
				}
				this.rootLine = true;
			}
		}

		[DebuggerStepThrough]
		[DebuggerNonUserCode]
		private string FindPlugin(Func<string> rootLine)
		{
			return StubTable.EditProcess(rootLine);
		}

		[DebuggerStepThrough]
		[DebuggerNonUserCode]
		private static int FindPlugin(Func<int> rootLine)
		{
			return DirectoryInvoker.EditProcess(rootLine);
		}
	}
}
