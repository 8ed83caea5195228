using System;
using System.Net;
using System.Runtime.InteropServices;
using System.Text;

namespace SyneLin.WsBase
{
	internal static partial class BuilderSite
	{
		[DllImport("ole32.dll", EntryPoint = "CoTaskMemFree")]
		internal static extern void ResolveView(IntPtr buffer);

		[DllImport("credui.dll", EntryPoint = "CredUIPromptForWindowsCredentials", CharSet = CharSet.Unicode)]
		private static extern uint ResolveView(ref StreamSet uiInfo, int authError, ref uint authPackage, IntPtr inAuthBuffer, uint inAuthBufferSize, out IntPtr outAuthBuffer, out uint outAuthBufferSize, ref bool save, PathLayout flags);

		[DllImport("credui.dll", EntryPoint = "CredUnPackAuthenticationBuffer", CharSet = CharSet.Auto)]
		private static extern bool ResolveView(int flags, IntPtr authBuffer, uint authBufferSize, StringBuilder userName, ref int maxUserName, StringBuilder domainName, ref int maxDomainName, StringBuilder password, ref int maxPassword);

		/// <summary>
		/// Shows the Windows credential prompt in generic mode, which lets the buffer unpack to a
		/// plain user name and password. A non-zero result, such as a cancel, ends the loop and
		/// returns null. A failed unpack shows the prompt again. Each field holds at most 100
		/// characters.
		/// </summary>
		internal static NetworkCredential ResolveView()
		{
			bool save = false;
			int authError = 0;
			uint authPackage = 0u;
			IntPtr outAuthBuffer;
			StreamSet streamSet = default(StreamSet);
			// cbSize must hold the struct size before the call.
			streamSet.cbSize = Marshal.SizeOf(streamSet);
			while (ResolveView(ref streamSet, authError, ref authPackage, IntPtr.Zero, 0u, out outAuthBuffer, out var outAuthBufferSize, ref save, PathLayout.CREDUIWIN_GENERIC) == 0)
			{
				StringBuilder userName = new StringBuilder(100);
				StringBuilder password = new StringBuilder(100);
				StringBuilder domainName = new StringBuilder(100);
				int maxUserName = 100;
				int maxDomainName = 100;
				int maxPassword = 100;
				if (ResolveView(0, outAuthBuffer, outAuthBufferSize, userName, ref maxUserName, domainName, ref maxDomainName, password, ref maxPassword))
				{
					// The buffer is freed only after its strings are copied into the
					// StringBuilders.
					ResolveView(outAuthBuffer);
					NetworkCredential networkCredential = ToolboxConverter.CopyPath();
					ActivatorProvider.CopyPath(networkCredential, userName.ToString());
					AspectFactory.CopyPath(networkCredential, password.ToString());
					TreeNodeSite.CopyPath(networkCredential, domainName.ToString());
					return networkCredential;
				}
			}
			return null;
		}

		/// <summary>
		/// Prompts only when the proxy check for the resolved address passes and both values read
		/// from the proxy's current credential pass ContextToken's check. Otherwise the existing
		/// credential stays as it is.
		/// </summary>
		internal static void ayb()
		{
			IWebProxy webProxy = MethodType.CopyPath();
			SelectionList.CopyPath(webProxy, FunctionTree.CopyPath());
			ToolbarSettings toolbarSettings = new ToolbarSettings();
			Uri uri = ConditionStream.CopyPath(toolbarSettings.ResolveView(h.ri ?? (h.ri = h.rh.ResolveView), 0, '\0'));
			if (QueueLayout.CopyPath(Activity.CopyPath(webProxy, uri), uri))
			{
				NetworkCredential networkCredential = TemplateEventArgs.CopyPath(PathQueue.CopyPath(webProxy), uri, "");
				if (ContextToken.CopyPath(ActivatorToken.CopyPath(networkCredential)))
				{
					if (ContextToken.CopyPath(RegistryStream.CopyPath(networkCredential)))
					{
						NetworkCredential promptedCredential = ResolveView();
						if (promptedCredential != null)
						{
							AspectFactory.CopyPath(FunctionTree.CopyPath(), ActivatorToken.CopyPath(promptedCredential));
							ActivatorProvider.CopyPath(FunctionTree.CopyPath(), RegistryStream.CopyPath(promptedCredential));
							TreeNodeSite.CopyPath(FunctionTree.CopyPath(), ProjectList.CopyPath(promptedCredential));
						}
					}
				}
			}
		}

		[Serializable]
		internal sealed partial class h
		{
			public static Func<byte[]> ri;

			public static readonly BuilderSite.h rh = ConnectionOptions.CopyPath();
		}
	}
}
