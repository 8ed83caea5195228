using System;
using System.Linq;
using System.Windows;
using CI.Geometry2D;
using Autodesk.AdvanceSteel.Profiles;
using PrideZa.AdvanceSteel;
using SyneLin.GeometricItems;
using SyneLin.OpenModel;
using Xunit;
using AsGeometry = Autodesk.AdvanceSteel.Geometry;
using AsModelling = Autodesk.AdvanceSteel.Modelling;

namespace Tests
{
	public class AdvanceSteelGeometryTests
	{
		/// <summary>
		/// A cold-formed profile (a class the link knows no shape of) becomes a one-component section
		/// on the centre line of its outline: from the middle of one 3 mm end edge round the corner
		/// to the middle of the other, in metres, and closed back to its start.
		/// </summary>
		[Fact]
		public void ColdFormedProfileBecomesItsCentreLine()
		{
			var profile = ProfilesManager.GetProfileType(new ProfileName("CF-L100x3"));
			profile.SectionClass = "K";
			profile.Values[ProfileType.eCommonData.kThick2] = 3;
			profile.OuterPolygon = new AsGeometry.Polyline3d(new[]
			{
				new AsGeometry.Point3d(0, 0, 0), new AsGeometry.Point3d(100, 0, 0), new AsGeometry.Point3d(100, 3, 0),
				new AsGeometry.Point3d(3, 3, 0), new AsGeometry.Point3d(3, 100, 0), new AsGeometry.Point3d(0, 100, 0),
			}, null, true, true);
			var beam = new AsModelling.StraightBeam("CF-L100x3", new AsGeometry.Point3d(0, 0, 0), new AsGeometry.Point3d(2000, 0, 0), new AsGeometry.Vector3d(0, 0, 1)) { Material = "S235" };

			var section = (SyneLin.OpenModel.CrossSection.CrossSectionComponent)new AdvanceSteelToIOM().GetCrossSection(new OpenModel(), beam);

			var outline = ((SyneLin.OpenModel.CrossSection.CssComponent)section.Components.Single()).Geometry.Outline;
			var points = new[] { outline.StartPoint }.Concat(outline.Segments.Select(s => s.EndPoint)).Select(p => (System.Math.Round(p.X, 6), System.Math.Round(p.Y, 6))).ToArray();
			Assert.Equal(new[] { (0.1, 0.0015), (0.0015, 0.0015), (0.0015, 0.1), (0.1, 0.0015) }, points);
			Assert.Equal("CF-L100x3", section.Name);
		}

		/// <summary>
		/// A round bar (class D) 20 mm wide is a circle of radius 10 mm, in the Advance Steel and the
		/// Revit link alike: its width is its diameter, as a tube's is (it was taken as the radius).
		/// </summary>
		[Fact]
		public void RoundBarIsACircleOfHalfItsWidth()
		{
			var profile = ProfilesManager.GetProfileType(new ProfileName("RD20"));
			profile.SectionClass = "D";
			profile.Values[ProfileType.eCommonData.kWidth] = 20;
			profile.Values[ProfileType.eCommonData.kHeight] = 20;
			var beam = new AsModelling.StraightBeam("RD20", new AsGeometry.Point3d(0, 0, 0), new AsGeometry.Point3d(2000, 0, 0), new AsGeometry.Vector3d(0, 0, 1)) { Material = "S235" };

			foreach (var section in new[] { new AdvanceSteelToIOM().GetCrossSection(new OpenModel(), beam), new PrideZa.RevitPlugin.RevitToIOM(CountryCode.ECEN).GetCrossSection(new OpenModel(), beam) })
				Assert.Equal(0.01, ((SyneLin.OpenModel.CrossSection.CrossSectionParameter)section).Parameters.OfType<SyneLin.OpenModel.CrossSection.ParameterDouble>().Single(p => p.Name == "R").Value, 9);
		}

		/// <summary>
		/// A compound beam's section is its first element's box (an IPE 150 x 300 on the compound's
		/// own line) in the compound's axes: the element's system takes the box to the world and the
		/// compound's inverse back. Taking the inverse gives a new matrix and leaves the element's system
		/// as it is, as the Revit link's copy of the routine reads it; turned in place, the box sat 6 m off.
		/// </summary>
		[Fact]
		public void CompoundBeamSectionIsItsElementsBoxInItsAxes()
		{
			var profile = ProfilesManager.GetProfileType(new ProfileName("IPE300"));
			profile.Values[ProfileType.eCommonData.kWidth] = 150;
			profile.Values[ProfileType.eCommonData.kHeight] = 300;
			AsGeometry.Point3d start = new AsGeometry.Point3d(0, 0, 3000), end = new AsGeometry.Point3d(5000, 0, 3000);
			var compound = new AsModelling.CompoundStraightBeam("IPE300", start, end, new AsGeometry.Vector3d(0, 0, 1)) { Material = "S235" };
			compound.Elements.Add(new AsModelling.StraightBeam("IPE300", start, end, new AsGeometry.Vector3d(0, 0, 1)));

			var section = (SyneLin.OpenModel.CrossSection.CrossSectionComponent)new AdvanceSteelToIOM().GetCrossSection(new OpenModel(), compound);

			var outline = ((SyneLin.OpenModel.CrossSection.CssComponent)section.Components.Single()).Geometry.Outline;
			var points = new[] { outline.StartPoint }.Concat(outline.Segments.Select(s => s.EndPoint)).Select(p => (System.Math.Round(p.X, 6), System.Math.Round(p.Y, 6))).ToArray();
			Assert.Equal(new[] { (-0.075, 0.15), (-0.075, -0.15), (0.075, -0.15), (0.075, 0.15), (-0.075, 0.15) }, points);
		}

