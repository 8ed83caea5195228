/*
 * Wraps the Windows WinVerifyTrust call. SortBitmap builds a file structure from the path and a
 * trust-data structure around it, fills the action GUID, makes the call and returns its result.
 * The finally block passes both structures on even if the call throws.
 */
using System;
using System.Runtime.InteropServices;

namespace GALVENO.SteelServiceOne
{
	internal sealed class ReferenceStack
	{
		private const string GenericVerifyV2Action = "{00AAC56B-CD44-11d0-8CC2-00C04FC295EE}";

		[DllImport("wintrust.dll", CharSet = CharSet.Unicode, EntryPoint = "WinVerifyTrust", ExactSpelling = true)]
		private static extern PaneInfo WinVerifyTrust([In] IntPtr windowHandle, [In][MarshalAs(UnmanagedType.LPStruct)] Guid actionId, [In] AssistantAttribute trustData);

		private ReferenceStack()
		{
		}

        /// <summary>
        /// A handle of -1 tells WinVerifyTrust that no interactive user is present, so it shows no
        /// UI.
        /// </summary>
        private static readonly IntPtr noWindowHandle = new IntPtr(-1);

		internal static PaneInfo SortBitmap(string filePath)
		{
			DomainDesigner dataStruct = null;
			AssistantAttribute windowInfo = null;
			Guid gdoVerb = default(Guid);
			try
			{
				dataStruct = new DomainDesigner(filePath);
				windowInfo = new AssistantAttribute(dataStruct);
                AddinContext.ClonePane(ref gdoVerb, ReferenceOptions.ClonePane(15));
				return WinVerifyTrust(noWindowHandle, gdoVerb, windowInfo);
			}
			finally
			{
				if (dataStruct != null)
				{
					PaneResolver.ClonePane(dataStruct);
					dataStruct = null;
				}
				if (windowInfo != null)
				{
					PluginConverter.ClonePane(windowInfo);
					windowInfo = null;
				}
			}
		}
	}
}
