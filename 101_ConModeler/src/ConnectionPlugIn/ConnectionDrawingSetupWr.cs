using SyneLin.Common;

namespace ConModeler.ConnectionPlugIn
{
	/// <summary>
	/// The connection editor's drawing settings (<see cref="ConnectionDrawingSetup"/>) as the
	/// editor and its tasks change them: each setting is a named property of the wrapper, so that
	/// the undo/redo service records it; a setting not set yet reads as the data contract holds it.
	/// <see cref="GetValue"/> hands the settings to the service as a data contract.
	/// </summary>
	public class ConnectionDrawingSetupWr : UrClientComplex<ConnectionDrawingSetup>
	{
		public ConnectionDrawingSetupWr()
			: base(UrClientType.View)
		{
		}

		public TaskIdent ActualTaskID
		{
			get { return Read(nameof(ActualTaskID), Data.ActualTaskID); }
			set { SetProperty(nameof(ActualTaskID), value); }
		}

		public TaskIdent ActualViewType
		{
			get { return Read(nameof(ActualViewType), Data.ActualViewType); }
			set { SetProperty(nameof(ActualViewType), value); }
		}

		public eSceneAction SceneAction
		{
			get { return Read(nameof(SceneAction), Data.SceneAction); }
			set { SetProperty(nameof(SceneAction), value); }
		}

		public eSceneView SceneView
		{
			get { return Read(nameof(SceneView), Data.SceneView); }
			set { SetProperty(nameof(SceneView), value); }
		}

		public eConnectionTransparency Transparency
		{
			get { return Read(nameof(Transparency), Data.Transparency); }
			set { SetProperty(nameof(Transparency), value); }
		}

		public int ActualIdLoadCase
		{
			get { return Read(nameof(ActualIdLoadCase), Data.ActualIdLoadCase); }
			set { SetProperty(nameof(ActualIdLoadCase), value); }
		}

		public int ActualIdOfLoadEffect
		{
			get { return Read(nameof(ActualIdOfLoadEffect), Data.ActualIdOfLoadEffect); }
			set { SetProperty(nameof(ActualIdOfLoadEffect), value); }
		}

		public int ActualIdOfOPCommand
		{
			get { return Read(nameof(ActualIdOfOPCommand), Data.ActualIdOfOPCommand); }
			set { SetProperty(nameof(ActualIdOfOPCommand), value); }
		}

		public int ActualDissipativeItemId
		{
			get { return Read(nameof(ActualDissipativeItemId), Data.ActualDissipativeItemId); }
			set { SetProperty(nameof(ActualDissipativeItemId), value); }
		}

		public bool IsClippingBox
		{
			get { return Read(nameof(IsClippingBox), Data.IsClippingBox); }
			set { SetProperty(nameof(IsClippingBox), value); }
		}

		public bool AnalysisResultsReady
		{
			get { return Read(nameof(AnalysisResultsReady), Data.AnalysisResultsReady); }
			set { SetProperty(nameof(AnalysisResultsReady), value); }
		}

		/// <summary>The data contract with the settings as they stand now.</summary>
		public ConnectionDrawingSetup GetValue()
		{
			Data.ActualTaskID = ActualTaskID;
			Data.ActualViewType = ActualViewType;
			Data.SceneAction = SceneAction;
			Data.SceneView = SceneView;
			Data.Transparency = Transparency;
			Data.ActualIdLoadCase = ActualIdLoadCase;
			Data.ActualIdOfLoadEffect = ActualIdOfLoadEffect;
			Data.ActualIdOfOPCommand = ActualIdOfOPCommand;
			Data.ActualDissipativeItemId = ActualDissipativeItemId;
			Data.IsClippingBox = IsClippingBox;
			Data.AnalysisResultsReady = AnalysisResultsReady;
			return Data;
		}

		private X Read<X>(string key, X contractValue)
		{
			return IsPropertyMissing(key) ? contractValue : GetProperty<X>(key);
		}
	}
}