		/// <summary>An outline with no two edges as long as the wall (a solid square) is no open section: no section is made.</summary>
		[Fact]
		public void SolidOutlineOfAnUnknownClassGivesNoSection()
		{
			var profile = ProfilesManager.GetProfileType(new ProfileName("CF-SQ100"));
			profile.SectionClass = "K";
			profile.Values[ProfileType.eCommonData.kThick2] = 3;
			profile.OuterPolygon = new AsGeometry.Polyline3d(new[]
			{
				new AsGeometry.Point3d(0, 0, 0), new AsGeometry.Point3d(100, 0, 0), new AsGeometry.Point3d(100, 100, 0), new AsGeometry.Point3d(0, 100, 0),
			}, null, true, true);
			var beam = new AsModelling.StraightBeam("CF-SQ100", new AsGeometry.Point3d(0, 0, 0), new AsGeometry.Point3d(2000, 0, 0), new AsGeometry.Vector3d(0, 0, 1));

			Assert.Null(new AdvanceSteelToIOM().GetCrossSection(new OpenModel(), beam));
		}

		/// <summary>
		/// A steel the host's database lacks (here "S999") is made with the links' defaults: E =
		/// 210 000 MPa (2.1e11 Pa, the value both take for an E of zero) beside fy = 275 MPa; it was
		/// 210 MPa, a thousandth of steel's modulus.
		/// </summary>
		[Fact]
		public void SteelMissingFromTheDatabaseHasSteelsModulus()
		{
			var beam = new AsModelling.StraightBeam("RD20", new AsGeometry.Point3d(0, 0, 0), new AsGeometry.Point3d(2000, 0, 0), new AsGeometry.Vector3d(0, 0, 1)) { Material = "S999" };
			OpenModel asModel = new OpenModel(), revitModel = new OpenModel();
			new AdvanceSteelToIOM().GetCrossSection(asModel, beam);
			new PrideZa.RevitPlugin.RevitToIOM(CountryCode.ECEN).GetCrossSection(revitModel, beam);

			Assert.Equal(new[] { 2.1e11, 2.1e11 }, new[] { asModel.MatSteel.Single().E, revitModel.MatSteel.Single().E });
		}

		/// <summary>
		/// A steel of the host's database that gives no E (here "S275N", fy and fu given) takes steel's
		/// 210 000 N/mm² (2.1e11 Pa) in both links, as one missing from the database does; it was 210 N/mm².
		/// Its fy and fu, given in N/mm², reach the Revit link's model in Pa.
		/// </summary>
		[Fact]
		public void SteelWithoutModulusInTheDatabaseHasSteelsModulus()
		{
			ASRepository.RepositoryFactory.GetRepository<ASDataObjects.AstorBase.Material>().Add(new ASDataObjects.AstorBase.Material() { Key = "S275N", Name = "S275N", RunName = "S275N", Fy = 275, Fu = 430, weight = 7.85e-6 });
			var beam = new AsModelling.StraightBeam("RD20", new AsGeometry.Point3d(0, 0, 0), new AsGeometry.Point3d(2000, 0, 0), new AsGeometry.Vector3d(0, 0, 1)) { Material = "S275N" };
			OpenModel asModel = new OpenModel(), revitModel = new OpenModel();
			new AdvanceSteelToIOM().GetCrossSection(asModel, beam);
			new PrideZa.RevitPlugin.RevitToIOM(CountryCode.ECEN).GetCrossSection(revitModel, beam);

			Assert.Equal(new[] { 2.1e11, 2.1e11 }, new[] { asModel.MatSteel.Single().E, revitModel.MatSteel.Single().E });
			Assert.Equal(new[] { 275e6, 430e6 }, new[] { revitModel.MatSteel.Single().fy, revitModel.MatSteel.Single().fu });
		}

