// Plain stand-in for the presenter that draws a connection's FE results (the analysis model's
// stresses, strains and forces) into the 3D scene: a renderer of the solver's results, which the
// solver's stand-in never gives. Like the connection's model presenter, it keeps one scene in the
// viewport, shown, hidden and cleared through PresenterBase; no result entity is drawn into it.
using AnalysisModel;
using CI.DataModel;
using CI.GraphicModel;
using GALVENO.Presenter;
using GALVENO.Results.Presenter;
using SyneLin.ConnectionPresenter;

namespace SyneLin.ResultsConnectionPresenter
{
	public class ResultsModelPresenter3D : PresenterBase
	{
		private readonly IPresenterManager presenterManager;

		public ResultsModelPresenter3D(IDataModel dataModel, IViewport viewport, IAnalysisModel analysisModel, IResultsData resultsData, IConnectionPresenterSetup presenterSetup)
			: base(dataModel, viewport)
		{
			presenterManager = new ConnectionPresenterManager3D(presenterSetup, viewport);
			Viewport.Add(presenterManager.GetScene());
		}

		public override IPresenterManager GetPresenterManager()
		{
			return presenterManager;
		}
	}
}
