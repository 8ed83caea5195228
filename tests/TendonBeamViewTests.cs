using System.Linq;
using System.Windows;
using CI.Geometry2D;
using CI.Geometry3D;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Structure;
using GALVENO.UI.Services.Prestress;
using Xunit;

namespace Tests
{
	public class TendonBeamViewTests
	{
		// Beam view job: the tendon designer decomposes a member into its elements along it and the
		// edges of its section seen in the chosen projection (the second element starting where the
		// first ends, each with its eccentricities). A round section of radius 0.25 made of
		// two half-circle arcs shows its top and bottom (the arcs' bulge).
		[Fact]
		public void RoundSectionShowsItsTopAndBottomAsEdges()
		{
			var outline = new PolyLine2D { StartPoint = new Point(0.25, 0) };
			outline.Segments.Add(new CircularArcSegment2D(new Point(-0.25, 0), new Point(0, 0.25)));
			outline.Segments.Add(new CircularArcSegment2D(new Point(0.25, 0), new Point(0, -0.25)));
			var section = new CrossSection();
			section.Components.Add(new CssComponent(new Region2D(outline), new MaterialConcrete()));

			var member = new Member1D { Name = "B1", Geometry = new PolyLine3D(new[] { new LineSegment3D(new Point3D(0, 0, 0), new Point3D(4, 0, 0)), new LineSegment3D(new Point3D(4, 0, 0), new Point3D(6, 0, 0)) }) };
			member.Elements1D.Add(new Element1D { CrossSectionBegin = section, CrossSectionEnd = section, EccentricityBeginZ = 0.1, EccentricityEndZ = 0.05 });
			member.Elements1D.Add(new Element1D { CrossSectionBegin = section, CrossSectionEnd = section });

			var elements = MemberDecomposer.GetElements(member, Projection2D.ZY, null, true, 0.0).ElementData;
			var data = elements[0];

			Assert.Equal(0.0, data.StartPoint, 9);
			Assert.Equal(4.0, data.Length, 9);
			Assert.Equal(0.1, data.ExcentricityStart, 9);
			Assert.Equal(0.05, data.ExcentricityEnd, 9);
			Assert.Equal(4.0, elements[1].StartPoint, 9);
			var edges = data.Edges.Select(e => System.Math.Round(e, 9)).ToList();
			Assert.Contains(-0.25, edges);
			Assert.Contains(0.25, edges);
		}

		// A section whose soffit is a parabolic arc sagging through its point 0.1 below its ends shows
		// the sag's lowest point as an edge.
		[Fact]
		public void ParabolicSoffitShowsItsLowestPointAsAnEdge()
		{
			var outline = new PolyLine2D { StartPoint = new Point(-0.5, 0.2) };
			outline.Segments.Add(new LineSegment2D(new Point(-0.5, -0.2)));
			outline.Segments.Add(new ParabolicArcSegment2D(new Point(0.5, -0.2), new Point(0, -0.3)));
			outline.Segments.Add(new LineSegment2D(new Point(0.5, 0.2)));
			outline.Segments.Add(new LineSegment2D(new Point(-0.5, 0.2)));
			var section = new CrossSection();
			section.Components.Add(new CssComponent(new Region2D(outline), new MaterialConcrete()));

			var member = new Member1D { Name = "B1", Geometry = new PolyLine3D(new[] { new LineSegment3D(new Point3D(0, 0, 0), new Point3D(6, 0, 0)) }) };
			member.Elements1D.Add(new Element1D { CrossSectionBegin = section });

			var data = MemberDecomposer.GetElements(member, Projection2D.ZY, null, true, 0.0).ElementData.Single();

			var edges = data.Edges.Select(e => System.Math.Round(e, 9)).ToList();
			Assert.Contains(-0.3, edges);
			Assert.Contains(-0.2, edges);
		}

		// A half-round section (flat side down, radius 0.25) drawn turned by a quarter turn shows its
		// curved side to the left: its edges are its flat side's ends, top and bottom, and nothing at
		// the flat side's height.
		[Fact]
		public void TurnedHalfRoundSectionShowsOnlyItsTurnedEdges()
		{
			var outline = new PolyLine2D { StartPoint = new Point(0.25, 0) };
			outline.Segments.Add(new CircularArcSegment2D(new Point(-0.25, 0), new Point(0, 0.25)));
			outline.Segments.Add(new LineSegment2D(new Point(0.25, 0)));
			var section = new CrossSection();
			section.Components.Add(new CssComponent(new Region2D(outline), new MaterialConcrete()));

			var member = new Member1D { Name = "B1", Geometry = new PolyLine3D(new[] { new LineSegment3D(new Point3D(0, 0, 0), new Point3D(6, 0, 0)) }) };
			member.Elements1D.Add(new Element1D { CrossSectionBegin = section });

			var data = MemberDecomposer.GetElements(member, Projection2D.ZY, null, true, System.Math.PI / 2.0).ElementData.Single();

			Assert.Equal(new[] { -0.25, 0.25 }, data.Edges.Select(e => System.Math.Round(e, 9)));
		}
	}
}
