using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Xml;

namespace SyneLin.WsBase
{
	internal static partial class ToolboxCollection
	{
		private static ToolbarSettings childReason = new ToolbarSettings();

		private static List<FormSerializer.EditorSet> licensedStatuses;

		/// <summary>
		/// Fixes the statuses that count as licensed. Each one is added to the list from
		/// ViewDesigner.CopyPath, and LicenseAcquired only checks membership in this list.
		/// </summary>
		[DebuggerStepThrough]
		[DebuggerNonUserCode]
		static ToolboxCollection()
		{
			List<FormSerializer.EditorSet> statuses = ViewDesigner.CopyPath();
			ActivatorEditor.CopyPath(statuses, FormSerializer.EditorSet.PROD_AUTHORIZED);
			ActivatorEditor.CopyPath(statuses, FormSerializer.EditorSet.PROD_CONCURRENT);
			ActivatorEditor.CopyPath(statuses, FormSerializer.EditorSet.PROD_NETWORK);
			ActivatorEditor.CopyPath(statuses, FormSerializer.EditorSet.PROD_NETWORK_LTCO);
			ActivatorEditor.CopyPath(statuses, FormSerializer.EditorSet.PROD_ABL);
			ActivatorEditor.CopyPath(statuses, FormSerializer.EditorSet.PROD_ABL_CONCURRENT);
			ActivatorEditor.CopyPath(statuses, FormSerializer.EditorSet.PROD_LTCO_AUTHORIZED);
			ActivatorEditor.CopyPath(statuses, FormSerializer.EditorSet.PROD_LTCO_CONCURRENT);
			ActivatorEditor.CopyPath(statuses, FormSerializer.EditorSet.PROD_LTCO_ACCOUNT);
			ActivatorEditor.CopyPath(statuses, FormSerializer.EditorSet.PROD_LTCO_ACCOUNT_CONCURRENT);
			ToolboxCollection.licensedStatuses = statuses;
		}

		public static string GetBuildPlatform()
		{
			// IntPtr.Size is 8 in a 64-bit process and 4 in a 32-bit one, so the choice follows
			// the process bitness rather than the OS.
			if (IntPtr.Size == 8)
			{
				// Each delegate is created on first use and cached in a static field.
				return ToolboxCollection.childReason.ResolveView(ToolboxCollection.LambdaCache.Platform64Source ?? (ToolboxCollection.LambdaCache.Platform64Source = new Func<byte[]>(ToolboxCollection.LambdaCache.Instance.ResolveView)), 18, '\0');
			}
			return ToolboxCollection.childReason.ResolveView(ToolboxCollection.LambdaCache.Platform32Source ?? (ToolboxCollection.LambdaCache.Platform32Source = new Func<byte[]>(ToolboxCollection.LambdaCache.Instance.CopyPath)), 21, '\0');
		}

		public static bool LicenseAcquired(FormSerializer.EditorSet licenseStatus)
		{
			return ToolboxCollection.licensedStatuses.Contains(licenseStatus);
		}

		/// <summary>
		/// Produces root, then TagName, then one child element per key holding its value, and
		/// returns the OuterXml. CreateElement rejects keys that are not valid XML names, and that
		/// throw falls outside the try. A failure inside the try returns the exception text instead
		/// of XML.
		/// </summary>
		public static string ConstructXMLVariableTag(Dictionary<string, string> ValuePair, string TagName)
		{
			XmlDocument xmlDocument = new XmlDocument();
			XmlElement xmlElement = xmlDocument.CreateElement(ToolboxCollection.childReason.ResolveView(ToolboxCollection.LambdaCache.RootTagSource ?? (ToolboxCollection.LambdaCache.RootTagSource = new Func<byte[]>(ToolboxCollection.LambdaCache.Instance.TestServer)), 21, '\0'));
			xmlDocument.AppendChild(xmlElement);
			XmlElement xmlElement2 = xmlDocument.CreateElement(TagName);
			xmlElement.AppendChild(xmlElement2);
			foreach (KeyValuePair<string, string> keyValuePair in ValuePair)
			{
				XmlElement xmlElement3 = xmlDocument.CreateElement(keyValuePair.Key);
				try
				{
					xmlElement3.InnerText = keyValuePair.Value;
					xmlElement2.AppendChild(xmlElement3);
				}
				catch (Exception ex)
				{
					return ex.ToString();
				}
			}
			return xmlDocument.OuterXml;
		}

		public static uint CalculateSecurityOffSet(uint SecurityRandom, uint X, uint Y, uint Z)
		{
			// Multiplication binds before %, and uint wraps. For example, 10 + 7*3 % 5 = 10 + 1 =
			// 11. A Z of zero throws DivideByZeroException.
			return X + SecurityRandom * Y % Z;
		}

		public static byte[] StringToBytes(string value)
		{
			// A null value yields an empty array.
			return Encoding.UTF8.GetBytes(value ?? "");
		}

		[Serializable]
		internal sealed partial class LambdaCache
		{
			public static Func<byte[]> Platform64Source;

			public static Func<byte[]> Platform32Source;

			public static Func<byte[]> RootTagSource;

			public static readonly ToolboxCollection.LambdaCache Instance = ToolboxInvoker.CopyPath();
		}
	}
}
