using System.Linq;
using CI.Common;
using GALVENO.Analysis;
using GALVENO.Concrete.SingleCheckProject;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.Services.Concrete.ServicePoint;
using GALVENO.Services.Concrete.ServicePoint.Calculations;
using GALVENO.StructModel.Loading;
using GALVENO.UI.Concrete.ServicePoint.ViewModel;
using Xunit;

namespace Tests
{
	public class ReinforcementDesignTests
	{
		// The design of a 0.3 x 0.5 m C30/37 beam's non-uniform layers under 150 kNm, as the single
		// check hands the EC2 design to a creator: two 16 mm bars don't carry it, so the design adds
		// bars to the first layers, lower and upper in turn, until the section does, keeps the areas it
		// found, and leaves the section's own reinforcement as it was. By hand (d = 0.5 - 0.038 - 0.008,
		// fcd 20 MPa, fyd 500/1.15 MPa): four lower bars with two upper ones carry 148.8 kNm, five 183.
		// The section carries its loads up to the setup's limit check value.
		[Fact]
		public void DesignAddsBarsUntilTheSectionCarriesTheLoads()
		{
			var creator = new ReinfCreatorNonUniformRect2Cut { LowerLayer1 = "2x16", UpperLayer1 = string.Empty };
			ISingleCheckSection section = Section(150e3, creator, out ConcreteCalcManagerEC2 manager);
			creator.SetDesignReinforcementFunc(manager.DesignReinforcement);

			var given = section.ReinfSection.LongReinf.Groups.ToList();
			Assert.True(creator.IsDesignAvailable);
			Assert.True(creator.StartDesign());

			Assert.True(creator.IsDesignCalculated);
			Assert.Equal(("5x16", "2x16"), (creator.LowerLayer1, creator.UpperLayer1));
			Assert.Equal(creator.GetLowerArea(), creator.LowerDesignArea, 12);
			Assert.Equal(given, section.ReinfSection.LongReinf.Groups);
			creator.CreateReinforcement(null, true);
			Assert.True(manager.DesignReinforcement(section.ReinfSection, creator));

			// Under 140 kNm with the setup's limit check value 0.9 the section must carry 155.6 kNm: five lower bars.
			creator = new ReinfCreatorNonUniformRect2Cut { LowerLayer1 = "2x16", UpperLayer1 = string.Empty };
			Section(140e3, creator, out manager);
			((GALVENO.Services.Setup.SetupValueBaseEc)((GALVENO.Services.Setup.Concrete.Ec2.ConcSetupEc2)manager.ConcreteSetup).ValuesArray[(int)GALVENO.Services.Setup.Concrete.Ec2.ConcSetupEc2.SetupValue.LimitCheckValue]).GeneralValueObject = 0.9;
			creator.SetDesignReinforcementFunc(manager.DesignReinforcement);
			Assert.True(creator.StartDesign());
			Assert.Equal("5x16", creator.LowerLayer1);
		}

		// Where no reinforcement that fits carries the loads, the design fails and the layers stay as given.
		[Fact]
		public void FailedDesignKeepsTheGivenLayers()
		{
			var creator = new ReinfCreatorNonUniformRect2Cut { LowerLayer1 = "2x16", UpperLayer1 = "2x12" };
			Section(2000e3, creator, out ConcreteCalcManagerEC2 manager);
			creator.SetDesignReinforcementFunc(manager.DesignReinforcement);

			Assert.False(creator.StartDesign());
			Assert.Equal("2x16", creator.LowerLayer1);
			Assert.Equal("2x12", creator.UpperLayer1);
		}

		// The single check's two-way slab creator (as ReinforcementCreators gives it): the main layer
		// at the cover from the upper face, the secondary one laid on it, their bars at their distance.
		[Fact]
		public void TwoWaySlabLayersLieOnEachOther()
		{
			var creator = (TwoWaySlabLayerCreatorCollection)new ReinforcementCreators().TwoWaySlabLayerCreator;
			ISingleCheckSection section = Section(0, creator, out _);
			creator.CreateDefaultLayer();
			foreach (TwoWaySlabLayerCreator layer in creator.Layers)
			{
				layer.Distance = 0.1;
			}

			creator.CreateReinforcement(null, true);

			var layers = section.ReinfSection.LongReinf.Groups.OfType<ReinfBarsGroupUniformTwoWaySlab>().ToList();
			Assert.Equal(2, layers.Count);
			double top = layers[0].Bars.Max(b => b.CentrePoint.Y);
			Assert.Equal(0.012, top - layers[1].Bars.Max(b => b.CentrePoint.Y), 9);
			Assert.Equal(3, layers[0].Bars.Count);
			Assert.Equal(0.1, System.Math.Abs(layers[0].Bars[1].CentrePoint.X - layers[0].Bars[0].CentrePoint.X), 9);
			Assert.Equal(System.Math.PI * 0.012 * 0.012 / 4 / 0.1, layers[1].AsLayer, 12);
		}

		// A layer on an edge at the section's covers (TypeCoverInx 0) lies at the section's cover of
		// that edge, not on the concrete's face.
		[Fact]
		public void EdgeLayerLiesAtTheSectionsCover()
		{
			var creator = new ReinforcementCreators().ReinfLayerOnEdgeCreator;
			ISingleCheckSection section = Section(0, creator, out _);
			section.ReinfSection.ShearReinf.Covers.Covers.Clear();
			section.ReinfSection.ShearReinf.Covers.Covers.Add(new CssEdgeCover(null, section.ReinfSection.CrossSection.Components.First().Id, 0, 0.04, EdgeCoverType.All));
			creator.CreateDefaultLayer();

			creator.CreateReinforcement(null, true);

			var bars = section.ReinfSection.LongReinf.Groups.Single().Bars;
			Assert.All(bars, b => Assert.Equal(-0.25 + 0.04 + 0.006, b.CentrePoint.Y, 9));
		}

