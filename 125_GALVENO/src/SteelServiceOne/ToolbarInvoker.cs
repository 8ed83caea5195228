/*
 * ToolbarInvoker holds license-related settings (type, key, HASP key address, two flags and two
 * integer lists) and fills them from a NetworkFactory settings store in FormatMenuItem.
 * PaneConverter wraps the Win32 private-profile (INI) read and write calls for one file path, and
 * FormLayout is a NetworkFactory that turns those text values into typed reads and writes.
 * MemoryToken loads a byte array from an embedded resource once, and reads length-prefixed UTF-16
 * strings from it by offset. TextFileManager offers static helpers for platform names,
 * license-status membership, XML tag building, offset arithmetic and UTF-8 conversion.
 */
using SyneLin.LTools;

using System.Collections.Generic;

namespace GALVENO.SteelServiceOne
{
	internal partial class ToolbarInvoker : IConfig
	{
		[System.Diagnostics.DebuggerStepThrough]
		[System.Diagnostics.DebuggerNonUserCode]
		internal ToolbarInvoker()
		{
			// Each ReduceOptions helper is given this instance and a default (two empty lists,
			// zero, null, false, false), so a new instance starts with non-null lists before
			// FormatMenuItem runs.
			ViewInfo.ReduceOptions(this, new List<int>());
			PathManager.ReduceOptions(this, new List<int>());
			ClientStream.ReduceOptions(this, 0);
			PageSerializer.ReduceOptions(this, null);
			SelectionService.ReduceOptions(this, false);
			ViewSettings.ReduceOptions(this, false);
		}
		private int licenseType;
		public int LType
		{
			get
			{
				return licenseType;
			}
			set
			{
				licenseType = value;
			}
		}
		/// <summary>
		/// The getter hands out the list itself, so callers that add to it change this object's
		/// state.
		/// </summary>
		private List<int> disabled;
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
		private List<int> modules;
		public List<int> CModules
		{
			get
			{
				return modules;
			}
			set
			{
				modules = value;
			}
		}
		private bool useModules;
		public bool UseCModules
		{
			get
			{
				return useModules;
			}
			set
			{
				useModules = value;
			}
		}
		private bool showDialog;
		public bool ShowDlg
		{
			get
			{
				return showDialog;
			}
			set
			{
				showDialog = value;
			}
		}
		private string key;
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
		private string haspKeyAddress;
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
		[System.Diagnostics.DebuggerNonUserCode]
		[System.Diagnostics.DebuggerStepThrough]
		internal void FormatMenuItem(NetworkFactory settings)
		{
			// One MethodContext supplies every section and key name. Reads happen in a fixed
			// order: key, two flags and address from the first section, the type from a second,
			// then two numbered lists, each from its own section.
			MethodContext decoder = new MethodContext();
			// Before any list reads, the two list-holding members get new values from
			// WindowEventArgs.ReduceOptions, so the loops below add to those values and not to
			// whatever an earlier call left.
			ViewInfo.ReduceOptions(this, WindowEventArgs.ReduceOptions());
			PathManager.ReduceOptions(this, WindowEventArgs.ReduceOptions());
			string section = decoder.FormatMenuItem(() => SectionData(), 1, '\0');
			PageSerializer.ReduceOptions(this, ActionLoader.ReduceOptions(settings, section, decoder.FormatMenuItem(() => KeyEntryData(), 10, '\0')));
			SelectionService.ReduceOptions(this, ToolboxContext.ReduceOptions(settings, section, decoder.FormatMenuItem(() => FirstFlagEntryData(), 20, '\0')));
			ViewSettings.ReduceOptions(this, ToolboxContext.ReduceOptions(settings, section, decoder.FormatMenuItem(() => SecondFlagEntryData(), 20, '\0')));
			ConditionQueue.ReduceOptions(this, ActionLoader.ReduceOptions(settings, section, decoder.FormatMenuItem(() => AddressEntryData(), 22, '\0')));
			// Reassigning section switches the section that every following read uses.
			section = decoder.FormatMenuItem(() => TypeSectionData(), 100, '\0');
			ClientStream.ReduceOptions(this, DomainSite.ReduceOptions(settings, section, decoder.FormatMenuItem(() => TypeEntryData(), 101, '\0')));
			section = decoder.FormatMenuItem(() => FirstListSectionData(), 102, '\0');
			// A count of zero or less skips the loop entirely.
			int count = DomainSite.ReduceOptions(settings, section, decoder.FormatMenuItem(() => FirstListCountEntryData(), 103, '\0'));
			// Items are numbered from 1 up to count inclusive: for count 3 the item key name is
			// combined with 1, 2 and 3 by SelectionStack.ReduceOptions.
			for (int index = 1; index <= count; index++)
			{
				int module = DomainSite.ReduceOptions(settings, section, SelectionStack.ReduceOptions(decoder.FormatMenuItem(() => FirstListItemEntryData(), 103, '\0'), Reference.ReduceOptions(ref index)));
				// Zero and negative values are skipped, so only positive module numbers are added.
				if (module > 0)
				{
					NetworkManager.ReduceOptions(PartitionToken.ReduceOptions(this), module);
				}
			}
			section = decoder.FormatMenuItem(() => SecondListSectionData(), 5, '\0');
			count = DomainSite.ReduceOptions(settings, section, decoder.FormatMenuItem(() => SecondListCountEntryData(), 103, '\0'));
			for (int index = 1; index <= count; index++)
			{
				int module = DomainSite.ReduceOptions(settings, section, SelectionStack.ReduceOptions(decoder.FormatMenuItem(() => SecondListItemEntryData(), 103, '\0'), Reference.ReduceOptions(ref index)));
				if (module > 0)
				{
					// Same pattern as the first loop, but values go to the list reached through
					// QueueContext instead of PartitionToken.
					NetworkManager.ReduceOptions(QueueContext.ReduceOptions(this), module);
				}
			}
		}
	}

