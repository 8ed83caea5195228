/*
 * Draws every element of a 2D member into a Scene2D, each outlined with the element setting's
 * behind-view pen colour and filled with one fixed light brush, and hands the per-element drawing
 * to WallView2D's helper. Settings are read from the shared view model on each call, and the
 * scene's coordinate mode is set last.
 */
using System.Linq;
using CI.Geometry3D;
using CI.SceneDrw2D;
using GALVENO.Services.Setup;
using GALVENO.StructModel.Structure;
using GALVENO.StructuralModelPresenter;
using GALVENO.StructuralModelPresenterGUI.Settings;

namespace GALVENO.StructuralModelPresenterGUI.StructuralPresenterView
{
	public class SlabView2D
	{
		/// <summary>
		/// Shared view model; its PresentationSetting is read again on every draw call.
		/// </summary>
		private StructuralModelPresenterVM mainVM;

		public SlabView2D(StructuralModelPresenterVM vm)
		{
			mainVM = vm;
		}

		internal void UncoliedViewMember2D(Scene2D scene, IMember2D slab)
		{
			var setting = mainVM.PresentationSetting;

			Scene2D.Pen pen = new Scene2D.Pen(setting.ElementSetting.LineColor);
			Scene2D.Pen penBehindView = new Scene2D.Pen(setting.ElementSetting.BehindViewColor);
			new Scene2D.Pen(setting.ElementSetting.SelectedColor);
			Scene2D.Brush b1 = new Scene2D.Brush(System.Drawing.Color.Transparent);
			Scene2D.Brush b2 = new Scene2D.Brush(System.Drawing.Color.White);
			new Scene2D.Brush(setting.ElementSetting.Color);

			var polygonPalette = mainVM.PresentationSetting.PaletteSetting.PaletteItems;

			var brush_02 = polygonPalette.FirstOrDefault(
				pi => pi.PolygonPaletteType == PaletteSettingItem.PaletteType.Uncolored);
			if (brush_02 != null)
			{
				Scene2D.Brush col = new Scene2D.Brush(brush_02.Color);
			}

			// Opaque fixed fill used for all elements, whatever the palette holds.
			var wallcol = new Scene2D.Brush(System.Drawing.Color.FromArgb(255, 255, 255, 224));

			// Copies the behind-view pen's colour and width, so elements are outlined in that
			// style.
			Scene2D.Pen pen1 = new Scene2D.Pen(penBehindView.Color, penBehindView.Width);
			Scene2D.Brush brushW1 = new Scene2D.Brush(wallcol.Color);

			foreach (IElement2D element in slab.Elements)
			{
				// A translation matrix built from each element's own geometry is passed to the
				// helper along with that geometry.
				Matrix44 matrix = Matrix44.Translation(element.Geometry);
				WallView2D.DrawingAuxiliaryFunctions.DrawElement2D(scene, element.Geometry, pen1, brushW1, matrix);
			}

			Scene2D.CoordinateSetup coordSetup = new Scene2D.CoordinateSetup();

			#region Background Pdf Setting (Scaling)
			// Set after the elements are drawn; it replaces the scene's whole ViewMode.
			coordSetup.TypeCoordinate = Scene2D.TypeCoordinate.NonMirrorOnlyScaling;

			scene.ViewMode = coordSetup;
			#endregion
		}
	}
}
