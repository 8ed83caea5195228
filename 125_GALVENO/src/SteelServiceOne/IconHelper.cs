using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;

namespace GALVENO.SteelServiceOne
{
    /// <summary>
    /// Licensing helpers: license status check, security offset from X, Y, Z and a random number,
    /// and creation of Xml for licensing
    /// </summary>
    static class IconHelper
{
		static TextFileTable decryptor = new TextFileTable();
		/// <summary>
		/// Filled once in the static constructor; LicenseAcquired tests membership in this list.
		/// </summary>
		static List<SymbolToken.ViewConverter> cc;

        [System.Diagnostics.DebuggerStepThrough()]
        [System.Diagnostics.DebuggerNonUserCode()]
        static IconHelper() {
			List<SymbolToken.ViewConverter> temp = new List<SymbolToken.ViewConverter>();
			temp.Add(SymbolToken.ViewConverter.PROD_AUTHORIZED);
			temp.Add(SymbolToken.ViewConverter.PROD_CONCURRENT);
			temp.Add(SymbolToken.ViewConverter.PROD_NETWORK);
			temp.Add(SymbolToken.ViewConverter.PROD_NETWORK_LTCO);
			temp.Add(SymbolToken.ViewConverter.PROD_ABL);
			temp.Add(SymbolToken.ViewConverter.PROD_ABL_CONCURRENT);
			temp.Add(SymbolToken.ViewConverter.PROD_LTCO_AUTHORIZED);
			temp.Add(SymbolToken.ViewConverter.PROD_LTCO_CONCURRENT);
			temp.Add(SymbolToken.ViewConverter.PROD_LTCO_ACCOUNT);
			temp.Add(SymbolToken.ViewConverter.PROD_LTCO_ACCOUNT_CONCURRENT);
			cc = temp;
		}

        /// <summary>
        /// Return the build platform for license generation.  We want to see if this is x64.
        /// </summary>
        public static string GetBuildPlatform() {
			// IntPtr.Size is 8 in a 64-bit process and 4 in a 32-bit one, so this reflects the
			// process, not the OS.
			if (System.IntPtr.Size == 8) {
				return decryptor.GenerateDialog(() => new byte[] { 86, 34, 193, 6, 99, 31, 73, 2, 117, 22, 96, 29, 97, 24, 49, 48, 35, 2 }, 18, '\x0');
			} else {
				return decryptor.GenerateDialog(() => new byte[] { 122, 40, 24, 38, 104, 3, 54, 41, 28, 36, 121, 21, 99, 0, 59, 14, 113, 21, 59, 27, 52 }, 21, '\x0');
			}
		}

        /// <summary>
        /// Checks whether the license status counts as an acquired license.
        /// </summary>
        public static bool LicenseAcquired(SymbolToken.ViewConverter licenseStatus) {
			// Any status not listed in the static constructor counts as not acquired.
			return cc.Contains(licenseStatus);
		}
		
		/// <summary>
		/// Function used to create an Xml for Licensing Purpose.
		/// </summary>
		public static string ConstructXMLVariableTag(Dictionary<string, string> ValuePair, string TagName) {
			// The layout is an outer element, then a TagName element, then one child per pair.
			// CreateElement throws for a key that is not a valid XML name, and that exception
			// escapes the try below.
			XmlDocument doc = new XmlDocument();
			XmlElement element = doc.CreateElement(decryptor.GenerateDialog(() => new byte[] { 86, 34, 193, 6, 99, 31, 76, 6, 99, 23, 101, 2 }, 21, '\x0')); 
			doc.AppendChild(element);
			XmlElement rootElement = doc.CreateElement(TagName);
			element.AppendChild(rootElement);
			//Iterate through all key and values
			foreach (KeyValuePair<string, string> tag in ValuePair) {
				XmlElement chileElement = doc.CreateElement(tag.Key);
				try {
					chileElement.InnerText = tag.Value;
					rootElement.AppendChild(chileElement);
				} catch (Exception e) {
					// On failure the exception text is returned in place of XML, so callers must
					// tell the two apart by content.
					return e.ToString();
				}
			}
			return doc.OuterXml;
		}
		

		/// <summary>
		/// Calculates the security offset from X, Y, Z and a random number.
		/// </summary>
		public static uint CalculateSecurityOffSet(uint SecurityRandom, uint X, uint Y, uint Z) {
			// * and % bind tighter than +, so this is X + ((SecurityRandom*Y) % Z). The product
			// wraps modulo 2^32 before %, and Z = 0 throws DivideByZeroException. For example,
			// R=5, Y=7, Z=10, X=3 gives 35 % 10 = 5, then 8.
			return X + SecurityRandom * Y % Z;
		}
		
		/// <summary>
		/// Function used to convert a string to its UTF-8 bytes
		/// </summary>
		public static byte[] StringToBytes(string value) {
			// A null input gives an empty array rather than an exception.
			byte[] chars = Encoding.UTF8.GetBytes(value ?? "");
			
		    return chars;
		}
    }
}