	internal class PaneConverter
	{
		internal string filePath;
		[System.Runtime.InteropServices.DllImport("kernel32.dll", EntryPoint = "WritePrivateProfileString")]
		[System.Diagnostics.DebuggerStepThrough]
		[System.Diagnostics.DebuggerNonUserCode]
		private static extern long WritePrivateProfileString(string section, string key, string value, string path);
		[System.Runtime.InteropServices.DllImport("kernel32.dll", EntryPoint = "GetPrivateProfileString")]
		[System.Diagnostics.DebuggerStepThrough]
		[System.Diagnostics.DebuggerNonUserCode]
		private static extern int GetPrivateProfileString(string section, string key, string defaultValue, System.Text.StringBuilder result, int size, string path);
		[System.Diagnostics.DebuggerStepThrough]
		[System.Diagnostics.DebuggerNonUserCode]
		internal PaneConverter(string path)
		{
			// The path is fixed for the object's lifetime; every read and write targets this one
			// file.
			this.filePath = path;
		}
		[System.Diagnostics.DebuggerStepThrough]
		[System.Diagnostics.DebuggerNonUserCode]
		internal void FormatMenuItem(string section, string key, string value)
		{
			long result = WritePrivateProfileString(section, key, value, this.filePath);
		}
		[System.Diagnostics.DebuggerStepThrough]
		[System.Diagnostics.DebuggerNonUserCode]
		internal string FormatMenuItem(string section, string key)
		{
			// The buffer capacity matches the size passed to GetPrivateProfileString, which
			// truncates longer values to fit and copies the empty default when the key is absent.
			System.Text.StringBuilder buffer = Package.ReduceOptions(255);
			int length = GetPrivateProfileString(section, key, "", buffer, 255, this.filePath);
			return StreamAttribute.ReduceOptions(buffer);
		}
	}