		// The rectangle's creator gives its edges the stirrup's cover under its component's id, as
		// the edge layers and the cross-section table look the covers up.
		[Fact]
		public void RectangleCoversAreKeyedByItsComponentsId()
		{
			var creator = new ReinfCreatorSectRect2Cut { StirrupsCover = 0.04 };
			ISingleCheckSection section = Section(0, creator, out _);
			((GALVENO.StructModel.Libraries.CrossSection.CssComponent)section.ReinfSection.CrossSection.Components.First()).Id = 3;

			creator.CreateReinforcement(null, true);

			Assert.Equal(0.04, section.ReinfSection.ShearReinf.Covers.GetCssEdgeCover(3, 2));
		}

		// The non-uniform creator's end bars of a first layer lie in the stirrup's bends: on the
		// bend's inner face (16 mm from the bend's centre less the bar's 8 mm radius), not cutting into it.
		[Fact]
		public void EndBarsLieInsideTheStirrupsBends()
		{
			var creator = new ReinfCreatorNonUniformRect2Cut { LowerLayer1 = "3x16", UpperLayer1 = string.Empty, InnerDiameterOfMandrel = 0.032 };
			ISingleCheckSection section = Section(0, creator, out _);

			creator.CreateReinforcement(null, true);

			var corner = new System.Windows.Point(-0.15 + 0.038 + 0.016, -0.25 + 0.038 + 0.016);
			var end = section.ReinfSection.LongReinf.Groups.Single().Bars.OrderBy(b => b.CentrePoint.X).First();
			Assert.Equal(0.016 - 0.008, (end.CentrePoint - corner).Length, 9);
		}

		// Bar ids are unique in the section, and a copy keeps them: the bars chosen by id in the
		// upper layer of a copy are bent up, and none of the lower layer with it.
		[Fact]
		public void BarsChosenByIdAreFoundInTheirLayer()
		{
			var creator = new ReinfCreatorNonUniformRect2Cut { LowerLayer1 = "3x16", UpperLayer1 = "2x12" };
			ISingleCheckSection section = Section(0, creator, out _);
			creator.CreateReinforcement(null, true);
			IReinforcedSection copy = section.ReinfSection.Clone();
			var bentUp = new LongReinfToBentUpVM(null);
			Assert.True(bentUp.SetReinfSectionAndComponent(copy, 0, 0.0, null, null, null, null, section.CheckMember, true));
			foreach (IReinfBarBase bar in section.ReinfSection.LongReinf.Groups.SelectMany(g => g.Bars).Where(b => b.CentrePoint.Y > 0))
			{
				bentUp.BarIds.Add(bar.Id);
			}

			bentUp.CreateBentUpBars();

			var bars = copy.LongReinf.Groups.SelectMany(g => g.Bars).ToList();
			Assert.Equal(5, bars.Select(b => b.Id).Distinct().Count());
			Assert.All(bars, b => Assert.Equal(b.CentrePoint.Y > 0, b.BentUpBar));
		}

		// The design grows a first layer only while its bars, laid with the end ones in the stirrup's
		// bends (here of a 48 mm mandrel), keep the least clear distance: six 20 mm bars would fit
		// the 224 mm between the legs side by side, but not pushed inwards by the bends, so under
		// 276 kNm the upper layer grows instead.
		[Fact]
		public void DesignedLayerKeepsTheLeastClearDistance()
		{
			var creator = new ReinfCreatorNonUniformRect2Cut { LowerLayer1 = "2x20", UpperLayer1 = string.Empty, InnerDiameterOfMandrel = 0.048 };
			ISingleCheckSection section = Section(276e3, creator, out ConcreteCalcManagerEC2 manager);
			creator.SetDesignReinforcementFunc(manager.DesignReinforcement);

			Assert.True(creator.StartDesign());
			creator.CreateReinforcement(null, true);

			var lower = section.ReinfSection.LongReinf.Groups.SelectMany(g => g.Bars).Where(b => b.CentrePoint.Y < 0).OrderBy(b => b.CentrePoint.X).ToList();
			Assert.All(lower.Skip(1).Zip(lower, (b, a) => b.CentrePoint.X - a.CentrePoint.X - (a.Diameter + b.Diameter) / 2), gap => Assert.True(gap >= 0.02 - 1e-9, gap.ToString()));
		}

		private static ISingleCheckSection Section(double my, ReinfCreatorSectBase creator, out ConcreteCalcManagerEC2 manager)
		{
			var project = (SingleCheckProject)new SingleCheckModelFactory(null).CreateNewModel(null);
			ISingleCheckSection section = project.Sections.Single();
			creator.LongReinfMaterial = creator.StirrupMaterial = project.ProjectDataConcrete.DefaultReinforcementMaterial;
			Assert.True(creator.SetReinfSectionAndComponent(section.ReinfSection, 0, 0.0, null, null, null, null, section.CheckMember, true));
			((ISectionBase)section).Extremes.OfType<StandardSectionExtreme>().Single().LoadingInSection.ULSLoad.SetInternalForce(new InternalForce(0, 0, 0, 0, my, 0));
			manager = new ConcreteCalcManagerEC2(project.ConcreteSetup, null, null, new SectionSelection(project.Sections, null), project.ProjectResults, project.ProjectData, project.ProjectDataConcrete, null, true, false, false, false);
			return section;
		}
	}
}
