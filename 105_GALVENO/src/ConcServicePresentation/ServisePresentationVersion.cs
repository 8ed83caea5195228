/*
 * Recovers names at run time by XOR-ing bytes with a rolling key, then uses them to load a type
 * from a library in a folder worked out at run time and read an int-keyed table of boxed values.
 * ToolbarProvider reads feature flags from that table at key 1000 plus the feature id, and can
 * overwrite entries. LoadFeatureTable rebuilds the table on every call and keeps no cache of its
 * own. ConnectionEditor initialises with the app name, assembly version and a folder under local
 * application data. Its Enable loads a second table through another type name, formats part of it
 * and passes the results to the DialogQueue calls in a fixed order.
 */
using PrideZa.Diagnostics;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Text;

namespace GALVENO.ConcServicePresentation
{
	internal class DatabaseScope
	{
		public DatabaseScope()
		{
		}

		[DebuggerNonUserCode]
		[DebuggerStepThrough]
		internal string ListBuilder(Func<byte[]> source, byte key, char encodingMode = '\0')
		{
			Encoding encoding = ReferenceQueue.ReplaceMenuItem();
			if (encodingMode == '8')
			{
				encoding = DialogSettings.ReplaceMenuItem();
			}
			byte[] array = source();
			byte[] array2 = new byte[array.Length];
			for (int i = 0; i < array.Length; i++)
			{
				array2[i] = (byte)(array[i] ^ key);
				if (key <= 253)
				{
					key += 1;
				}
				else
				{
					key = 0;
				}
			}
			return encoding.GetString(array2);
		}

		[DebuggerNonUserCode]
		[DebuggerStepThrough]
		internal string ListBuilder(string text, byte key, char encodingMode = '\0')
		{
			Encoding encoding = ReferenceQueue.ReplaceMenuItem();
			if (encodingMode == '8')
			{
				encoding = DialogSettings.ReplaceMenuItem();
			}
			byte[] array = encoding.GetBytes(text);
			byte[] array2 = new byte[array.Length];
			for (int i = 0; i < array.Length; i++)
			{
				array2[i] = (byte)(array[i] ^ key);
				if (key <= 253)
				{
					key += 1;
				}
				else
				{
					key = 0;
				}
			}
			return NodeFactory.ReplaceMenuItem(ProcessLoader.ReplaceMenuItem(array2), StubDictionary.ReplaceMenuItem(92), "");
		}

		[DebuggerNonUserCode]
		[DebuggerStepThrough]
		internal string ReplaceMenuItem(string hexText, byte key, char encodingMode = '\0')
		{
			// Parses hexText into bytes and decodes them with the byte overload, so both the key
			// and the mode carry through unchanged.
			return this.ListBuilder(() => ListBuilder(hexText), key, encodingMode);
		}

		[DebuggerStepThrough]
		[DebuggerNonUserCode]
		internal static byte[] ListBuilder(string hex)
		{
			return Enumerable.Range(0, hex.Length)
				.Where(index => index % 2 == 0)
				.Select(index => Convert.ToByte(hex.Substring(index, 2), 16))
				.ToArray();
		}

		[DebuggerNonUserCode]
		[DebuggerStepThrough]
		internal static string ConvertText(string text)
		{
			byte[] bytes = ReferenceQueue.ReplaceMenuItem().GetBytes(text);
			byte[] array = IconInfo.ReplaceMenuItem(ReferenceQueue.ReplaceMenuItem(), DialogSettings.ReplaceMenuItem(), bytes);
			return DialogSettings.ReplaceMenuItem().GetString(array);
		}
	}

	internal static partial class ToolbarProvider
	{
		private static IIdeaLogger logger = ConnectionContext.ReplaceMenuItem(StubDictionary.ReplaceMenuItem(95), LoggerCreationOptions.Default);

