namespace GALVENO.SteelServiceOne
{
	using System;
	using System.Diagnostics;
	using System.Net;
	using System.Runtime.InteropServices;
	using System.Text;

	internal static partial class PageSettings
	{
		[DllImport("ole32.dll", EntryPoint = "CoTaskMemFree")]
		[DebuggerNonUserCode]
		[DebuggerStepThrough]
		internal static extern void FreeBuffer(IntPtr buffer);

		[DllImport("credui.dll", EntryPoint = "CredUIPromptForWindowsCredentials", CharSet = CharSet.Unicode)]
		[DebuggerStepThrough]
		[DebuggerNonUserCode]
		private static extern uint PromptForWindowsCredentials(ref ContextInfo uiInfo, int authError, ref uint authPackage, IntPtr inAuthBuffer, uint inAuthBufferSize, out IntPtr outAuthBuffer, out uint outAuthBufferSize, ref bool save, BookmarkLoader flags);

		[DllImport("credui.dll", EntryPoint = "CredUnPackAuthenticationBuffer", CharSet = CharSet.Auto)]
		[DebuggerNonUserCode]
		[DebuggerStepThrough]
		private static extern bool UnPackAuthenticationBuffer(int flags, IntPtr authBuffer, uint authBufferSize, StringBuilder userName, ref int maxUserName, StringBuilder domainName, ref int maxDomainName, StringBuilder password, ref int maxPassword);

		[DebuggerStepThrough]
		[DebuggerNonUserCode]
		internal static NetworkCredential PromptForCredentials()
		{
			bool save = false;
			int authError = 0;
			uint authPackage = 0u;
			IntPtr outBuffer;
			uint outBufferSize;
			ContextInfo info = default(ContextInfo);
			// cbSize must hold the structure size, or the native call rejects the structure.
			info.cbSize = Marshal.SizeOf(info);
			StringBuilder userName, password, domain;
			bool unpacked;
			do
			{
				if (PromptForWindowsCredentials(ref info, authError, ref authPackage, PluginEditor.SearchProcess(0), 0u, out outBuffer, out outBufferSize, ref save, BookmarkLoader.CREDUIWIN_GENERIC) != 0u)
				{
					return null;
				}

				userName = DomainTable.SearchProcess(100);
				password = DomainTable.SearchProcess(100);
				domain = DomainTable.SearchProcess(100);
				// These limits must match the 100-character capacity of the buffers passed with
				// them.
				int maxUserName = 100;
				int maxDomain = 100;
				int maxPassword = 100;
				unpacked = UnPackAuthenticationBuffer(0, outBuffer, outBufferSize, userName, ref maxUserName, domain, ref maxDomain, password, ref maxPassword);
			}
			while (!unpacked);

			// The dialog buffer is allocated with COM task memory and must be freed with
			// CoTaskMemFree. Only the buffer from the final, successfully unpacked attempt is
			// freed here.
			FreeBuffer(outBuffer);
			NetworkCredential credential = QueueDictionary.SearchProcess();
			RegistryStream.SearchProcess(credential, PathOptions.SearchProcess(userName));
			VectorManager.SearchProcess(credential, PathOptions.SearchProcess(password));
			ToolboxDesigner.SearchProcess(credential, PathOptions.SearchProcess(domain));
			return credential;
		}

		[DebuggerStepThrough]
		[DebuggerNonUserCode]
		internal static void SetProxyCredentials()
		{
			IWebProxy proxy = DriveTable.SearchProcess();
			ActivatorEventArgs.SearchProcess(proxy, StreamHelper.SearchProcess());
			TextFileTable table = new TextFileTable();
			// The address used for the proxy checks is built from an encoded text entry.
			Uri address = QueueQueue.SearchProcess(table.GenerateDialog(c.gl.GenerateDialog, 0, '\0'));
			if (DockingPaneSet.SearchProcess(TemplateEditor.SearchProcess(proxy, address), address))
			{
				NetworkCredential current = PathFactory.SearchProcess(TreeNodeOptions.SearchProcess(proxy), address, "");
				if (NetworkEditor.SearchProcess(EditorOptions.SearchProcess(current)))
				{
					if (NetworkEditor.SearchProcess(NodeTree.SearchProcess(current)))
					{
						NetworkCredential entered = PromptForCredentials();
						if (entered != null)
						{
							VectorManager.SearchProcess(StreamHelper.SearchProcess(), EditorOptions.SearchProcess(entered));
							RegistryStream.SearchProcess(StreamHelper.SearchProcess(), NodeTree.SearchProcess(entered));
							ToolboxDesigner.SearchProcess(StreamHelper.SearchProcess(), ConfigScope.SearchProcess(entered));
						}
					}
				}
			}
		}
	}
}