	internal class FormLayout : NetworkFactory
	{
		private readonly PaneConverter iniFile;
		public FormLayout(string path)
		{
			iniFile = new PaneConverter(path);
		}
		public void WriteString(string category, string key, string value)
		{
			iniFile.FormatMenuItem(category, key, value);
		}
		public void WriteInt(string category, string key, int value)
		{
			string text = value.ToString();
			iniFile.FormatMenuItem(category, key, text);
		}
		public void WriteDouble(string category, string key, double value)
		{
			// Invariant culture keeps the decimal separator as '.', matching the invariant parse
			// in ReadDouble regardless of the machine's locale.
			string text = value.ToString("G", System.Globalization.CultureInfo.InvariantCulture);
			iniFile.FormatMenuItem(category, key, text);
		}
		public void WriteBool(string category, string key, bool value)
		{
			// bool.ToString writes "True" or "False", which bool.TryParse in ReadBool accepts.
			string text = value.ToString();
			iniFile.FormatMenuItem(category, key, text);
		}
		public string ReadString(string category, string key)
		{
			return iniFile.FormatMenuItem(category, key);
		}
		public int ReadInt(string category, string key)
		{
			string text = iniFile.FormatMenuItem(category, key);
			int result = 0;
			// TryParse leaves 0 on failure, so a missing, empty or non-numeric value reads the
			// same as a stored 0.
			int.TryParse(text, out result);
			return result;
		}
		public double ReadDouble(string category, string key)
		{
			string text = iniFile.FormatMenuItem(category, key);
			double result = 0;
			// NumberStyles.Float accepts a sign, decimal point, exponent and surrounding
			// whitespace but not thousands separators; any other text yields 0.
			double.TryParse(text, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out result);
			return result;
		}
		public bool ReadBool(string category, string key)
		{
			string text = iniFile.FormatMenuItem(category, key);
			bool result = false;
			// Text other than true or false (in any letter case) yields false.
			bool.TryParse(text, out result);
			return result;
		}
	}

	/// <summary>
	/// Both methods return fixed values: an empty string and -1.
	/// </summary>
	internal static class LineTable
	{
		[System.Diagnostics.DebuggerStepThrough]
		[System.Diagnostics.DebuggerNonUserCode]
		internal static string FormatMenuItem()
		{
			return string.Empty;
		}
		[System.Diagnostics.DebuggerNonUserCode]
		[System.Diagnostics.DebuggerStepThrough]
		internal static int rn()
		{
			return -1;
		}
	}

	internal class MemoryToken
	{
		internal static readonly byte[] data;
		static MemoryToken()
		{
			if (data == null)
			{
				// The resource name is kept as Base64 text, decoded to bytes and read as UTF-8,
				// then used to open a manifest resource of the executing assembly; that stream and
				// 97L go to GroupDictionary.DeployStub to produce data.
				string embedded = "Q0kuU3RlZWxTZXJ2aWNlT25lJA==";
				byte[] bytes = System.Convert.FromBase64String(embedded);
				embedded = System.Text.Encoding.UTF8.GetString(bytes, 0, bytes.Length);
				System.IO.Stream stream = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream(embedded);
				data = GroupDictionary.DeployStub(97L, stream);
			}
		}
		/// <summary>
		/// The prefix at offset gives a byte length: top bit clear means one byte (0 to 127); top
		/// bits 10 mean two bytes with 14 length bits; top bits 11 mean four bytes with 30 length
		/// bits. Example: bytes 0x81 0x02 give (0x01 &lt;&lt; 8) | 0x02 = 258 bytes, decoded as 129
		/// UTF-16 characters.
		/// </summary>
		internal static string ReduceOptions(int offset)
		{
			int length = 0;
			if ((MemoryToken.data[offset] & 128) == 0)
			{
				length = MemoryToken.data[offset];
				offset++;
			}
			else if ((MemoryToken.data[offset] & 64) == 0)
			{
				length = (MemoryToken.data[offset] & ~128) << 8;
				length |= MemoryToken.data[offset + 1];
				offset += 2;
			}
			else
			{
				// Masking with ~192 clears the two marker bits before they are shifted into the
				// length.
				length = (MemoryToken.data[offset] & ~192) << 24;
				length |= MemoryToken.data[offset + 1] << 16;
				length |= MemoryToken.data[offset + 2] << 8;
				length |= MemoryToken.data[offset + 3];
				offset += 4;
			}

			// A zero length returns an empty string without touching the text bytes.
			if (length < 1)
				return string.Empty;

			string result = System.Text.Encoding.Unicode.GetString(MemoryToken.data, offset, length);

			// Interning makes repeated reads of the same offset share one string instance.
			return string.Intern(result);
		}
	}

