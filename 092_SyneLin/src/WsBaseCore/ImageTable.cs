using System;
using System.Net;
using System.Net.NetworkInformation;
using System.Runtime.InteropServices;
using System.Text;

namespace SyneLin.WsBaseCore
{
	/// <summary>
	/// provides access services and data
	/// </summary>
	internal static class ImageTable
	{
		// Frees the buffer allocated by the credential prompt.
		[DllImport("ole32.dll", EntryPoint = "CoTaskMemFree")]
		[System.Diagnostics.DebuggerNonUserCode]
		[System.Diagnostics.DebuggerStepThrough]
		internal static extern void ReduceBuilder(nint buffer);

		/// <summary>
		/// CharSet.Unicode is needed so the prompt's UI info strings are passed as UTF-16.
		/// </summary>
		[DllImport("credui.dll", EntryPoint = "CredUIPromptForWindowsCredentials", CharSet = CharSet.Unicode)]
		[System.Diagnostics.DebuggerStepThrough]
		[System.Diagnostics.DebuggerNonUserCode]
		private static extern uint CredUIPromptForWindowsCredentials(ref AspectSite uiInfo, int authError,
			ref uint authPackage, nint inAuthBuffer,
			uint inAuthBufferSize, out nint outAuthBuffer, out uint outAuthBufferSize, ref bool save,
			AspectDesigner flags);

		[DllImport("credui.dll", EntryPoint = "CredUnPackAuthenticationBuffer", CharSet = CharSet.Auto)]
		[System.Diagnostics.DebuggerNonUserCode]
		[System.Diagnostics.DebuggerStepThrough]
		private static extern bool CredUnPackAuthenticationBuffer(
		int flags,
		nint authBuffer,
		uint authBufferSize,
		StringBuilder userName,
		ref int maxUserName,
		StringBuilder domainName,
		ref int maxDomainName,
		StringBuilder password,
		ref int maxPassword);

		[System.Diagnostics.DebuggerNonUserCode]
		[System.Diagnostics.DebuggerStepThrough]
		internal static NetworkCredential ReduceBuilder()
		{
			bool save = false;
			const int authPackage = 0;
			uint flags = 0;

			nint outCredBuffer;
			uint outCredSize;

			AspectSite creditUI = new AspectSite();
			// cbSize must hold the struct size or the credential prompt rejects the call.
			creditUI.cbSize = Marshal.SizeOf(creditUI);

			// A zero result means the user confirmed the dialog. Unpacking failure loops back and
			// shows the prompt again; a cancel or error returns null.
			while (CredUIPromptForWindowsCredentials(ref creditUI,
			authPackage,
			ref flags,
			AspectContext.JoinAssistant(0),
			0,
			out outCredBuffer,
			out outCredSize,
			ref save,
			AspectDesigner.CREDUIWIN_GENERIC) == 0)
			{
				StringBuilder username = GroupTable.JoinAssistant(100);
				StringBuilder password = GroupTable.JoinAssistant(100);
				StringBuilder domain = GroupTable.JoinAssistant(100);

				// Lengths are in characters and must match the StringBuilder capacities above; the
				// call updates them in place.
				int usernameLength = 100;
				int passwordLength = 100;
				int domainLength = 100;

				if (CredUnPackAuthenticationBuffer(
					0, //I guess it's ok to be 0 since CREDUIWIN_IN_CRED_ONLY wasn't used
					outCredBuffer,
					outCredSize,
					username,
					ref usernameLength,
					domain,
					ref domainLength,
					password,
					ref passwordLength))
				{
					// The buffer comes from the prompt and has to be released with CoTaskMemFree
					// once it is unpacked.
					ReduceBuilder(outCredBuffer);

					NetworkCredential networkCredential = SolutionToken.JoinAssistant();
					AssemblyInvoker.JoinAssistant(networkCredential, Client.JoinAssistant(username));
					TreeNodeDesigner.JoinAssistant(networkCredential, Client.JoinAssistant(password));
					AddinFactory.JoinAssistant(networkCredential, Client.JoinAssistant(domain));

					return networkCredential;
				}
			}

			return null;
		}

		/// <summary>
		/// Sets the proxy credentials, asking the user for them when the proxy has none
		/// </summary>
		[System.Diagnostics.DebuggerNonUserCode]
		[System.Diagnostics.DebuggerStepThrough]
		internal static void aat()
		{
			// The proxy first gets the value from TextFileOptions, and the user is prompted only
			// when the proxy test below holds and both credential fields checked are empty.
			IWebProxy proxy = ConfigScope.JoinAssistant();
			DeploymentHelper.JoinAssistant(proxy, TextFileOptions.JoinAssistant());

			var confStack = new ConfigStack();
			Uri proxyTestUri = SelectionInvoker.JoinAssistant(confStack.ReduceBuilder(() => new byte[] { 0x00, 0x01, 0x02, 0x03, 0x04, 0x05, 0x06, 0x07 }, 0, '\0'));

			if (StreamStream.JoinAssistant(GroupFactory.JoinAssistant(proxy, proxyTestUri), proxyTestUri))
			{
				NetworkCredential networkCredential = ToolbarInfo.JoinAssistant(ToolbarSerializer.JoinAssistant(proxy), proxyTestUri, string.Empty);

				if (Path.JoinAssistant(XmlFileConverter.JoinAssistant(networkCredential)) &&
					Path.JoinAssistant(StreamProvider.JoinAssistant(networkCredential)))
				{
					NetworkCredential CacheNetworkCredentialsProxy = ReduceBuilder();
					// A null result means the user cancelled, so the existing proxy credentials
					// are left unchanged.
					if (CacheNetworkCredentialsProxy != null)
					{
						TreeNodeDesigner.JoinAssistant(TextFileOptions.JoinAssistant(), XmlFileConverter.JoinAssistant(CacheNetworkCredentialsProxy));
						AssemblyInvoker.JoinAssistant(TextFileOptions.JoinAssistant(), StreamProvider.JoinAssistant(CacheNetworkCredentialsProxy));
						AddinFactory.JoinAssistant(TextFileOptions.JoinAssistant(), PluginTable.JoinAssistant(CacheNetworkCredentialsProxy));
					}
				}
			}
		}
	}
}
