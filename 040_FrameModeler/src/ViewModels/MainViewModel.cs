using System;
using FrameModeler.DataProviderService.Data;
using SyneLin.Common;
using SyneLin.WsBase;
using SyneLin.WsLibBlock2DService;
using SyneLin.WsLibCssClient;
using SyneLin.WsLibCssService;
using Unity;

namespace FrameModeler.ViewModels
{
	/// <summary>
	/// The frame modeler's project view model, as the main region controller makes it (from the
	/// container, once the data service holds the project): the project's frame data, the
	/// modeler's status (StatusWrapper) with its undo and redo, and the change events that the
	/// controllers follow; the data's wrappers (its cross-sections), the project data's pane and what
	/// the designs and the plug-ins are told of the project. The cross-section library's dialog, the
	/// 2D block's geometry, the scene and the beam history's stages are in no file.
	/// </summary>
	public class MainViewModel : IDataViewModel<FrameData, FramePictureStatusData>, IMainViewModel
	{
		private readonly IDalMainModel myModel;
		private readonly IUnityContainer myContainer;
		private MainDataWrapper myDataWrapper;

		public MainViewModel(IDalMainModel model, IUnityContainer container)
		{
			myModel = model;
			myContainer = container;
			StatusWrapper = new StatusWrapper();
			UndoRedo = new UrService();
			// The status's changes are recorded for undo, but for the view's angles (its
			// stop-undo list); each one is shown.
			UndoRedo.RegistreClient(StatusWrapper);
			StatusWrapper.OnChanged += (sender, propName, propType, oldValue, newValue) => OnChangedForUI?.Invoke(this, EventArgs.Empty);
			OnChangedData += (sender, e) => InvalidBeamHistory = true;
		}

		public event EventHandler OnChangedForUI;

		public event EventHandler OnChangedData;

		/// <summary>The project's frame data, as the data service holds it.</summary>
		public FrameData Data => ((IDalModel<FrameData>)myModel).Provider.Data;

		public FrameData FrameData => Data;

		public StatusWrapper StatusWrapper { get; private set; }

		public IUrService UndoRedo { get; private set; }

		public bool IsCalculate => Data != null && Data.Calculated;

		public UrClientComplex<FramePictureStatusData> GetStatusWrapper()
		{
			return StatusWrapper;
		}

		/// <summary>The wrappers of the project's data that the panes edit.</summary>
		public MainDataWrapper DataWrapper => myDataWrapper ?? (myDataWrapper = new MainDataWrapper(myContainer, Data));

		/// <summary>The project's cross-sections.</summary>
		public DiWrapperDictionary<CrossSectionData, CssDiWrapper> CrossSections => DataWrapper.CrossSection;

		/// <summary>The current cross-section (null: none).</summary>
		public CssDiWrapper ActualCSS => CrossSections.ActualItem;

		public ProjectDataVM ProjectData => new ProjectDataVM(Data);

		/// <summary>What the plug-ins are told of the project: its material and whether it is a bridge.</summary>
		public IProjectInfo ProjectInfo
		{
			get
			{
				if (Data == null || Data.ProjectData == null)
					return null;
				MaterialType material = Data.ProjectData.MaterialType;
				return new ProjectInfo
				{
					IsConcreteProject = (material & (MaterialType.Concrete | MaterialType.Prestress)) != 0,
					IsSteelProject = (material & MaterialType.Steel) != 0,
					IsBridgeProject = Data.SubApp == TypeSubApp.Bridge,
				};
			}
		}

		/// <summary>
		/// Whether a design can start: the steel one (IS) on steel, the concrete one (IC) on
		/// concrete, the prestressing one (IP) on a prestressed project.
		/// </summary>
		public bool DesignEnabled(string arg)
		{
			if (Data == null || Data.ProjectData == null)
				return false;
			MaterialType material = Data.ProjectData.MaterialType;
			switch (arg)
			{
				case "IS":
					return (material & MaterialType.Steel) != 0;
				case "IC":
					return (material & MaterialType.Concrete) != 0;
				case "IP":
					return Data.IsPrestressModel(false);
			}
			return false;
		}

		/// <summary>The beam's history of stages no longer follows the data (changed since it was made).</summary>
		public bool InvalidBeamHistory { get; private set; }

		/// <summary>Makes the beam's history anew from the data; its stages are in no file.</summary>
		public void RegenerateBeamHistory()
		{
			InvalidBeamHistory = false;
			OnChangedForUI?.Invoke(this, EventArgs.Empty);
		}

		/// <summary>The scene is not made anew until the next change (a data swap is under way).</summary>
		public bool IsSceneRegenerateStopped { get; private set; }

		public void StopSceneRegenerate()
		{
			IsSceneRegenerateStopped = true;
		}

		/// <summary>
		/// Makes a new cross-section in the library's dialog for the design code; the callback
		/// gets it, or null when none was made.
		/// </summary>
		public void NewCrossSectionDialog(CodeType code, Action<CssDiWrapper> callback)
		{
			// The cross-section library's dialog is in no file: no cross-section is made.
			callback(null);
		}

		/// <summary>Writes a 2D library block into the frame.</summary>
		public void WriteLibBlock(GeometryResult block)
		{
			// The block's geometry (GeometryResult) holds nothing in any file: nothing is written.
		}

		/// <summary>
		/// Takes what a check service gave back into the project's data: the same object, so that
		/// whatever holds it stays valid; the controllers are told.
		/// </summary>
		public void SyncData(FrameData data)
		{
			FrameData.ShallowCopy(data, Data);
			myDataWrapper = null;
			IsSceneRegenerateStopped = false;
			OnChangedData?.Invoke(this, EventArgs.Empty);
			OnChangedForUI?.Invoke(this, EventArgs.Empty);
		}
	}
}
