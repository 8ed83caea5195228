using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;

namespace SyneLin.WsBase
{
	/// <summary>
	/// A string table read once from an embedded resource in the static constructor.
	/// </summary>
	internal class ConnectionStream
	{
		internal static readonly byte[] childReason;

		static ConnectionStream()
		{
			if (ConnectionStream.childReason == null)
			{
				string s = "SWRlYVJTLldzQmFzZSQ=";
				byte[] array = Convert.FromBase64String(s);
				s = Encoding.UTF8.GetString(array, 0, array.Length);
				Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(s);
				ConnectionStream.childReason = DomainAttribute.FreeDialog(97L, stream);
			}
		}

		/// <summary>
		/// The length prefix is in bytes. A first byte 0xxxxxxx is a 1-byte length (0–127),
		/// 10xxxxxx a 2-byte length (14 bits), and 11xxxxxx a 4-byte length (30 bits). For example,
		/// 0x81 0x00 gives 256 bytes, which is 128 UTF-16 characters. An offset past the table
		/// throws.
		/// </summary>
		internal static string CopyPath(int offset)
		{
			int num = 0;
			if ((ConnectionStream.childReason[offset] & 0x80) == 0)
			{
				num = ConnectionStream.childReason[offset];
				offset++;
			}
			else if ((ConnectionStream.childReason[offset] & 0x40) == 0)
			{
				num = (ConnectionStream.childReason[offset] & -129) << 8;
				num |= ConnectionStream.childReason[offset + 1];
				offset += 2;
			}
			else
			{
				num = (ConnectionStream.childReason[offset] & -193) << 24;
				num |= ConnectionStream.childReason[offset + 1] << 16;
				num |= ConnectionStream.childReason[offset + 2] << 8;
				num |= ConnectionStream.childReason[offset + 3];
				offset += 4;
			}
			if (num < 1)
			{
				return string.Empty;
			}
			string s = Encoding.Unicode.GetString(ConnectionStream.childReason, offset, num);
			// Interned, so repeated lookups return one instance.
			return string.Intern(s);
		}
	}
	/// <summary>
	/// Typed access to one INI file. Doubles use the invariant culture, so files read back the same
	/// under any locale. Reads that fail to parse return 0, 0.0 or false, which cannot be told
	/// apart from a stored zero or false.
	/// </summary>
	internal class ProjectDesigner : MethodService
	{
		private readonly PathHelper iniFile;

		public ProjectDesigner(string path)
		{
			this.iniFile = new PathHelper(path);
		}

		public void WriteString(string category, string key, string value)
		{
			this.iniFile.ResolveView(category, key, value);
		}

		public void WriteInt(string category, string key, int value)
		{
			string value2 = value.ToString();
			this.iniFile.ResolveView(category, key, value2);
		}

		public void WriteDouble(string category, string key, double value)
		{
			string value2 = value.ToString("G", CultureInfo.InvariantCulture);
			this.iniFile.ResolveView(category, key, value2);
		}

		public void WriteBool(string category, string key, bool value)
		{
			// Writes "True" or "False", which bool.TryParse accepts back.
			string value2 = value.ToString();
			this.iniFile.ResolveView(category, key, value2);
		}

		public string ReadString(string category, string key)
		{
			return this.iniFile.ResolveView(category, key);
		}

		public int ReadInt(string category, string key)
		{
			string s = this.iniFile.ResolveView(category, key);
			int result = 0;
			int.TryParse(s, out result);
			return result;
		}

		public double ReadDouble(string category, string key)
		{
			string s = this.iniFile.ResolveView(category, key);
			double result = 0.0;
			double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out result);
			return result;
		}

		public bool ReadBool(string category, string key)
		{
			string s = this.iniFile.ResolveView(category, key);
			bool result = false;
			bool.TryParse(s, out result);
			return result;
		}
	}
}
