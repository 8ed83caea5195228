using PrideZa.Diagnostics;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Xml;

namespace DRDModeler.DataProviderService
{
	internal static class MenuItemSerializer
	{
		private static DeploymentOptions @lock;

		private static readonly IIdeaLogger logger;

		private static List<LineSerializer.DeploymentConverter> acquiredStatuses;

		[DebuggerNonUserCode]
		[DebuggerStepThrough]
		static MenuItemSerializer()
		{
			@lock = new DeploymentOptions();
			logger = Toolbar.ShowOptions(@lock.ProcessFile(() => Assembly.PublishAssembly(), (byte)155, '\0'), default(LoggerCreationOptions));
			List<LineSerializer.DeploymentConverter> list = FileScope.ShowOptions();
			// Only these ten statuses, added to the list from FileScope.ShowOptions, make
			// LicenseAcquired return true.
			ControlToken.ShowOptions(list, LineSerializer.DeploymentConverter.PROD_AUTHORIZED);
			ControlToken.ShowOptions(list, LineSerializer.DeploymentConverter.PROD_CONCURRENT);
			ControlToken.ShowOptions(list, LineSerializer.DeploymentConverter.PROD_NETWORK);
			ControlToken.ShowOptions(list, LineSerializer.DeploymentConverter.PROD_NETWORK_LTCO);
			ControlToken.ShowOptions(list, LineSerializer.DeploymentConverter.PROD_ABL);
			ControlToken.ShowOptions(list, LineSerializer.DeploymentConverter.PROD_ABL_CONCURRENT);
			ControlToken.ShowOptions(list, LineSerializer.DeploymentConverter.PROD_LTCO_AUTHORIZED);
			ControlToken.ShowOptions(list, LineSerializer.DeploymentConverter.PROD_LTCO_CONCURRENT);
			ControlToken.ShowOptions(list, LineSerializer.DeploymentConverter.PROD_LTCO_ACCOUNT);
			ControlToken.ShowOptions(list, LineSerializer.DeploymentConverter.PROD_LTCO_ACCOUNT_CONCURRENT);
			acquiredStatuses = list;
		}

		public static string GetBuildPlatform()
		{
			// IntPtr.Size is 8 in a 64-bit process and 4 in a 32-bit one.
			if (IntPtr.Size == 8)
			{
				return @lock.ProcessFile(() => Assembly.ProcessFile(), (byte)18, '\0');
			}
			return @lock.ProcessFile(() => Assembly.ShowOptions(), (byte)21, '\0');
		}

		public static bool LicenseAcquired(LineSerializer.DeploymentConverter licenseStatus)
		{
			// The result is traced for every status checked, whether or not it is acquired.
			bool flag = acquiredStatuses.Contains(licenseStatus);
			logger.LogTrace(string.Format(@lock.ProcessFile(() => Assembly.TestComponent(), (byte)59, '\0'), licenseStatus, flag));
			return flag;
		}

		public static string ConstructXMLVariableTag(Dictionary<string, string> ValuePair, string TagName)
		{
			XmlDocument document = new XmlDocument();
			XmlElement root = document.CreateElement(@lock.ProcessFile(() => Assembly.ClearDockingPane(), (byte)21, '\0'));
			document.AppendChild(root);
			// CreateElement throws XmlException if TagName or a key is not a valid XML name.
			// Values are escaped through InnerText. An empty dictionary leaves the tag empty.
			XmlElement tagElement = document.CreateElement(TagName);
			root.AppendChild(tagElement);
			foreach (KeyValuePair<string, string> item in ValuePair)
			{
				XmlElement valueElement = document.CreateElement(item.Key);
				valueElement.InnerText = item.Value;
				tagElement.AppendChild(valueElement);
			}
			return document.OuterXml;
		}

		public static uint CalculateSecurityOffSet(uint SecurityRandom, uint X, uint Y, uint Z)
		{
			// % binds tighter than +, so this is X + (SecurityRandom * Y) % Z, wrapping at 2^32.
			// With X=100, Y=700, Z=300 and SecurityRandom=2: 1400 % 300 = 200, giving 300. A Z of
			// 0 throws DivideByZeroException.
			return X + SecurityRandom * Y % Z;
		}
	}
}