		/// <summary>
		/// The concrete of an anchor's footing that the host's database gives no E takes the
		/// 210 000 N/mm² (2.1e11 Pa) that both links give a steel without E and a concrete of E = 0;
		/// it was 210 N/mm² (2.1e8 Pa).
		/// </summary>
		[Fact]
		public void FootingConcreteWithoutModulusInTheDatabaseHasTheLinksDefaultModulus()
		{
			ASRepository.RepositoryFactory.GetRepository<ASDataObjects.AstorBase.Material>().Add(new ASDataObjects.AstorBase.Material() { Key = "C16/20", Name = "C16/20", RunName = "C16/20", weight = 2.5e-6 });
			var footing = new AsModelling.FootingIsolated { Material = "C16/20", Thickness = 600, Length = 1000, Width = 1000 };
			footing.WriteToDb();
			var anchor = new AsModelling.AnchorPattern { ScrewDiameter = 20, ScrewBoltType = "HV", DrivingPassiveConstructionObject = new Autodesk.AdvanceSteel.ConstructionTypes.UserAutoConstructionObject { Drivers = { footing.ObjectId } } };
			Autodesk.AdvanceSteel.DotNetRoots.DatabaseAccess.AstorJointsCalculation.Instance.TensileStressAreas[("HV", 20)] = 245;
			OpenModel asModel = new OpenModel(), revitModel = new OpenModel();
			asModel.Connections.Add(new SyneLin.OpenModel.Connection.ConnectionData());
			revitModel.Connections.Add(new SyneLin.OpenModel.Connection.ConnectionData());
			new AdvanceSteelToIOM().AddAnchor(asModel, anchor);
			new PrideZa.RevitPlugin.RevitToIOM(CountryCode.ECEN).AddAnchor(revitModel, anchor);

			Assert.Equal(new[] { 2.1e11, 2.1e11 }, new[] { asModel.MatConcrete.Single().E, revitModel.MatConcrete.Single().E });
		}

		/// <summary>
		/// Two joint nodes of a frame, at (1000; 0; 10 000) and (10 000; 1000; 0) mm, get two ids in
		/// both links' models (as a bulk pick adds every joint's node to one model): their keys in the
		/// conversion table ran the coordinates together, both "1000010000", so they got one id.
		/// </summary>
		[Fact]
		public void NodesAtOtherPlacesWithTheSameDigitsGetOtherIds()
		{
			var asLink = new AdvanceSteelToIOM { ConversionPointIdTable = new PrideZa.LinkTools.ConversionIdTable() };
			var revitLink = new PrideZa.RevitPlugin.RevitToIOM(CountryCode.ECEN) { ConversionPointIdTable = new PrideZa.LinkTools.ConversionIdTable() };
			OpenModel asModel = new OpenModel(), revitModel = new OpenModel();
			var a = new AsGeometry.Point3d(1000, 0, 10000);
			var b = new AsGeometry.Point3d(10000, 1000, 0);

			Assert.NotEqual(asLink.AddNodeToOpenModel(a, asModel).Id, asLink.AddNodeToOpenModel(b, asModel).Id);
			Assert.NotEqual(revitLink.AddNodeToOpenModel2(a, revitModel).Id, revitLink.AddNodeToOpenModel2(b, revitModel).Id);
		}

		/// <summary>
		/// A fold's outline text as the link writes it ("A r r 0 large sweep x y", sweep 1 clockwise) is
		/// read into the region the folded plate's cut clips, and the cut region is written back
		/// (022 PolylineHelper and Geometry2DConvertor, as AddFoldedPlates joins them). A full circle of
		/// radius 1: a 270 degree clockwise arc from (1, 0) to (0, 1), whose middle is (-0.707, -0.707),
		/// and a 90 degree one back, whose middle is (0.707, 0.707); each keeps its side of its chord
		/// and its flags.
		/// </summary>
		[Fact]
		public void FoldOutlineArcsKeepTheirSideOfTheChord()
		{
			IRegion2D region = Geometry2DConvertor.Convert(PolylineHelper.RegionFromString("M 1 0 A 1 1 0 1 1 0 1 A 1 1 0 0 1 1 0"));
			Point start = region.Outline.StartPoint;
			Point end = region.Outline.Segments[0].EndPoint;
			Point large = region.Outline.Segments[0].GetPointOnSegment(ref start, 0.5);
			Point small = region.Outline.Segments[1].GetPointOnSegment(ref end, 0.5);
			string[] text = PolylineHelper.RegionToString(Geometry2DConvertor.Convert(region)).Split(' ');

			Assert.Equal(-Math.Sqrt(0.5), large.X, 9);
			Assert.Equal(-Math.Sqrt(0.5), large.Y, 9);
			Assert.Equal(Math.Sqrt(0.5), small.X, 9);
			Assert.Equal(Math.Sqrt(0.5), small.Y, 9);
			Assert.Equal(new[] { "1", "1" }, text.Skip(7).Take(2));
			Assert.Equal(new[] { "0", "1" }, text.Skip(15).Take(2));
		}
	}
}
