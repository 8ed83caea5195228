using CI.Common;
using GALVENO.PresenterSetup.Settings;
using GALVENO.Services.Setup;

namespace GALVENO.PresenterSetup.Presenter3D
{
	/// <summary>
	/// How the structural model is drawn in the 3D scene: the project's palette and view settings,
	/// the layer shown and whether the whole structure or the selected part is visible.
	/// </summary>
	public class StructuralModelPresenterSetup : NotifyPropertyChangedImpl
	{
		private VisibleLayers visibleLayers;
		private VisibilityStructureEnum visibilityStructure;
		private bool drawLabelsBackground;

		public StructuralModelPresenterSetup(IPaletteSettingItems paletteSettings, IViewSetting viewSettings)
		{
			PaletteSettings = paletteSettings;
			ViewSettings = viewSettings;
		}

		public IPaletteSettingItems PaletteSettings { get; }

		public IViewSetting ViewSettings { get; }

		public VisibleLayers VisibleLayers
		{
			get { return visibleLayers; }
			set { if (visibleLayers != value) { visibleLayers = value; OnPropertyChanged(); } }
		}

		public VisibilityStructureEnum VisibilityStructure
		{
			get { return visibilityStructure; }
			set { if (visibilityStructure != value) { visibilityStructure = value; OnPropertyChanged(); } }
		}

		public bool DrawLabelsBackground
		{
			get { return drawLabelsBackground; }
			set { if (drawLabelsBackground != value) { drawLabelsBackground = value; OnPropertyChanged(); } }
		}
	}
}
