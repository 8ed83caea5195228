/*
 * Reads licence values from another assembly through reflection and uses them to switch on a
 * licensing or reporting service. LineStack unmasks byte-masked strings such as assembly, type and
 * property names with a rolling XOR key. MenuStack and AssemblyOptions both use those names to
 * fetch a public instance property from an object exposed by a static property, then read entries
 * keyed by a 1000-based offset. AssemblyOptions must be constructed before Enable; Enable loads
 * licenseValues before the reporting calls that read it.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Text;
using GALVENO.ConcServicePresentation;
using PrideZa.Diagnostics;

namespace GALVENO.ConcServicePresentation
{
	/// <summary>
	/// Applies a rolling XOR mask. XOR is its own inverse, so masking twice with the same start key
	/// gives back the original bytes.
	/// </summary>
	internal class LineStack
	{
		[DebuggerStepThrough]
		[DebuggerNonUserCode]
		internal string DisposeSelection(Func<byte[]> lastGenerator, byte lastUrl, char childContainer = '\0')
		{
			// The '\0' default keeps this encoding; only '8' switches to Action's encoding.
			Encoding encoding = DialogDictionary.ShowBuilder();
			if (childContainer == '8')
			{
				encoding = Action.ShowBuilder();
			}
			// Gets the masked bytes from the supplied generator.
			byte[] bytes = StoreStream.ShowBuilder(lastGenerator);
			byte[] array = new byte[bytes.Length];
			for (int i = 0; i < bytes.Length; i++)
			{
				array[i] = (byte)(bytes[i] ^ lastUrl);
				// The key counts up and wraps after 254, never reaching 255 unless it starts
				// there. Starting at 252, bytes are XORed with 252, 253, 254, 0, 1 and so on.
				if (lastUrl > 253)
				{
					lastUrl = 0;
				}
				else
				{
					lastUrl++;
				}
			}
			return OptionsManager.ShowBuilder(encoding, array);
		}

		[DebuggerNonUserCode]
		[DebuggerStepThrough]
		internal string DisposeSelection(string lastGenerator, byte lastUrl, char childContainer = '\0')
		{
			Encoding encoding = DialogDictionary.ShowBuilder();
			if (childContainer == '8')
			{
				encoding = Action.ShowBuilder();
			}
			byte[] bytes = StoreLoader.ShowBuilder(encoding, lastGenerator);
			byte[] array = new byte[bytes.Length];
			for (int i = 0; i < bytes.Length; i++)
			{
				array[i] = (byte)(bytes[i] ^ lastUrl);
				if (lastUrl > 253)
				{
					lastUrl = 0;
				}
				else
				{
					lastUrl++;
				}
			}
			return FormTree.ShowBuilder(PackageInfo.ShowBuilder(array), MenuItemScope.ShowBuilder(92), "");
		}

		[DebuggerNonUserCode]
		[DebuggerStepThrough]
		internal string ShowBuilder(string lastGenerator, byte lastUrl, char childContainer = '\0')
		{
			// Turns the string into bytes with the static parser below, then unmasks and decodes
			// them through the Func<byte[]> overload.
			return DisposeSelection(() => DisposeSelection(lastGenerator), lastUrl, childContainer);
		}

		[DebuggerStepThrough]
		[DebuggerNonUserCode]
		internal static byte[] DisposeSelection(string lastGenerator)
		{
			string hex = lastGenerator;
			// Only even indexes are kept, so each output byte comes from a two-character piece
			// starting at that index, read with radix 16.
			return DiskProvider.ShowBuilder(0, ConditionDictionary.ShowBuilder(hex)).Where((int index) => index % 2 == 0).Select((int index) => DeviceOptions.ShowBuilder(ViewTable.ShowBuilder(hex, index, 2), 16))
				.ToArray();
		}

		[DebuggerNonUserCode]
		[DebuggerStepThrough]
		internal static string ToTargetEncoding(string lastGenerator)
		{
			// Encodes with the DialogDictionary encoding, converts the bytes to Action's encoding,
			// then decodes with Action's encoding.
			byte[] bytes = StoreLoader.ShowBuilder(DialogDictionary.ShowBuilder(), lastGenerator);
			byte[] fromBytes = TemplateInvoker.ShowBuilder(DialogDictionary.ShowBuilder(), Action.ShowBuilder(), bytes);
			return OptionsManager.ShowBuilder(Action.ShowBuilder(), fromBytes);
		}
	}

	internal static partial class MenuStack
	{
		private static IIdeaLogger lastGenerator = OptionsToken.ShowBuilder(MenuItemScope.ShowBuilder(95), default(LoggerCreationOptions));

		[DebuggerNonUserCode]
		[DebuggerStepThrough]
		internal static bool DisposeSelection()
		{
			object hello2 = GetLicenseValues();
			if (hello2 != null)
			{
				IDictionary<int, object> dictionary = hello2 as IDictionary<int, object>;
				// Each check key is the value produced from 1000 plus the value produced from the
				// check number, as in the private lookup below.
				if (DisposeSelection(dictionary, DisposeSelection(() => 8)))
				{
					if (DisposeSelection(dictionary, DisposeSelection(() => 16)))
					{
						if (DisposeSelection(dictionary, DisposeSelection(() => 19)))
						{
							if (DisposeSelection(dictionary, DisposeSelection(() => 33)))
							{
								if (DisposeSelection(dictionary, DisposeSelection(() => 37)))
								{
									if (DisposeSelection(dictionary, DisposeSelection(() => 41)))
									{
										if (DisposeSelection(dictionary, DisposeSelection(() => 46)))
										{
											if (DisposeSelection(dictionary, DisposeSelection(() => 48)))
											{
												if (DisposeSelection(dictionary, DisposeSelection(() => 51)))
												{
													return DisposeSelection(dictionary, DisposeSelection(() => 53));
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

		[DebuggerNonUserCode]
		[DebuggerStepThrough]
		internal static bool DisposeSelection(int lastGenerator)
		{
			// Performs a fresh reflection lookup on every call, then checks a single flag.
			object hello = GetLicenseValues();
			return hello != null && DisposeSelection(hello as IDictionary<int, object>, lastGenerator);
		}

		[DebuggerStepThrough]
		[DebuggerNonUserCode]
		internal static void DisposeSelection(int lastGenerator, object lastUrl)
		{
			IDictionary<int, object> dictionary = GetLicenseValues() as IDictionary<int, object>;
			// Reads the entry and writes lastUrl under the same offset key, 1000 plus
			// lastGenerator.
			bool flag = ConditionSerializer.ShowBuilder(dictionary, DisposeSelection(() => 1000) + lastGenerator);
			TemplateList.ShowBuilder(dictionary, DisposeSelection(() => 1000) + lastGenerator, lastUrl);
		}

		[DebuggerStepThrough]
		[DebuggerNonUserCode]
		private static bool DisposeSelection(IDictionary<int, object> lastGenerator, int lastUrl)
		{
			object value = null;
			SolutionService.ShowBuilder(lastGenerator, DisposeSelection(() => 1000) + lastUrl, ref value);
			// Unboxing to uint throws InvalidCastException if the stored object is not a boxed
			// uint. A missing key leaves value null, which returns false.
			return value != null && (uint)value != 0u;
		}

		[DebuggerStepThrough]
		[DebuggerNonUserCode]
		internal static object GetLicenseValues()
		{
			// Names are unmasked with start keys 8 for the assembly file, 12 for the type and 31
			// for both property names.
			LineStack hello2 = new LineStack();
			UriBuilder codeBase = Context.ShowBuilder(ImageAttribute.ShowBuilder(BookmarkType.ShowBuilder()));
			// The assembly path is built from the two pieces taken from codeBase and then joined
			// with the unmasked file name.
			Assembly assembly = QueueCollection.ShowBuilder(ActionEventArgs.ShowBuilder(PluginOptions.ShowBuilder(ActivatorStream.ShowBuilder(ActionEventArgs.ShowBuilder(DockingPaneOptions.ShowBuilder(codeBase), AspectQueue.ShowBuilder(codeBase)))), DisposeSelection(() => hello2.DisposeSelection(EncodedAssemblyFileName, 8))));
			// The property is read with a null target, so it must be static; its value is the
			// instance whose values property is returned.
			object value = PcitureInvoker.ShowBuilder(FileInfo.ShowBuilder(DriveOptions.ShowBuilder(assembly, hello2.DisposeSelection(EncodedTypeName, 12), true, true), hello2.DisposeSelection(EncodedInstancePropertyName, 31)), null, null);
			return FunctionSet.ShowBuilder(FileInfo.ShowBuilder(OutlineEventArgs.ShowBuilder(value), hello2.DisposeSelection(EncodedValuesPropertyName, 31)), value);
		}

		[DebuggerNonUserCode]
		[DebuggerStepThrough]
		private static string DisposeSelection(Func<string> lastGenerator)
		{
			// Every string in this class passes through DomainSettings, and every integer below
			// through ImageSet.
			return DomainSettings.ShowBuilder(lastGenerator);
		}

		[DebuggerNonUserCode]
		[DebuggerStepThrough]
		private static int DisposeSelection(Func<int> lastGenerator)
		{
			return ImageSet.ShowBuilder(lastGenerator);
		}
	}

	internal sealed class AssemblyOptions : IDisposable
	{
		/// <summary>
		/// Guards Dispose so its cleanup runs at most once.
		/// </summary>
		private bool lastGenerator;

		private string productCode;

		private object licenseValues;

		private const int lastUrl = 80;

		private bool enabled;

		/// <summary>
		/// The constructor always overwrites this with DoInitialize's result.
		/// </summary>
		private readonly int initResult = 1;

		public AssemblyOptions(string appName)
		{
			productCode = this.DisposeSelection(() => MenuItemScope.ShowBuilder(109));
			string key = this.DisposeSelection(() => MenuItemScope.ShowBuilder(120));
			// The storage path is LocalApplicationData, then a piece, the key, and another piece.
			string cContent = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + this.DisposeSelection(() => MenuItemScope.ShowBuilder(135)) + key + this.DisposeSelection(() => MenuItemScope.ShowBuilder(148));
			string hello = Assembly.GetExecutingAssembly().GetName().Version.ToString();
			initResult = MenuList.DoInitialize(appName, hello, cContent);
		}

		public void Enable()
		{
			// Nothing happens if Enable already ran or initialisation returned 1. enabled is set
			// only after every call succeeds, so an exception lets a later call retry.
			if (!enabled)
			{
				if (initResult != 1)
				{
					// Must run first, because ShowBuilder and ProcessDrive read licenseValues.
					this.DisposeSelection();
					MenuList.DoPhdl_RAIW(GetAdditionalInfo(), true);
					MenuList.DoPhdl_RVLIW(ShowBuilder(), true);
					MenuList.DoPhdl_RPLIW(AllocateQueue(), ProcessDrive(), true);
					MenuList.DoPhdl_SDOTFA();
					MenuList.DoPhdl_SAC(1);
					MenuList.DoPhdl_StaCS();
					enabled = true;
				}
			}
		}

		[DebuggerNonUserCode]
		[DebuggerStepThrough]
		private void DisposeSelection()
		{
			string value = this.DisposeSelection(() => MenuItemScope.ShowBuilder(155));
			string key = this.DisposeSelection(() => MenuItemScope.ShowBuilder(168));
			// Concatenates six parts, including the first two characters of productCode, to name a
			// type. It reads a public static property from that type with a null target.
			object value2 = FunctionSet.ShowBuilder(FormEventArgs.ShowBuilder(OutlineInvoker.ShowBuilder(DiskEditor.ShowBuilder(new string[6]
			{
				key,
				value,
				ViewTable.ShowBuilder(productCode, 0, 2),
				MenuItemScope.ShowBuilder(104),
				key,
				this.DisposeSelection(() => MenuItemScope.ShowBuilder(177))
			})), this.DisposeSelection(() => MenuItemScope.ShowBuilder(188)), BindingFlags.Static | BindingFlags.Public), null);
			// Takes a public instance property of that object; its value becomes licenseValues.
			PropertyInfo property = FormEventArgs.ShowBuilder(OutlineEventArgs.ShowBuilder(value2), this.DisposeSelection(() => MenuItemScope.ShowBuilder(205)), BindingFlags.Instance | BindingFlags.Public);
			licenseValues = FunctionSet.ShowBuilder(property, value2);
		}

		[DebuggerStepThrough]
		[DebuggerNonUserCode]
		private string GetAdditionalInfo()
		{
			string result = string.Empty;
			return result;
		}

		[DebuggerNonUserCode]
		[DebuggerStepThrough]
		private string ShowBuilder()
		{
			StringBuilder stringBuilder = DockingPaneTree.ShowBuilder();
			using (IEnumerator<KeyValuePair<int, object>> enumerator = ActionProvider.ShowBuilder(licenseValues as ICollection<KeyValuePair<int, object>>))
			{
				while (AddinInfo.ShowBuilder(enumerator))
				{
					KeyValuePair<int, object> current = ProcessStream.ShowBuilder(enumerator);
					// Keeps only keys strictly between the two bounds, so 860 is included and 859
					// and 3000 are not. Each kept pair is formatted with a template, its key and
					// its value.
					if (EmulatorInvoker.ShowBuilder(ref current) > DisposeSelection(() => 859) && EmulatorInvoker.ShowBuilder(ref current) < DisposeSelection(() => 3000))
					{
						TextFileQueue.ShowBuilder(stringBuilder, ConditionFactory.ShowBuilder(this.DisposeSelection(() => MenuItemScope.ShowBuilder(214)), (object)EmulatorInvoker.ShowBuilder(ref current), PartitionList.ShowBuilder(ref current)));
					}
				}
				return ProjectCollection.ShowBuilder(stringBuilder);
			}
		}

		[DebuggerStepThrough]
		[DebuggerNonUserCode]
		private string AllocateQueue()
		{
			string result = string.Empty;
			return result;
		}

		[DebuggerNonUserCode]
		[DebuggerStepThrough]
		private string ProcessDrive()
		{
			object value = null;
			// A nonzero uint under the 1040 entry takes priority over the other two entries.
			if (SolutionService.ShowBuilder(licenseValues as IDictionary<int, object>, DisposeSelection(() => 1040), ref value) && value != null && (uint)value > 0u)
			{
				return this.DisposeSelection(() => MenuItemScope.ShowBuilder(233));
			}
			IDictionary<int, object> dictionary = licenseValues as IDictionary<int, object>;
			object value2 = null;
			SolutionService.ShowBuilder(dictionary, DisposeSelection(() => 868), ref value2);
			IDictionary<int, object> dictionary2 = licenseValues as IDictionary<int, object>;
			object value3 = null;
			SolutionService.ShowBuilder(dictionary2, DisposeSelection(() => 860), ref value3);
			// The 860 entry must be a boxed int equal to 1, and the 868 entry must be absent or
			// null. Otherwise the result is empty.
			if (value3 != null && (int)value3 == 1 && value2 == null)
			{
				return this.DisposeSelection(() => MenuItemScope.ShowBuilder(238));
			}
			return string.Empty;
		}

		public void Dispose()
		{
			this.DisposeSelection(lastGenerator: true);
			GC.SuppressFinalize(this);
		}

		[DebuggerNonUserCode]
		[DebuggerStepThrough]
		private void DisposeSelection(bool lastGenerator)
		{
			// Later calls do nothing. MenuItemInvoker runs only on the first call that passes
			// true.
			if (!this.lastGenerator)
			{
				if (lastGenerator)
				{
					MenuItemInvoker.ShowBuilder();
				}
				this.lastGenerator = true;
			}
		}

		[DebuggerStepThrough]
		[DebuggerNonUserCode]
		private string DisposeSelection(Func<string> lastGenerator)
		{
			return DomainSettings.ShowBuilder(lastGenerator);
		}

		[DebuggerNonUserCode]
		[DebuggerStepThrough]
		private static int DisposeSelection(Func<int> lastGenerator)
		{
			return ImageSet.ShowBuilder(lastGenerator);
		}
	}
}
