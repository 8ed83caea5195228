using System;
using FrameModeler.DataProviderService.Data;
using SyneLin.Common;
using SyneLin.WsBase;

namespace FrameModeler.ViewModels
{
	/// <summary>
	/// The frame modeler's project view model, as the main region controller makes it (from the
	/// container, once the data service holds the project): the project's frame data, the
	/// modeler's status (StatusWrapper) with its undo and redo, and the change events that the
	/// controllers follow. Of what the controller reads besides, the data wrappers (MainDataWrapper),
	/// the cross-section list and dialog, the scene and the beam history are in no file.
	/// </summary>
	public class MainViewModel : IDataViewModel<FrameData, FramePictureStatusData>
	{
		private readonly IDalMainModel myModel;

		public MainViewModel(IDalMainModel model)
		{
			myModel = model;
			StatusWrapper = new StatusWrapper();
			UndoRedo = new UrService();
			// The status's changes are recorded for undo, but for the view's angles (its
			// stop-undo list); each one is shown.
			UndoRedo.RegistreClient(StatusWrapper);
			StatusWrapper.OnChanged += (sender, propName, propType, oldValue, newValue) => OnChangedForUI?.Invoke(this, EventArgs.Empty);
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

		/// <summary>
		/// Takes what a check service gave back into the project's data: the same object, so that
		/// whatever holds it stays valid; the controllers are told.
		/// </summary>
		public void SyncData(FrameData data)
		{
			FrameData.ShallowCopy(data, Data);
			OnChangedData?.Invoke(this, EventArgs.Empty);
			OnChangedForUI?.Invoke(this, EventArgs.Empty);
		}
	}
}
