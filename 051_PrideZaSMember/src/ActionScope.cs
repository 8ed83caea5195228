/*
 * Configures a 3D viewport in one pass: three colors are built channel by channel from palette
 * data and applied with a fixed 0.7, then rendering defaults are set, including four-sample
 * antialiasing and three enabled flags. After that an assembly is loaded by a resolved name, and
 * if it passes a check and yields an IScene3DSetup object, the same settings are written again
 * from that object. Defaults therefore hold unless that path succeeds.
 */
using CI.GraphicModel;
using ConModeler.ConnectionPlugIn;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Reflection;
using System.Windows.Media;

namespace PrideZa.SMember
{
	internal static class ActionScope
	{
		/// <summary>
		/// Every step writes to the given viewport and nothing is returned or caught, so a throwing
		/// helper stops the rest of the setup.
		/// </summary>
		public static void Execute(IViewport viewport)
		{
			PaletteSettingData palette = IconSerializerDirectoryHelper.ExtractAssembly();
			IViewport targetViewport = viewport;
			// The color is fetched again before each channel read because every channel reader
			// takes it by ref, so a change made through one ref is not carried into the next read.
			System.Windows.Media.Color mediaColor = FileSettingsDirectoryHelper.ExtractAssembly(palette);
			byte firstChannel1 = ProcessTokenDirectoryHelper.ExtractAssembly(ref mediaColor);
			mediaColor = FileSettingsDirectoryHelper.ExtractAssembly(palette);
			byte firstChannel2 = PackageManagerDirectoryHelper.ExtractAssembly(ref mediaColor);
			mediaColor = FileSettingsDirectoryHelper.ExtractAssembly(palette);
			byte firstChannel3 = TextFileInfoDirectoryHelper.ExtractAssembly(ref mediaColor);
			mediaColor = FileSettingsDirectoryHelper.ExtractAssembly(palette);
			byte firstChannel4 = ServerTableDirectoryHelper.ExtractAssembly(ref mediaColor);
			// The four bytes are passed in the order they were read; the second color repeats
			// exactly the same source and readers as the first.
			System.Drawing.Color firstColor = OptionsEditorDirectoryHelper.ExtractAssembly(firstChannel1, firstChannel2, firstChannel3, firstChannel4);
			mediaColor = FileSettingsDirectoryHelper.ExtractAssembly(palette);
			byte secondChannel1 = ProcessTokenDirectoryHelper.ExtractAssembly(ref mediaColor);
			mediaColor = FileSettingsDirectoryHelper.ExtractAssembly(palette);
			byte secondChannel2 = PackageManagerDirectoryHelper.ExtractAssembly(ref mediaColor);
			mediaColor = FileSettingsDirectoryHelper.ExtractAssembly(palette);
			byte secondChannel3 = TextFileInfoDirectoryHelper.ExtractAssembly(ref mediaColor);
			mediaColor = FileSettingsDirectoryHelper.ExtractAssembly(palette);
			byte secondChannel4 = ServerTableDirectoryHelper.ExtractAssembly(ref mediaColor);
			System.Drawing.Color secondColor = OptionsEditorDirectoryHelper.ExtractAssembly(secondChannel1, secondChannel2, secondChannel3, secondChannel4);
			// Only the third color draws from a different palette accessor.
			mediaColor = PaneSettingsDirectoryHelper.ExtractAssembly(palette);
			byte thirdChannel1 = ProcessTokenDirectoryHelper.ExtractAssembly(ref mediaColor);
			mediaColor = PaneSettingsDirectoryHelper.ExtractAssembly(palette);
			byte thirdChannel2 = PackageManagerDirectoryHelper.ExtractAssembly(ref mediaColor);
			mediaColor = PaneSettingsDirectoryHelper.ExtractAssembly(palette);
			byte thirdChannel3 = TextFileInfoDirectoryHelper.ExtractAssembly(ref mediaColor);
			mediaColor = PaneSettingsDirectoryHelper.ExtractAssembly(palette);
			byte thirdChannel4 = ServerTableDirectoryHelper.ExtractAssembly(ref mediaColor);
			System.Drawing.Color thirdColor = OptionsEditorDirectoryHelper.ExtractAssembly(thirdChannel1, thirdChannel2, thirdChannel3, thirdChannel4);
			// All three colors go in together, in this order, along with the fixed 0.7.
			ConfigTypeDirectoryHelper.ExtractAssembly(targetViewport, firstColor, secondColor, thirdColor, 0.7);
			AssistantInfoDirectoryHelper.ExtractAssembly(viewport);
			ImageScopeDirectoryHelper.ExtractAssembly(viewport);
			// These defaults are applied before the optional setup lookup, so they remain whenever
			// that lookup fails or yields nothing usable.
			StoreTokenDirectoryHelper.ExtractAssembly(viewport, AntialiasingSamplesNumberType.FourSaples);
			FileTypeDirectoryHelper.ExtractAssembly(viewport, true);
			ConfigContextDirectoryHelper.ExtractAssembly(viewport, true);
			DialogCollectionDirectoryHelper.ExtractAssembly(viewport, true);
			string assemblyName = DockingPane.ExtractAssembly(48755);
			Assembly assembly = NetworkManagerDirectoryHelper.ExtractAssembly(assemblyName);
			// The second argument is null, and the setup branch runs only when this check returns
			// true for the loaded assembly.
			bool flag = ContextCollectionDirectoryHelper.ExtractAssembly(assembly, null);
			if (flag)
			{
				object setupInstance = EmulatorOptions.ExtractAssembly(assembly, DockingPane.ExtractAssembly(48790));
				object candidate = setupInstance;
				if (candidate != null)
				{
					// An object of any other type is skipped without error, leaving the defaults
					// in place.
					GALVENO.Services.Common.Setup.IScene3DSetup sceneSetup = candidate as GALVENO.Services.Common.Setup.IScene3DSetup;
					if (sceneSetup != null)
					{
						IViewport setupViewport = viewport;
						bool value = BitmapCollectionDirectoryHelper.ExtractAssembly(sceneSetup);
						ActivityStackDirectoryHelper.ExtractAssembly(setupViewport, value);
						// Each default set earlier is replaced by the value the setup object
						// reports, in the same order, after one extra viewport setting made first.
						StoreTokenDirectoryHelper.ExtractAssembly(viewport, NodeInvokerDirectoryHelper.ExtractAssembly(sceneSetup));
						bool value2 = RegistrySiteDirectoryHelper.ExtractAssembly(sceneSetup);
						FileTypeDirectoryHelper.ExtractAssembly(viewport, value2);
						ConfigContextDirectoryHelper.ExtractAssembly(viewport, RegistrySiteDirectoryHelper.ExtractAssembly(sceneSetup));
						DialogCollectionDirectoryHelper.ExtractAssembly(viewport, ActivitySettingsDirectoryHelper.ExtractAssembly(sceneSetup));
					}
				}
			}
		}
	}
}
