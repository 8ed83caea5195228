using GALVENO.UI.Services.Concrete.ReinforcedSection;
using Xunit;

namespace Tests
{
	public class ConcreteServicesTests
	{
		// The drawing setup of a concrete section's results, as the result presenters read it.
		// By hand: a fresh setup draws the Mr points of the M-N-kappa diagram and the N-M
		// interaction diagram only. With Mr off and Ms and Mu on, Ms wins (Mr, Ms, Mu in turn).
		// The last interaction diagram can't be switched off; once N-My is on, N-M can.
		// The SIA creep graphs count as SIA graphs and as creep-and-shrinkage graphs; creep alone
		// is not an SIA graph.
		[Fact]
		public void ResultDrawingSetupPicksItsPointsDiagramsAndGraphs()
		{
			var setup = new SetupPresenter(false);
			Assert.Equal(MNKappaPoints.Mr, setup.GetMNKappaPoints());
			setup.DrawMNKappaPointsMr = false;
			setup.DrawMNKappaPointsMs = true;
			setup.DrawMNKappaPointsMu = true;
			Assert.Equal(MNKappaPoints.Ms, setup.GetMNKappaPoints());

			setup.DrawNMDiagram = false;
			Assert.True(setup.DrawNMDiagram);
			setup.DrawNMyDiagram = true;
			setup.DrawNMDiagram = false;
			Assert.False(setup.DrawNMDiagram);
			Assert.True(setup.DrawNMyDiagram);

			setup.TypeOfGraph = TypeOfPresentaionGraphs.NmSia;
			Assert.True(setup.IsSetSIAGraphs);
			Assert.True(setup.IsSetAnyCreepOrShrinkageGraphs);
			setup.TypeOfGraph = TypeOfPresentaionGraphs.Creep;
			Assert.False(setup.IsSetSIAGraphs);
			Assert.True(setup.IsSetAnyCreepOrShrinkageGraphs);
		}
	}
}