		[DebuggerNonUserCode]
		[DebuggerStepThrough]
		internal static bool ListBuilder()
		{
			object obj = LoadFeatureTable();
			if (obj != null)
			{
				IDictionary<int, object> features = obj as IDictionary<int, object>;
				if (IsFeatureSet(features, Evaluate(() => 8)))
				{
					if (IsFeatureSet(features, Evaluate(() => 16)))
					{
						if (IsFeatureSet(features, Evaluate(() => 19)))
						{
							if (IsFeatureSet(features, Evaluate(() => 33)))
							{
								if (IsFeatureSet(features, Evaluate(() => 37)))
								{
									if (IsFeatureSet(features, Evaluate(() => 41)))
									{
										if (IsFeatureSet(features, Evaluate(() => 46)))
										{
											if (IsFeatureSet(features, Evaluate(() => 48)))
											{
												if (IsFeatureSet(features, Evaluate(() => 51)))
												{
													if (IsFeatureSet(features, Evaluate(() => 53)))
													{
														return IsFeatureSet(features, Evaluate(() => 55));
													}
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

		[DebuggerNonUserCode]
		[DebuggerStepThrough]
		internal static bool ListBuilder(int featureId)
		{
			object obj = LoadFeatureTable();
			// A table that is not an IDictionary<int, object> becomes null here, and IsFeatureSet
			// would then throw on it.
			return obj != null && IsFeatureSet(obj as IDictionary<int, object>, featureId);
		}

		[DebuggerStepThrough]
		[DebuggerNonUserCode]
		internal static void ListBuilder(int featureId, object value)
		{
			IDictionary<int, object> dictionary = LoadFeatureTable() as IDictionary<int, object>;
			// Removing first lets Add replace an existing entry instead of throwing on a duplicate
			// key. Removing a missing key does nothing. The value is stored at 1000 plus the id,
			// which is where IsFeatureSet reads it.
			dictionary.Remove(Evaluate(() => 1000) + featureId);
			dictionary.Add(Evaluate(() => 1000) + featureId, value);
		}

		[DebuggerNonUserCode]
		[DebuggerStepThrough]
		private static bool IsFeatureSet(IDictionary<int, object> features, int featureId)
		{
			object obj = null;
			// Feature 8 is looked up at key 1008. An entry counts as set only when it is present,
			// non-null and unboxes to a nonzero int, so stored values must be boxed ints or the
			// cast throws.
			bool result = features.TryGetValue(Evaluate(() => 1000) + featureId, out obj);
			return obj != null && (int)obj != 0;
		}

		[DebuggerStepThrough]
		[DebuggerNonUserCode]
		internal static object LoadFeatureTable()
		{
			// A new decoder and the whole lookup chain run on every call, so each feature check
			// repeats the load. The type name and both member names come from the decoder, with
			// keys 8, 12 and 31.
			DatabaseScope decoder = new DatabaseScope();
			UriBuilder location = ActivatorEventArgs.ReplaceMenuItem(ProjectToken.ReplaceMenuItem(ResourceOptions.ReplaceMenuItem()));
			string folder = ClientTable.ReplaceMenuItem(DomainScope.ReplaceMenuItem(DiskTree.ReplaceMenuItem(StreamList.ReplaceMenuItem(location), DatabaseAttribute.ReplaceMenuItem(location))));
			string libraryPath = DiskTree.ReplaceMenuItem(folder, Evaluate(() => decoder.ListBuilder(o.sl.cer, 8)));
			Type type = ActionLoader.ReplaceMenuItem(ViewQueue.ReplaceMenuItem(libraryPath), decoder.ListBuilder(o.sl.ces, 12), true, true);
			object instance = MemoryFactory.ReplaceMenuItem(DeviceAttribute.ReplaceMenuItem(type, decoder.ListBuilder(o.sl.cet, 31)), null, null);
			// The value read from the instance's type is returned as the table itself.
			return PageDictionary.ReplaceMenuItem(DeviceAttribute.ReplaceMenuItem(AssemblyCollection.ReplaceMenuItem(instance), decoder.ListBuilder(o.sl.ceu, 31)), instance);
		}

		[DebuggerNonUserCode]
		[DebuggerStepThrough]
		private static string Evaluate(Func<string> getter)
		{
			return getter();
		}

		[DebuggerNonUserCode]
		[DebuggerStepThrough]
		private static int Evaluate(Func<int> getter)
		{
			return getter();
		}

		internal sealed partial class o
		{
			public static readonly o sl = new o();

			public o()
			{
			}
		}
	}

	internal sealed class ConnectionEditor : IDisposable
	{
		private bool disposed;

		private string productCode;

		private object licenseData;

		private bool enabled;

		private readonly int initResult = 1;

		public ConnectionEditor(string appName)
		{
			this.productCode = this.Evaluate(() => StubDictionary.ReplaceMenuItem(109));
			string text = this.Evaluate(() => StubDictionary.ReplaceMenuItem(120));
			string text2 = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + this.Evaluate(() => StubDictionary.ReplaceMenuItem(135)) + text + this.Evaluate(() => StubDictionary.ReplaceMenuItem(148));
			string assembly = Assembly.GetExecutingAssembly().GetName().Version.ToString();
			// initResult holds whatever DoInitialize returns. A result of 1 makes Enable do
			// nothing, and because the field is readonly that never changes for this instance.
			this.initResult = DialogQueue.DoInitialize(appName, assembly, text2);
		}

		public void Enable()
		{
			// enabled is set only after every call below succeeds. If one throws, a later Enable
			// repeats the whole sequence.
			if (this.enabled)
			{
				return;
			}
			if (this.initResult != 1)
			{
				// Must run first, because BuildFeatureList and GetLicenseMode both read
				// licenseData.
				this.LoadLicenseData();
				DialogQueue.DoPhdl_RAIW(this.GetApplicationInfo(), true);
				DialogQueue.DoPhdl_RVLIW(this.BuildFeatureList(), true);
				DialogQueue.DoPhdl_RPLIW(this.GetLicenseInfo(), this.GetLicenseMode(), true);
				DialogQueue.DoPhdl_SDOTFA();
				DialogQueue.DoPhdl_SAC(1);
				DialogQueue.DoPhdl_StaCS();
				this.enabled = true;
			}
		}

		[DebuggerNonUserCode]
		[DebuggerStepThrough]
		private void LoadLicenseData()
		{
			string text = this.Evaluate(() => StubDictionary.ReplaceMenuItem(155));
			string text2 = this.Evaluate(() => StubDictionary.ReplaceMenuItem(168));
			// The type name joins six pieces, with text2 used twice. It needs productCode to have
			// at least two characters, or Substring throws.
			string typeName = MenuTable.ReplaceMenuItem(new string[]
			{
				text2,
				text,
				this.productCode.Substring(0, 2),
				StubDictionary.ReplaceMenuItem(104),
				text2,
				this.Evaluate(() => StubDictionary.ReplaceMenuItem(177))
			});
			// Reads a public static member with no target, then a public instance property of the
			// resulting object, and keeps that property's value as licenseData.
			object obj = PageDictionary.ReplaceMenuItem(PaneTable.ReplaceMenuItem(MethodOptions.ReplaceMenuItem(typeName), this.Evaluate(() => StubDictionary.ReplaceMenuItem(188)), BindingFlags.Static | BindingFlags.Public), null);
			PropertyInfo property = PaneTable.ReplaceMenuItem(AssemblyCollection.ReplaceMenuItem(obj), this.Evaluate(() => StubDictionary.ReplaceMenuItem(205)), BindingFlags.Instance | BindingFlags.Public);
			this.licenseData = PageDictionary.ReplaceMenuItem(property, obj);
		}

		[DebuggerStepThrough]
		[DebuggerNonUserCode]
		private string GetApplicationInfo()
		{
			return string.Empty;
		}

		[DebuggerStepThrough]
		[DebuggerNonUserCode]
		private string BuildFeatureList()
		{
			StringBuilder stringBuilder = new StringBuilder();
			IEnumerator<KeyValuePair<int, object>> enumerator = (this.licenseData as ICollection<KeyValuePair<int, object>>).GetEnumerator();
			try
			{
				while (enumerator.MoveNext())
				{
					KeyValuePair<int, object> keyValuePair = enumerator.Current;
					// Only keys strictly between 859 and 3000 are written, so key 860 is included
					// while 859 and 3000 are not. Entries follow the collection's own enumeration
					// order.
					if (keyValuePair.Key > Evaluate(() => 859))
					{
						if (keyValuePair.Key < Evaluate(() => 3000))
						{
							stringBuilder.Append(string.Format(this.Evaluate(() => StubDictionary.ReplaceMenuItem(214)), keyValuePair.Key, keyValuePair.Value));
						}
					}
				}
			}
			finally
			{
				if (enumerator != null)
				{
					enumerator.Dispose();
				}
			}
			return stringBuilder.ToString();
		}

		[DebuggerNonUserCode]
		[DebuggerStepThrough]
		private string GetLicenseInfo()
		{
			return string.Empty;
		}

		[DebuggerNonUserCode]
		[DebuggerStepThrough]
		private string GetLicenseMode()
		{
			object obj;
			// A nonzero int at key 1040 takes priority over every other case.
			if ((this.licenseData as IDictionary<int, object>).TryGetValue(Evaluate(() => 1040), out obj) && obj != null && (int)obj != 0)
			{
				return this.Evaluate(() => StubDictionary.ReplaceMenuItem(233));
			}
			object obj2;
			(this.licenseData as IDictionary<int, object>).TryGetValue(Evaluate(() => 868), out obj2);
			object obj3;
			(this.licenseData as IDictionary<int, object>).TryGetValue(Evaluate(() => 860), out obj3);
			// For example, {860: 1} returns the second string, but {860: 1, 868: 5} returns empty
			// because key 868 holds a value.
			if (obj3 != null && (int)obj3 == 1 && obj2 == null)
			{
				return this.Evaluate(() => StubDictionary.ReplaceMenuItem(238));
			}
			return string.Empty;
		}

		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}

		[DebuggerStepThrough]
		[DebuggerNonUserCode]
		private void Dispose(bool disposing)
		{
			// The disposed flag makes later calls do nothing, so the cleanup helper runs at most
			// once, and only when disposing is true.
			if (!this.disposed)
			{
				if (disposing)
				{
					DockingPaneProvider.ReplaceMenuItem();
				}
				this.disposed = true;
			}
		}

		[DebuggerNonUserCode]
		[DebuggerStepThrough]
		private string Evaluate(Func<string> getter)
		{
			return getter();
		}

		[DebuggerNonUserCode]
		[DebuggerStepThrough]
		private static int Evaluate(Func<int> getter)
		{
			return getter();
		}
	}
}
