using CI.Common;
using GALVENO.Services.Concrete.ServicePoint.Results.SIA;
using GALVENO.UI.Services.Concrete.ReinforcedSection;
using GALVENO.UI.Services.Concrete.ServicePoint.Results.SIA;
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

		// The SIA column forces report, one row per axis. By hand: a column bent about y alone has
		// a y result and no z result; the y row still shows its own imperfection and second order
		// moments and eccentricities (6, 9 kNm; 12, 18 mm), not zeros.
		[Fact]
		public void SiaColumnForcesRowKeepsItsAxisValuesWhenTheOtherAxisHasNone()
		{
			var res = new ResColumnForcesSia
			{
				LinearForce = new InternalForce(-500e3, 0, 0, 0, 40e3, 0),
				TotalDesignForce = new InternalForce(-500e3, 0, 0, 0, 55e3, 0),
				ResultDataY = new ResNominalCurvatureSia { M0 = 6e3, M2 = 9e3, Ecc0 = 0.012, Ecc2 = 0.018 },
			};
			var row = new HtmlTableResRecalcForcesColumnSiaVM(res, true);
			Assert.Equal(6e3, row.M0);
			Assert.Equal(9e3, row.M2);
			Assert.Equal(0.012, row.E0d);
			Assert.Equal(0.018, row.E2d);
		}
	}
}
