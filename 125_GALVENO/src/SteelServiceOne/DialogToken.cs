/*
 * Holds static helpers built around a shared textDecoder and a trace logger. The static
 * constructor sets up the decoder, the logger and a fixed list of ten license statuses.
 * LicenseAcquired checks a status against that list and traces the outcome. GetBuildPlatform picks
 * one of two decoder strings by process bitness. ConstructXMLVariableTag wraps key/value pairs in
 * a three-level XML document, and CalculateSecurityOffSet does modular arithmetic on unsigned
 * values.
 */
using PrideZa.Diagnostics;
using System;
using System.Collections.Generic;
#pragma warning disable 1591

namespace GALVENO.SteelServiceOne
{
	internal static partial class DialogToken
	{
		private static readonly IIdeaLogger logger;

		private static LineFactory textDecoder;

		static DialogToken()
		{
			// textDecoder must exist before the next line, because the logger's creation argument
			// is produced by it.
			textDecoder = new LineFactory();
			logger = AspectType.ClonePane(textDecoder.SortBitmap(new Func<byte[]>(f.Instance.GenerateTreeNode), 155, '\0'), default(LoggerCreationOptions));
			List<StoreHelper.ControlDesigner> list = new List<StoreHelper.ControlDesigner>();
			list.Add(StoreHelper.ControlDesigner.PROD_AUTHORIZED);
			list.Add(StoreHelper.ControlDesigner.PROD_CONCURRENT);
			list.Add(StoreHelper.ControlDesigner.PROD_NETWORK);
			list.Add(StoreHelper.ControlDesigner.PROD_NETWORK_LTCO);
			list.Add(StoreHelper.ControlDesigner.PROD_ABL);
			list.Add(StoreHelper.ControlDesigner.PROD_ABL_CONCURRENT);
			list.Add(StoreHelper.ControlDesigner.PROD_LTCO_AUTHORIZED);
			list.Add(StoreHelper.ControlDesigner.PROD_LTCO_CONCURRENT);
			list.Add(StoreHelper.ControlDesigner.PROD_LTCO_ACCOUNT);
			list.Add(StoreHelper.ControlDesigner.PROD_LTCO_ACCOUNT_CONCURRENT);
			authorizedStatuses = list;
		}

		public static string GetBuildPlatform()
		{
			// IntPtr.Size is 8 only in a 64-bit process, so the first string is chosen there and
			// the second in a 32-bit process.
			if (IntPtr.Size == 8)
			{
				return DialogToken.textDecoder.SortBitmap(new Func<byte[]>(f.Instance.SortBitmap), 18, '\0');
			}
			return DialogToken.textDecoder.SortBitmap(new Func<byte[]>(f.Instance.ClonePane), 21, '\0');
		}

		private static List<StoreHelper.ControlDesigner> authorizedStatuses;

		public static bool LicenseAcquired(StoreHelper.ControlDesigner licenseStatus)
		{
			// Any status other than the ten added in the static constructor yields false, and
			// every check is traced with the status and its result.
			bool flag = DialogToken.authorizedStatuses.Contains(licenseStatus);
			DialogToken.logger.LogTrace(string.Format(DialogToken.textDecoder.SortBitmap(new Func<byte[]>(f.Instance.ListDialog), 59, '\0'), licenseStatus, flag), null);
			return flag;
		}

		public static string ConstructXMLVariableTag(Dictionary<string, string> ValuePair, string TagName)
		{
			System.Xml.XmlDocument xmlDocument = new System.Xml.XmlDocument();

			// The root name comes from textDecoder, TagName is its only child, and each pair
			// becomes a grandchild; e.g. {a:1} under tag T gives root/T/a with text 1.
			// CreateElement throws on a key that is not a valid XML name.
			System.Xml.XmlElement xmlElement = xmlDocument.CreateElement(DialogToken.textDecoder.SortBitmap(new Func<byte[]>(f.Instance.UncheckPciture), 21, '\0'));
			xmlDocument.AppendChild(xmlElement);
			System.Xml.XmlElement newChild = xmlDocument.CreateElement(TagName);
			xmlElement.AppendChild(newChild);

			foreach (KeyValuePair<string, string> keyValuePair in ValuePair)
			{
				System.Xml.XmlElement xmlElement2 = xmlDocument.CreateElement(keyValuePair.Key);
				xmlElement2.InnerText = keyValuePair.Value;
				newChild.AppendChild(xmlElement2);
			}
			return xmlDocument.OuterXml;
		}

		public static uint CalculateSecurityOffSet(uint SecurityRandom, uint X, uint Y, uint Z)
		{
			// Multiplication and modulo bind left to right before the addition, so this is X +
			// ((SecurityRandom * Y) % Z) in unchecked uint arithmetic; e.g. 2, 100, 700, 300 gives
			// 1400 % 300 = 200, then 300. A Z of zero throws DivideByZeroException.
			return X + SecurityRandom * Y % Z;
		}

		[Serializable]
		internal sealed partial class f
		{
			public static readonly f Instance = TreeNodeToken.ClonePane();
		}
	}
}
