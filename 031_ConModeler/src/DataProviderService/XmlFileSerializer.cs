/*
 * Loads a string table once from a manifest resource, unpacked through PcitureScope, and reads
 * length-prefixed UTF-16 strings from it by offset.
 */
using System;
using System.CodeDom.Compiler;
using System.Text;
using System.IO;
using System.Reflection;

namespace ConModeler.DataProviderService
{
	class XmlFileSerializer
	{
		internal static readonly byte[] propStoreSet;
		static XmlFileSerializer()
		{
			if (XmlFileSerializer.propStoreSet == null)
			{
				// The resource name is stored in Base64 and decoded to UTF-8 text here. If the
				// resource is absent, the null stream makes both unpacking attempts throw and the
				// type fails to initialize.
				String resourceName = "Q29uTW9kZWxlci5EYXRhUHJvdmlkZXJTZXJ2aWNlJA==";
				byte[] nameBytes = Convert.FromBase64String(resourceName);
				resourceName = Encoding.UTF8.GetString(nameBytes, 0, nameBytes.Length);
				Stream manifestResource = Assembly.GetExecutingAssembly().GetManifestResourceStream(resourceName);
				XmlFileSerializer.propStoreSet = PcitureScope.DisconnectContext(97L, manifestResource);
			}
		}

		/// <summary>
		/// Decodes a big-endian length prefix of 1, 2 or 4 bytes, chosen by the top bits, then
		/// reads that many bytes as UTF-16. For example, 0x0A gives 10 bytes (5 chars) and 0x81
		/// 0x02 gives 0x102 = 258 bytes. The result is interned, so equal strings share one
		/// instance.
		/// </summary>
		internal static string DisableConnection(int offset)
		{
			Int32 length = 0;
			if ((XmlFileSerializer.propStoreSet[offset] & 0x80) == 0)
			{
				length = XmlFileSerializer.propStoreSet[offset];
				offset++;
			}
			else if ((XmlFileSerializer.propStoreSet[offset] & 0x40) == 0)
			{
				length = (Int32)((XmlFileSerializer.propStoreSet[offset] & 0xFFFFFF7F) << 8);
				length |= XmlFileSerializer.propStoreSet[offset + 1];
				offset += 2;
			}
			else
			{
				length = (Int32)((XmlFileSerializer.propStoreSet[offset] & 0xFFFFFF3F) << 24);
				length |= XmlFileSerializer.propStoreSet[offset + 1] << 16;
				length |= XmlFileSerializer.propStoreSet[offset + 2] << 8;
				length |= XmlFileSerializer.propStoreSet[offset + 3];
				offset += 4;
			}
			if (length < 1)
			{
				return string.Empty;
			}
			String text = Encoding.Unicode.GetString(XmlFileSerializer.propStoreSet, offset, length);
			return string.Intern(text);
		}
	}
}