	internal static partial class TextFileManager
	{
		static List<NodeTable.BookmarkProvider> acquiredStatuses;
		static MethodContext decoder;
		[System.Diagnostics.DebuggerStepThrough]
		[System.Diagnostics.DebuggerNonUserCode]
		static TextFileManager()
		{
			decoder = new MethodContext();
			// The list is passed to ComponentSite.ReduceOptions with each of ten BookmarkProvider
			// values and then stored; LicenseAcquired only tests membership in it.
			List<NodeTable.BookmarkProvider> statuses = ResourceEventArgs.ReduceOptions();
			ComponentSite.ReduceOptions(statuses, NodeTable.BookmarkProvider.PROD_AUTHORIZED);
			ComponentSite.ReduceOptions(statuses, NodeTable.BookmarkProvider.PROD_CONCURRENT);
			ComponentSite.ReduceOptions(statuses, NodeTable.BookmarkProvider.PROD_NETWORK);
			ComponentSite.ReduceOptions(statuses, NodeTable.BookmarkProvider.PROD_NETWORK_LTCO);
			ComponentSite.ReduceOptions(statuses, NodeTable.BookmarkProvider.PROD_ABL);
			ComponentSite.ReduceOptions(statuses, NodeTable.BookmarkProvider.PROD_ABL_CONCURRENT);
			ComponentSite.ReduceOptions(statuses, NodeTable.BookmarkProvider.PROD_LTCO_AUTHORIZED);
			ComponentSite.ReduceOptions(statuses, NodeTable.BookmarkProvider.PROD_LTCO_CONCURRENT);
			ComponentSite.ReduceOptions(statuses, NodeTable.BookmarkProvider.PROD_LTCO_ACCOUNT);
			ComponentSite.ReduceOptions(statuses, NodeTable.BookmarkProvider.PROD_LTCO_ACCOUNT_CONCURRENT);
			acquiredStatuses = statuses;
		}
		public static string GetBuildPlatform()
		{
			// IntPtr.Size reflects the running process, so a 32-bit process on a 64-bit OS takes
			// the second branch.
			if (System.IntPtr.Size == 8)
			{
				return decoder.FormatMenuItem(() => X64PlatformData(), 18, '\0');
			}
			return decoder.FormatMenuItem(() => X86PlatformData(), 21, '\0');
		}

		public static bool LicenseAcquired(NodeTable.BookmarkProvider licenseStatus)
		{
			return acquiredStatuses.Contains(licenseStatus);
		}

		/// <summary>
		/// The result has the shape root, then TagName, then one child per pair holding its value
		/// as text. Only InnerText and AppendChild are inside the try, and an exception there
		/// returns the exception text instead of XML; a key that is not a valid element name throws
		/// from CreateElement and reaches the caller.
		/// </summary>
		public static string ConstructXMLVariableTag(
			Dictionary<string, string> ValuePair,
			string TagName)
		{
			System.Xml.XmlDocument value = new System.Xml.XmlDocument();
			System.Xml.XmlElement VariableElement = value.CreateElement(decoder.FormatMenuItem(() => RootTagData(), 21, '\0'));
			value.AppendChild(VariableElement);
			System.Xml.XmlElement MyXMLElement = value.CreateElement(TagName);
			VariableElement.AppendChild(MyXMLElement);
			foreach (var vp in ValuePair)
			{
				System.Xml.XmlElement ValueXMLElement = value.CreateElement(vp.Key);
				try
				{
					ValueXMLElement.InnerText = vp.Value;
					MyXMLElement.AppendChild(ValueXMLElement);
				}
				catch (System.Exception ex)
				{
					return ex.ToString();
				}
			}
			return value.OuterXml;
		}

		public static uint CalculateSecurityOffSet(uint SecurityRandom, uint X, uint Y, uint Z)
		{
			// Unsigned arithmetic wraps modulo 2^32 in the multiply and the add; Z of zero throws
			// DivideByZeroException. Example: X 100, SecurityRandom 5, Y 7, Z 10 gives 35 % 10 =
			// 5, then 105.
			return X + (SecurityRandom * Y) % Z;
		}

		public static byte[] StringToBytes(string value)
		{
			// A null value is encoded as an empty string, giving an empty array instead of an
			// exception.
			return System.Text.Encoding.UTF8.GetBytes(value ?? "");
		}
	}
}
