using App.Actions;
using PrideZa.SMemberStore.Actions;
using PrideZa.SMemberStore.States;
using PrideZa.Structure.Presentation;
using PrideZa.Structure.Results;
using Xunit;

namespace Tests
{
	public class MemberStoreReducersTests
	{
		// A load case selected in the tree lands in the view state that the reducer returns, and
		// the results setup shows it; the earlier view state keeps its own selection and setup.
		[Fact]
		public void SelectingALoadCaseShowsItInTheNewViewState()
		{
			var view = new AppStateNotPersistent { DrawingSetup = new DrawingSetup(), ResultsDrawingSetup = new ResultsDrawingSetup() };
			var memberState = new SMemberState();
			memberState.SetAppStateNotPersistent(view);
			var action = new SelectDesignItemAction(new SelectedItem(7, SelectedItemType.LoadCase));

			AppStateNotPersistent next = MemberStateReducer.Reduce(view, action, memberState.ChangeLogger, memberState);

			Assert.Same(action.SelectedItem, next.SelectedDesignItem);
			Assert.Equal(7, next.ResultsDrawingSetup.LoadCaseId);
			Assert.Null(view.SelectedDesignItem);
			Assert.NotEqual(7, view.ResultsDrawingSetup.LoadCaseId);
		}

		// A change of the model drops the stored check results of every analysis; an action that
		// leaves the model as it is keeps them, and the earlier state keeps its own either way.
		[Fact]
		public void AChangedModelDropsTheCheckResults()
		{
			var mna = new PlasticityAnalysisResults();
			var results = new Results { CheckResults = new SMemberCheckResults { MNA = mna, LBA = new StabilityAnalysisResults(), FrameNLA = new FrameNLAAnalysisResults() } };

			Results kept = CheckResultsWriter.Reduce(results, null, null, null, new SetBusyStateAction(true), null, null, null);
			Results cleared = CheckResultsWriter.Reduce(results, null, null, null, new SetStructureModelTypeAction(PrideZa.Structure.StructureModelType.Member), null, null, null);

			Assert.Same(results, kept);
			Assert.Null(cleared.CheckResults.MNA);
			Assert.Null(cleared.CheckResults.LBA);
			Assert.Null(cleared.CheckResults.FrameNLA);
			Assert.Same(mna, results.CheckResults.MNA);
		}
	}
}
