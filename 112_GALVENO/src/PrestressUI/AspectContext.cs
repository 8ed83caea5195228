using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Text;
using CI.Common;

namespace GALVENO.PrestressUI
{
	internal static partial class AspectContext
	{
		[DllImport("ole32.dll", EntryPoint = "CoTaskMemFree")]
		[DebuggerNonUserCode]
		[DebuggerStepThrough]
		internal static extern void CoTaskMemFree(nint buffer);

		/// <summary>
		/// Shows the standard Windows credential dialog. A return value of 0 means the user
		/// confirmed, and any other value ends the prompt loop.
		/// </summary>
		[DllImport("credui.dll", EntryPoint = "CredUIPromptForWindowsCredentials", CharSet = CharSet.Unicode)]
		[DebuggerStepThrough]
		[DebuggerNonUserCode]
		private static extern uint CredUIPromptForWindowsCredentials(ref OptionsList uiInfo, int authError, ref uint authPackage, nint inAuthBuffer, uint inAuthBufferSize, out nint outAuthBuffer, out uint outAuthBufferSize, ref bool save, DatabaseInfo flags);

		[DllImport("credui.dll", EntryPoint = "CredUnPackAuthenticationBuffer", CharSet = CharSet.Auto)]
		[DebuggerStepThrough]
		[DebuggerNonUserCode]
		private static extern bool CredUnPackAuthenticationBuffer(int flags, nint authBuffer, uint authBufferSize, StringBuilder userName, ref int maxUserName, StringBuilder domainName, ref int maxDomainName, StringBuilder password, ref int maxPassword);

		[DebuggerNonUserCode]
		[DebuggerStepThrough]
		internal static System.Net.NetworkCredential PromptForCredentials()
		{
			bool save = false;
			int authError = 0;
			uint authPackage = 0u;
			OptionsList uiInfo = default(OptionsList);
			// The native side reads cbSize to check the structure layout, so it has to be set
			// before the call.
			uiInfo.cbSize = Marshal.SizeOf(uiInfo);
			// The prompt repeats for as long as the user confirms but the returned buffer cannot
			// be unpacked.
			while (CredUIPromptForWindowsCredentials(ref uiInfo, authError, ref authPackage, ToolboxStream.InsertFunction(0), 0u, out var outAuthBuffer, out var outAuthBufferSize, ref save, DatabaseInfo.CREDUIWIN_GENERIC) == 0)
			{
				StringBuilder userName = ComponentSite.InsertFunction(100);
				StringBuilder password = ComponentSite.InsertFunction(100);
				StringBuilder domainName = ComponentSite.InsertFunction(100);
				// Each capacity is 100 characters to match its buffer. The native call updates
				// these by reference.
				int maxUserName = 100;
				int maxDomainName = 100;
				int maxPassword = 100;
				if (CredUnPackAuthenticationBuffer(0, outAuthBuffer, outAuthBufferSize, userName, ref maxUserName, domainName, ref maxDomainName, password, ref maxPassword))
				{
					// The credential buffer is allocated by COM and has to be freed with
					// CoTaskMemFree once it has been unpacked.
					CoTaskMemFree(outAuthBuffer);
					System.Net.NetworkCredential bt = ConnectionService.InsertFunction();
					FormType.InsertFunction(bt, MenuItemSet.InsertFunction(userName));
					NodeFactory.InsertFunction(bt, MenuItemSet.InsertFunction(password));
					EmulatorSettings.InsertFunction(bt, MenuItemSet.InsertFunction(domainName));
					return bt;
				}
			}
			// Null means the user cancelled the dialog.
			return null;
		}

		[DebuggerNonUserCode]
		[DebuggerStepThrough]
		internal static void ApplyProxyCredentials()
		{
			System.Net.IWebProxy proxy = PluginInvoker.InsertFunction();
			SolutionEventArgs.InsertFunction(proxy, SymbolAttribute.InsertFunction());
			DomainProvider domainProvider = new DomainProvider();
			System.Uri address = DirectoryEventArgs.InsertFunction(domainProvider.SaveOutline(new Func<byte[]>(ProxyCheckText.Instance.SaveOutline), 0, '\0'));
			if (RegistryHelper.InsertFunction(QueueConverter.InsertFunction(proxy, address), address))
			{
				System.Net.NetworkCredential networkCredential = DeviceManager.InsertFunction(TextFileLoader.InsertFunction(proxy), address, "");
				if (VectorService.InsertFunction(DeviceService.InsertFunction(networkCredential)) && VectorService.InsertFunction(DialogLoader.InsertFunction(networkCredential)))
				{
					System.Net.NetworkCredential networkCredential2 = PromptForCredentials();
					if (networkCredential2 != null)
					{
						// The entered user name, password and domain are stored for later
						// requests.
						NodeFactory.InsertFunction(SymbolAttribute.InsertFunction(), DeviceService.InsertFunction(networkCredential2));
						FormType.InsertFunction(SymbolAttribute.InsertFunction(), DialogLoader.InsertFunction(networkCredential2));
						EmulatorSettings.InsertFunction(SymbolAttribute.InsertFunction(), FunctionConverter.InsertFunction(networkCredential2));
					}
				}
			}
		}

		[Serializable]
		internal sealed partial class ProxyCheckText
		{
			public static readonly ProxyCheckText Instance = NodeList.InsertFunction();
		}
	}
}
