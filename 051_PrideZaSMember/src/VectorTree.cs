/*
 * Sets up how a 3D viewport looks. Three colors are built from palette settings and applied
 * together with a fixed factor of 0.7. Rendering options are then given defaults: eight-sample
 * antialiasing and three switches set to true. If an add-in assembly can be loaded and a type
 * created from it turns out to be an IScene3DSetup, those options are applied again from that
 * object, so its values replace the defaults; otherwise the defaults stay.
 */
using CI.GraphicModel;

namespace PrideZa.SMember
{
	internal static class VectorTree
	{
		/// <summary>
		/// Nothing is returned, and every effect goes through calls that take viewport.
		/// </summary>
		public static void Execute(IViewport viewport)
		{
			// The palette settings are read once and shared by all three color builds below.
			ConModeler.ConnectionPlugIn.PaletteSettingData paletteSettingData = VectorListDirectorySerializer.UpdateDirectory();

			// Before each byte is taken, the palette color is fetched again into the local,
			// because each extractor receives that local by ref.
			System.Windows.Media.Color paletteColor = StoreFactoryDirectorySerializer.UpdateDirectory(paletteSettingData);
			byte firstComponent = PartitionCollectionDirectorySerializer.UpdateDirectory(ref paletteColor);
			paletteColor = StoreFactoryDirectorySerializer.UpdateDirectory(paletteSettingData);
			byte secondComponent = DomainStreamDirectorySerializer.UpdateDirectory(ref paletteColor);
			paletteColor = StoreFactoryDirectorySerializer.UpdateDirectory(paletteSettingData);
			byte thirdComponent = ServerTypeDirectorySerializer.UpdateDirectory(ref paletteColor);
			paletteColor = StoreFactoryDirectorySerializer.UpdateDirectory(paletteSettingData);
			byte fourthComponent = DockingPaneTokenDirectorySerializer.UpdateDirectory(ref paletteColor);
			// The four bytes are combined, in the order they were read, into one
			// System.Drawing.Color, which is built from the System.Windows.Media.Color values
			// fetched above.
			System.Drawing.Color firstColor = AddinTreeDirectorySerializer.UpdateDirectory(firstComponent, secondComponent, thirdComponent, fourthComponent);

			// secondColor is read through exactly the same accessors as firstColor.
			paletteColor = StoreFactoryDirectorySerializer.UpdateDirectory(paletteSettingData);
			firstComponent = PartitionCollectionDirectorySerializer.UpdateDirectory(ref paletteColor);
			paletteColor = StoreFactoryDirectorySerializer.UpdateDirectory(paletteSettingData);
			secondComponent = DomainStreamDirectorySerializer.UpdateDirectory(ref paletteColor);
			paletteColor = StoreFactoryDirectorySerializer.UpdateDirectory(paletteSettingData);
			thirdComponent = ServerTypeDirectorySerializer.UpdateDirectory(ref paletteColor);
			paletteColor = StoreFactoryDirectorySerializer.UpdateDirectory(paletteSettingData);
			fourthComponent = DockingPaneTokenDirectorySerializer.UpdateDirectory(ref paletteColor);
			System.Drawing.Color secondColor = AddinTreeDirectorySerializer.UpdateDirectory(firstComponent, secondComponent, thirdComponent, fourthComponent);

			// thirdColor differs only in its source: the color comes from
			// DriveTableDirectorySerializer instead of StoreFactoryDirectorySerializer.
			paletteColor = DriveTableDirectorySerializer.UpdateDirectory(paletteSettingData);
			firstComponent = PartitionCollectionDirectorySerializer.UpdateDirectory(ref paletteColor);
			paletteColor = DriveTableDirectorySerializer.UpdateDirectory(paletteSettingData);
			secondComponent = DomainStreamDirectorySerializer.UpdateDirectory(ref paletteColor);
			paletteColor = DriveTableDirectorySerializer.UpdateDirectory(paletteSettingData);
			thirdComponent = ServerTypeDirectorySerializer.UpdateDirectory(ref paletteColor);
			paletteColor = DriveTableDirectorySerializer.UpdateDirectory(paletteSettingData);
			fourthComponent = DockingPaneTokenDirectorySerializer.UpdateDirectory(ref paletteColor);
			System.Drawing.Color thirdColor = AddinTreeDirectorySerializer.UpdateDirectory(firstComponent, secondComponent, thirdComponent, fourthComponent);

			// The three colors and the constant 0.7 are passed together in a single call.
			ConditionQueueDirectorySerializer.UpdateDirectory(viewport, firstColor, secondColor, thirdColor, 0.7);
			XmlFileFactoryDirectorySerializer.UpdateDirectory(viewport);
			EditorLayoutDirectorySerializer.UpdateDirectory(viewport);
			// These defaults are set before the add-in check, so the viewport still has these
			// options set when no add-in is found.
			ProcessLoaderDirectorySerializer.UpdateDirectory(viewport, AntialiasingSamplesNumberType.SampleSize8);
			ConfigAttributeDirectorySerializer.UpdateDirectory(viewport, true);
			ConnectionContextDirectorySerializer.UpdateDirectory(viewport, true);
			SolutionInvokerDirectorySerializer.UpdateDirectory(viewport, true);
			// The assembly name and the type name below come from Page through a numeric lookup
			// rather than being written in this method.
			string addonAssemblyName = Page.UpdateDirectory(49681);
			System.Reflection.Assembly assembly = DirectoryResolverDirectorySerializer.UpdateDirectory(addonAssemblyName);
			// This check on the loaded assembly must pass before any type is created from it.
			if (OutlineStackDirectorySerializer.UpdateDirectory(assembly, null))
			{
				System.Reflection.Assembly setupAssembly = assembly;
				string setupTypeName = Page.UpdateDirectory(49716);
				object obj = ComponentScope.UpdateDirectory(setupAssembly, setupTypeName);
				// A null result, or an object that is not an IScene3DSetup, ends the method with
				// the defaults above still in force.
				if (obj != null)
				{
					if (obj is GALVENO.Services.Common.Setup.IScene3DSetup sceneBuilder)
					{
						IViewport viewport2 = viewport;
						bool hideAfter = ActivatorListDirectorySerializer.UpdateDirectory(sceneBuilder);
						TextFileContextDirectorySerializer.UpdateDirectory(viewport2, hideAfter);
						// The sample count read from the setup object replaces the SampleSize8
						// default.
						ProcessLoaderDirectorySerializer.UpdateDirectory(viewport, VectorAttributeDirectorySerializer.UpdateDirectory(sceneBuilder));
						IViewport viewport3 = viewport;
						bool antialiasingActive = StoreDesignerDirectorySerializer.UpdateDirectory(sceneBuilder);
						ConfigAttributeDirectorySerializer.UpdateDirectory(viewport3, antialiasingActive);
						// A single setup value, read twice through
						// StoreDesignerDirectorySerializer, drives both this call and the one
						// above it.
						ConnectionContextDirectorySerializer.UpdateDirectory(viewport, StoreDesignerDirectorySerializer.UpdateDirectory(sceneBuilder));
						IViewport viewport4 = viewport;
						bool highlightGlobalAxeSystem = NetworkEventArgsDirectorySerializer.UpdateDirectory(sceneBuilder);
						// Only the options set after the color call are overridden; the colors and
						// the two viewport calls made right after them are not repeated here.
						SolutionInvokerDirectorySerializer.UpdateDirectory(viewport4, highlightGlobalAxeSystem);
					}
				}
			}
		}
	}
}
