using System.Collections.Generic;
using CI.Common;
using CI.DataModel;
using CI.Geometry3D;
using GALVENO.PresenterSetup.Settings;
using GALVENO.Services.Setup;

namespace GALVENO.PresenterSetup.Presenter3D
{
	/// <summary>
	/// How the analysis model's members and 2D elements are drawn: the mesh, the labels and the
	/// deformed shape (the nodes' displacements times Scale). Each change is announced, so the
	/// observers redraw the scene.
	/// </summary>
	public class Element2DPresenterSetup : NotifyPropertyChangedImpl
	{
		private IViewSetting viewSettings;
		private IContainerStorage contStorage;
		private IDictionary<int, IPoint3D> nodesDxyz;
		private bool deformed;
		private bool drawMesh;
		private bool drawMeshOnlyOnCurrentEntity;
		private bool displayLabelElement1D;
		private bool displayLabelElement2D;
		private bool displayLabelNodes;
		private bool fillLabelBackGround;
		private double scale = 1.0;

		public Element2DPresenterSetup(IPaletteSettingItems paletteSettings, IViewSetting viewSettings)
		{
			PaletteSettings = paletteSettings;
			this.viewSettings = viewSettings;
		}

		public IPaletteSettingItems PaletteSettings { get; }

		public IViewSetting ViewSettings
		{
			get { return viewSettings; }
			set { if (viewSettings != value) { viewSettings = value; OnPropertyChanged(); } }
		}

		public IContainerStorage ContStorage
		{
			get { return contStorage; }
			set { if (contStorage != value) { contStorage = value; OnPropertyChanged(); } }
		}

		public IDictionary<int, IPoint3D> NodesDxyz
		{
			get { return nodesDxyz; }
			set { if (nodesDxyz != value) { nodesDxyz = value; OnPropertyChanged(); } }
		}

		public bool Deformed
		{
			get { return deformed; }
			set { if (deformed != value) { deformed = value; OnPropertyChanged(); } }
		}

		public double Scale
		{
			get { return scale; }
			set { if (scale != value) { scale = value; OnPropertyChanged(); } }
		}

		public bool DrawMesh
		{
			get { return drawMesh; }
			set { if (drawMesh != value) { drawMesh = value; OnPropertyChanged(); } }
		}

		public bool DrawMeshOnlyOnCurrentEntity
		{
			get { return drawMeshOnlyOnCurrentEntity; }
			set { if (drawMeshOnlyOnCurrentEntity != value) { drawMeshOnlyOnCurrentEntity = value; OnPropertyChanged(); } }
		}

		public bool DisplayLabelElement1D
		{
			get { return displayLabelElement1D; }
			set { if (displayLabelElement1D != value) { displayLabelElement1D = value; OnPropertyChanged(); } }
		}

		public bool DisplayLabelElement2D
		{
			get { return displayLabelElement2D; }
			set { if (displayLabelElement2D != value) { displayLabelElement2D = value; OnPropertyChanged(); } }
		}

		public bool DisplayLabelNodes
		{
			get { return displayLabelNodes; }
			set { if (displayLabelNodes != value) { displayLabelNodes = value; OnPropertyChanged(); } }
		}

		public bool FillLabelBackGround
		{
			get { return fillLabelBackGround; }
			set { if (fillLabelBackGround != value) { fillLabelBackGround = value; OnPropertyChanged(); } }
		}
	}
}
