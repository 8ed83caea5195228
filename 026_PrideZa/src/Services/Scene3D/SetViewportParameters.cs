/*
 * Styles a 3D viewport from the shared palette, then lets an optional plug-in override the
 * defaults. Palette background colours are copied channel by channel into System.Drawing colours
 * for the transparency call. Default sampling and window visibility are applied first, so any
 * plug-in setup found afterwards replaces them.
 */
namespace PrideZa.Services.Scene3D;

using CI.GraphicModel;
using GALVENO.Services.Common.Setup;
using ConModeler.ConnectionPlugIn;
using System.Reflection;
using System.Windows.Media;

internal static class SetViewportParameters
{
	public static void Execute(IViewport viewport)
	{
		PaletteSettingData palette = PaletteSettingData.Instance;

		System.Windows.Media.Color background = palette.BackgroundBottom;
		// Fill and outline both take the bottom background colour; only the boundary uses the top
		// one.
		System.Drawing.Color fillColor = System.Drawing.Color.FromArgb(background.A, background.R, background.G, background.B);

		background = palette.BackgroundBottom;
		System.Drawing.Color outlineColor = System.Drawing.Color.FromArgb(background.A, background.R, background.G, background.B);

		background = palette.BackgroundTop;
		System.Drawing.Color boundaryColor = System.Drawing.Color.FromArgb(background.A, background.R, background.G, background.B);

		viewport.SetTransparency(fillColor, outlineColor, boundaryColor, 0.7);

		viewport.ResetProgressiveMesh();
		viewport.ResetProgressiveEdges();
		viewport.SetOutlinesWithNormalsOutlineSettings(AntialiasingSamplesNumberType._4Samples);
		viewport.SetWindowsBoundaryVisibility(true);
		viewport.SetWindowsVisibility(true);
		viewport.SetWindowsEdgesVisibility(true);

		// Assembly.Load throws rather than returning null when the assembly cannot be found, so a
		// missing plug-in is caught here and leaves the defaults set above in place.
		Assembly library;
		try
		{
			library = Assembly.Load("PrideZa.BimPlugin");
		}
		catch (System.IO.FileNotFoundException)
		{
			library = null;
		}
		if (library != null)
		{
			// CreateInstance returns null when the type is absent, which keeps the defaults.
			object instance = library.CreateInstance("PrideZa.BimPlugin.RenderingCoreSetup.IdeaRenderingCoreSetup");
			if (instance != null)
			{
				// An object that does not implement IScene3DSetup is ignored without error.
				if (instance is IScene3DSetup setup)
				{
					viewport.SetMultimaterialsMeshStyle(setup.MultimaterialsMeshStyle());
					viewport.SetOutlinesWithNormalsOutlineSettings(setup.GetSampling());
					viewport.SetWindowsBoundaryVisibility(setup.ShowWindows());
					// One ShowWindows value drives both the boundary and window visibility.
					viewport.SetWindowsVisibility(setup.ShowWindows());
					viewport.SetWindowsEdgesVisibility(setup.ShowOpeningsEdges());
				}
			}
		}
	}
}
