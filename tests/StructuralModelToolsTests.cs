using System;
using System.Collections.Generic;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Structure;
using StructuralModelTools;
using Xunit;

namespace Tests
{
	public class StructuralModelToolsTests
	{
		// A bar from 5 to 15 along an L-shaped path (0,0,0)-(10,0,0)-(10,10,0): the shape gains a
		// point at the path's corner (distance 10, its offsets interpolated), and the path gains the
		// bar's end on the second leg, at (10,5,0), carrying the shape point's kind.
		[Fact]
		public void RebarShapeIsLaidAlongTheParentPath()
		{
			var shape = new List<IRebarPoint3D> { new RebarPoint3D(5, 0.1, 0.2), new RebarPoint3D(15, 0.3, 0.2) { PointType = 2 } };
			var path = new List<IRebarPoint3D> { new RebarPoint3D(0, 0, 0), new RebarPoint3D(10, 0, 0), new RebarPoint3D(10, 10, 0) };
			var distances = new List<double> { 0, 10, 20 };

			Reinforcement3DOperations.MergeRebarShapeAndRebarParentElement(shape, path, distances,
				out List<IRebarPoint3D> shapeMerged, out List<IRebarPoint3D> pathMerged, out List<double> distancesMerged);

			Assert.Equal(new[] { 5.0, 10.0, 15.0 }, shapeMerged.ConvertAll(p => p.X));
			Assert.Equal(0.2, shapeMerged[1].Y, 9);
			Assert.Equal(new[] { 0.0, 10.0, 15.0 }, distancesMerged);
			Assert.Equal(pathMerged.Count, distancesMerged.Count);
			Assert.Equal(10, pathMerged[2].X, 9);
			Assert.Equal(5, pathMerged[2].Y, 9);
			Assert.Equal(2, pathMerged[2].PointType);

			// Points and distances are paired by index: a missing distance is refused.
			Assert.Throws<ArgumentException>(() => Reinforcement3DOperations.MergeRebarShapeAndRebarParentElement(
				shape, path, new List<double> { 0, 10 }, out _, out _, out _));
		}

		// A parent of one point has no segment to carry a shape point beyond it: the point stays the
		// merged path alone.
		[Fact]
		public void RebarShapeOnAOnePointParentKeepsThePoint()
		{
			var shape = new List<IRebarPoint3D> { new RebarPoint3D(0, 0.1, 0), new RebarPoint3D(5, 0.1, 0) };

			Reinforcement3DOperations.MergeRebarShapeAndRebarParentElement(shape, new List<IRebarPoint3D> { new RebarPoint3D(1, 2, 3) }, new List<double> { 0 },
				out List<IRebarPoint3D> shapeMerged, out List<IRebarPoint3D> pathMerged, out List<double> distancesMerged);

			Assert.Equal(new[] { 0.0, 5.0 }, shapeMerged.ConvertAll(p => p.X));
			Assert.Equal(1, Assert.Single(pathMerged).X);
			Assert.Equal(new[] { 0.0 }, distancesMerged);
		}

		// A T section from the section factory, 0.5 high, its flange 0.4 x 0.1 and its web 0.2 thick:
		// by hand A = 0.04 + 0.08 = 0.12, the centroid (0.04 * 0.45 + 0.08 * 0.2) / 0.12 above the
		// bottom, I about the horizontal axis through it 0.0083 / 3 (the parts' own I plus their
		// Steiner terms) and about the web's axis 0.1 * 0.4^3 / 12 + 0.4 * 0.2^3 / 12 = 0.0008.
		[Fact]
		public void FactoryTeeSectionHasHandAreaAndSecondMoments()
		{
			ICrossSection css = new CssFactory(null).CreateTShapeCSS(0.5, 0.4, 0.1, 0.2, null, "T");

			Assert.Equal(CrossSectionType.BeamTShape, css.CrossSectionType);
			Assert.Equal(0.12, css.CssCharact.A, 9);
			Assert.Equal(0.034 / 0.12, css.CssCharact.Cgy, 9);
			Assert.Equal(0.0083 / 3, css.CssCharact.I1, 9);
			Assert.Equal(0.0008, css.CssCharact.I2, 9);
		}

		// Two open-model members that cross mid-span get their connection point's node at the
		// crossing: the point is added to the model and each member's element is split there, also in
		// the model's file.
		[Fact]
		public void ConnectionPointGetsNodeWhereMembersCross()
		{
			var model = new SyneLin.OpenModel.OpenModel();
			var connection = new SyneLin.OpenModel.Connection.ConnectionPoint { Id = 1 };
			var members = new List<SyneLin.OpenModel.Model.Member1D>();
			var css = new SyneLin.OpenModel.CrossSection.CrossSectionParameter { Id = 1, Name = "IPE200" };
			model.AddObject(css);
			double[][] ends = { new double[] { 0, 0, 2, 0 }, new double[] { 1, -1, 1, 1 } };
			for (int i = 0; i < 2; i++)
			{
				var start = new SyneLin.OpenModel.Geometry3D.Point3D { Id = 2 * i + 1, X = ends[i][0], Y = ends[i][1] };
				var end = new SyneLin.OpenModel.Geometry3D.Point3D { Id = 2 * i + 2, X = ends[i][2], Y = ends[i][3] };
				var segment = new SyneLin.OpenModel.Geometry3D.LineSegment3D { Id = i + 1, StartPoint = new SyneLin.OpenModel.ReferenceElement(start), EndPoint = new SyneLin.OpenModel.ReferenceElement(end) };
				var element = new SyneLin.OpenModel.Model.Element1D { Id = i + 1, Segment = new SyneLin.OpenModel.ReferenceElement(segment),
					CrossSectionBegin = new SyneLin.OpenModel.ReferenceElement(css), CrossSectionEnd = new SyneLin.OpenModel.ReferenceElement(css) };
				var member = new SyneLin.OpenModel.Model.Member1D { Id = i + 1 };
				member.Elements1D.Add(new SyneLin.OpenModel.ReferenceElement(element));
				foreach (SyneLin.OpenModel.OpenElementId item in new SyneLin.OpenModel.OpenElementId[] { start, end, segment, element, member })
					model.AddObject(item);
				members.Add(member);
				connection.ConnectedMembers.Add(new SyneLin.OpenModel.Connection.ConnectedMember { Id = i + 1, MemberId = new SyneLin.OpenModel.ReferenceElement(member) });
			}

			StructuralModelTools.Creator.OpenModelGeomOperation.GetConnectionPoint(connection, model);

			var node = Assert.IsType<SyneLin.OpenModel.Geometry3D.Point3D>(connection.Node.Element);
			Assert.Equal(1, node.X, 9);
			Assert.Equal(0, node.Y, 9);
			Assert.Contains(node, model.Point3D);
			foreach (var member in members)
			{
				Assert.Equal(2, member.Elements1D.Count);
				var first = (SyneLin.OpenModel.Geometry3D.LineSegment3D)((SyneLin.OpenModel.Model.Element1D)member.Elements1D[0].Element).Segment.Element;
				var second = (SyneLin.OpenModel.Geometry3D.LineSegment3D)((SyneLin.OpenModel.Model.Element1D)member.Elements1D[1].Element).Segment.Element;
				Assert.Same(node, first.EndPoint.Element);
				Assert.Same(node, second.StartPoint.Element);
			}

			// Written and read back, each element still finds its segment (the split halves' ids are given after they are referred to).
			var read = (SyneLin.OpenModel.OpenModel)new System.Xml.Serialization.XmlSerializer(typeof(SyneLin.OpenModel.OpenModel)).Deserialize(new System.IO.StringReader(model.ToXmlString()));
			Assert.All(read.Element1D, e => Assert.NotNull(read.GetItem(e.Segment)));
		}

		// Members that cross in pairs but not in one point give the connection no node.
		[Fact]
		public void ConnectionPointOfMembersNotMeetingInOnePointGetsNoNode()
		{
			var model = new SyneLin.OpenModel.OpenModel();
			var connection = new SyneLin.OpenModel.Connection.ConnectionPoint { Id = 1 };
			double[][] ends = { new double[] { 0, 0, 2, 0 }, new double[] { 1, -1, 1, 2 }, new double[] { 0, 1, 2, 1 } };
			for (int i = 0; i < 3; i++)
			{
				var start = new SyneLin.OpenModel.Geometry3D.Point3D { Id = 2 * i + 1, X = ends[i][0], Y = ends[i][1] };
				var end = new SyneLin.OpenModel.Geometry3D.Point3D { Id = 2 * i + 2, X = ends[i][2], Y = ends[i][3] };
				var segment = new SyneLin.OpenModel.Geometry3D.LineSegment3D { Id = i + 1, StartPoint = new SyneLin.OpenModel.ReferenceElement(start), EndPoint = new SyneLin.OpenModel.ReferenceElement(end) };
				var element = new SyneLin.OpenModel.Model.Element1D { Id = i + 1, Segment = new SyneLin.OpenModel.ReferenceElement(segment) };
				var member = new SyneLin.OpenModel.Model.Member1D { Id = i + 1 };
				member.Elements1D.Add(new SyneLin.OpenModel.ReferenceElement(element));
				foreach (SyneLin.OpenModel.OpenElementId item in new SyneLin.OpenModel.OpenElementId[] { start, end, segment, element, member })
					model.AddObject(item);
				connection.ConnectedMembers.Add(new SyneLin.OpenModel.Connection.ConnectedMember { Id = i + 1, MemberId = new SyneLin.OpenModel.ReferenceElement(member) });
			}

			StructuralModelTools.Creator.OpenModelGeomOperation.GetConnectionPoint(connection, model);

			Assert.Null(connection.Node);
			Assert.Equal(6, model.Point3D.Count);
		}

		// A member of two elements, its segments numbered apart from its elements (5 and 6 for
		// elements 1 and 2), crossed by another at (1,0): its two elements' shared end is not the
		// node (they are one member's), the crossing is, and the first element is split there.
		[Fact]
		public void ConnectionPointSkipsPairsOfOneMemberWhateverTheirSegmentsIds()
		{
			var model = new SyneLin.OpenModel.OpenModel();
			var connection = new SyneLin.OpenModel.Connection.ConnectionPoint { Id = 1 };
			var css = new SyneLin.OpenModel.CrossSection.CrossSectionParameter { Id = 1 };
			var members = new[] { new SyneLin.OpenModel.Model.Member1D { Id = 1 }, new SyneLin.OpenModel.Model.Member1D { Id = 2 } };
			double[][] ends = { new double[] { 0, 0, 2, 0 }, new double[] { 2, 0, 4, 0 }, new double[] { 1, -1, 1, 1 } };
			SyneLin.OpenModel.Geometry3D.Point3D last = null;
			for (int i = 0; i < 3; i++)
			{
				var start = i == 1 ? last : new SyneLin.OpenModel.Geometry3D.Point3D { Id = 2 * i + 1, X = ends[i][0], Y = ends[i][1] };
				last = new SyneLin.OpenModel.Geometry3D.Point3D { Id = 2 * i + 2, X = ends[i][2], Y = ends[i][3] };
				var segment = new SyneLin.OpenModel.Geometry3D.LineSegment3D { Id = i + 5, StartPoint = new SyneLin.OpenModel.ReferenceElement(start), EndPoint = new SyneLin.OpenModel.ReferenceElement(last) };
				var element = new SyneLin.OpenModel.Model.Element1D { Id = i + 1, Segment = new SyneLin.OpenModel.ReferenceElement(segment),
					CrossSectionBegin = new SyneLin.OpenModel.ReferenceElement(css), CrossSectionEnd = new SyneLin.OpenModel.ReferenceElement(css) };
				members[i / 2].Elements1D.Add(new SyneLin.OpenModel.ReferenceElement(element));
				foreach (SyneLin.OpenModel.OpenElementId item in new SyneLin.OpenModel.OpenElementId[] { i == 1 ? null : start, last, segment, element })
					if (item != null) model.AddObject(item);
			}
			foreach (var member in members)
				connection.ConnectedMembers.Add(new SyneLin.OpenModel.Connection.ConnectedMember { Id = member.Id, MemberId = new SyneLin.OpenModel.ReferenceElement(member) });

			StructuralModelTools.Creator.OpenModelGeomOperation.GetConnectionPoint(connection, model);

			var node = Assert.IsType<SyneLin.OpenModel.Geometry3D.Point3D>(connection.Node?.Element);
			Assert.Equal(1, node.X, 9);
			Assert.Equal(0, node.Y, 9);
			Assert.Equal(3, members[0].Elements1D.Count);
		}

		// A section drawn as a free outline (a T, flange 0.6 x 0.1, web 0.2, 0.5 high) takes the
		// kind of a parametric T master: it becomes a ShapeT of the measured dimensions, whose
		// outline gives the hand area b * tf + tw * (h - tf).
		[Fact]
		public void GeneralCssBecomesParametricTee()
		{
			var master = new CrossSection();
			master.Components.Add(new CssComponent(new CI.Geometry2D.ShapeT(0.3, 0.4, 0.05, 0.1), null));
			var outline = new CI.Geometry2D.Polygon2D(new[] { new System.Windows.Point(-0.1, 0), new System.Windows.Point(0.1, 0), new System.Windows.Point(0.1, 0.4),
				new System.Windows.Point(0.3, 0.4), new System.Windows.Point(0.3, 0.5), new System.Windows.Point(-0.3, 0.5), new System.Windows.Point(-0.3, 0.4), new System.Windows.Point(-0.1, 0.4), new System.Windows.Point(-0.1, 0) });
			var slave = new CrossSection();
			slave.Components.Add(new CssComponent(new CI.Geometry2D.Region2D(new CI.Geometry2D.PolyLine2D(outline)), null));

			StructuralModelOperations.ConvertGeneralCss(master, slave);

			var tee = Assert.IsType<CI.Geometry2D.ShapeT>(slave.Components.Items[0].Geometry);
			Assert.Equal(0.6, tee.Width, 9);
			Assert.Equal(0.5, tee.Height, 9);
			Assert.Equal(0.1, tee.TopFlangeWidth, 9);
			Assert.Equal(0.2, tee.WallWidth, 9);
			Assert.Equal(CrossSectionType.OneComponentCss, slave.CrossSectionType);
			Assert.Equal(0.6 * 0.1 + 0.2 * 0.4, slave.CssCharact.A, 9);
		}

		// A free hollow rectangle typed as one outline, 0.4 x 0.6, its outer loop back to its first corner
		// and its inner loop back to its first corner (ten points), made parametric after a hollow master:
		// its discretized outline ends on its start point, the eleven points the conversion reads a hollow
		// rectangle by, and it keeps each wall (bottom 0.05, top 0.04, left 0.02, right 0.03) and the hand
		// area 0.4 * 0.6 - 0.35 * 0.51 (the outline gave ten points and stayed a general section).
		[Fact]
		public void GeneralCssBecomesParametricHollowRectangle()
		{
			var master = new CrossSection();
			master.Components.Add(new CssComponent(new CI.Geometry2D.Rectangle2DHollow(0.3, 0.5, 0.02, 0.02, 0.02, 0.02), null));
			var outline = new CI.Geometry2D.PolyLine2D(new CI.Geometry2D.Polygon2D(new[] { new System.Windows.Point(-0.2, -0.3), new System.Windows.Point(0.2, -0.3), new System.Windows.Point(0.2, 0.3), new System.Windows.Point(-0.2, 0.3), new System.Windows.Point(-0.2, -0.3),
				new System.Windows.Point(-0.18, -0.25), new System.Windows.Point(-0.18, 0.26), new System.Windows.Point(0.17, 0.26), new System.Windows.Point(0.17, -0.25), new System.Windows.Point(-0.18, -0.25) }));
			outline.Close();
			var slave = new CrossSection();
			slave.Components.Add(new CssComponent(new CI.Geometry2D.Region2D(outline), null));

			StructuralModelOperations.ConvertGeneralCss(master, slave);

			var hollow = Assert.IsType<CI.Geometry2D.Rectangle2DHollow>(slave.Components.Items[0].Geometry);
			Assert.Equal(0.05, hollow.Tb, 9);
			Assert.Equal(0.04, hollow.Tt, 9);
			Assert.Equal(0.02, hollow.Tl, 9);
			Assert.Equal(0.03, hollow.Tr, 9);
			Assert.Equal(0.4 * 0.6 - 0.35 * 0.51, slave.CssCharact.A, 9);
		}

		// A free 0.3 x 0.5 rectangle made parametric after a column's rectangle stays a column's
		// (compression member's) rectangle of the measured size; it became a slab's strip.
		[Fact]
		public void GeneralCssBecomesParametricColumnRectangle()
		{
			var master = new CrossSection();
			master.Components.Add(new CssComponent(new CI.Geometry2D.Rectangle2DCompressionMember(true), null));
			var outline = new CI.Geometry2D.Polygon2D(new[] { new System.Windows.Point(-0.15, 0), new System.Windows.Point(0.15, 0), new System.Windows.Point(0.15, 0.5), new System.Windows.Point(-0.15, 0.5) });
			var slave = new CrossSection();
			slave.Components.Add(new CssComponent(new CI.Geometry2D.Region2D(new CI.Geometry2D.PolyLine2D(outline)), null));

			StructuralModelOperations.ConvertGeneralCss(master, slave);

			var column = Assert.IsType<CI.Geometry2D.Rectangle2DCompressionMember>(slave.Components.Items[0].Geometry);
			Assert.Equal(0.3, column.Width, 9);
			Assert.Equal(0.5, column.Height, 9);
		}

		// A free trapezoid 0.5 high, 0.2 wide at its top and 0.4 at its bottom, made parametric
		// after a trapezoid master: its edges are found by their level to the centimetre, as in
		// the other shapes, so it keeps both widths and the hand area (0.2 + 0.4) / 2 * 0.5.
		[Fact]
		public void GeneralCssBecomesParametricTrapezoid()
		{
			var master = new CrossSection();
			master.Components.Add(new CssComponent(new CI.Geometry2D.Trapezoid1(0.6, 0.3, 0.5), null));
			var outline = new CI.Geometry2D.Polygon2D(new[] { new System.Windows.Point(-0.2, 0), new System.Windows.Point(0.2, 0), new System.Windows.Point(0.1, 0.5), new System.Windows.Point(-0.1, 0.5) });
			var slave = new CrossSection();
			slave.Components.Add(new CssComponent(new CI.Geometry2D.Region2D(new CI.Geometry2D.PolyLine2D(outline)), null));

			StructuralModelOperations.ConvertGeneralCss(master, slave);

			var trapezoid = Assert.IsType<CI.Geometry2D.Trapezoid1>(slave.Components.Items[0].Geometry);
			Assert.Equal(0.2, trapezoid.B1, 9);
			Assert.Equal(0.4, trapezoid.B2, 9);
			Assert.Equal(0.15, slave.CssCharact.A, 9);
		}

		// A free Z in metres, 0.3 high, web 0.01, top flange 0.1 x 0.03 out to the left, bottom
		// flange 0.12 x 0.02 out to the right, made parametric after a Z master, and its mirror after
		// an S master: the flanges' ends are found by their X to the centimetre, as in the other
		// shapes, so each keeps its web parts (0.28 above the bottom flange, 0.27 below the top one)
		// and the hand area 0.1 * 0.03 + 0.12 * 0.02 + 0.01 * 0.25 (X was rounded to whole metres,
		// every point lay on both faces and the parts came back 0).
		[Fact]
		public void GeneralCssBecomesParametricZAndS()
		{
			var corners = new[] { new System.Windows.Point(-0.005, 0), new System.Windows.Point(-0.005, 0.27), new System.Windows.Point(-0.095, 0.27), new System.Windows.Point(-0.095, 0.3),
				new System.Windows.Point(0.005, 0.3), new System.Windows.Point(0.005, 0.02), new System.Windows.Point(0.115, 0.02), new System.Windows.Point(0.115, 0) };
			foreach (bool mirrored in new[] { false, true })
			{
				var master = new CrossSection();
				master.Components.Add(new CssComponent(mirrored ? new CI.Geometry2D.ShapeS(0.2, 0.1, 0.1, 0.01, 0.19, 0.19) : (CI.Geometry2D.Region2D)new CI.Geometry2D.ShapeZ(0.2, 0.1, 0.1, 0.01, 0.19, 0.19), null));
				var outline = new CI.Geometry2D.Polygon2D(Array.ConvertAll(corners, p => new System.Windows.Point(mirrored ? -p.X : p.X, p.Y)));
				var slave = new CrossSection();
				slave.Components.Add(new CssComponent(new CI.Geometry2D.Region2D(new CI.Geometry2D.PolyLine2D(outline)), null));

				StructuralModelOperations.ConvertGeneralCss(master, slave);

				var geometry = slave.Components.Items[0].Geometry;
				double[] dimensions = mirrored
					? new[] { Assert.IsType<CI.Geometry2D.ShapeS>(geometry).TopWidth, ((CI.Geometry2D.ShapeS)geometry).BottomWidth, ((CI.Geometry2D.ShapeS)geometry).WebThickness, ((CI.Geometry2D.ShapeS)geometry).UpperPart, ((CI.Geometry2D.ShapeS)geometry).LowerPart }
					: new[] { Assert.IsType<CI.Geometry2D.ShapeZ>(geometry).TopWidth, ((CI.Geometry2D.ShapeZ)geometry).BottomWidth, ((CI.Geometry2D.ShapeZ)geometry).WebThickness, ((CI.Geometry2D.ShapeZ)geometry).UpperPart, ((CI.Geometry2D.ShapeZ)geometry).LowerPart };
				Assert.Equal(new[] { 0.1, 0.12, 0.01, 0.28, 0.27 }, Array.ConvertAll(dimensions, d => Math.Round(d, 9)));
				Assert.Equal(0.0079, slave.CssCharact.A, 9);
			}
		}

		// A free double T with widened walls, 0.5 high, its flange 1.0 x 0.1, each wall 0.1 thick at
		// its foot (0.4 apart there) and 0.02 wider on both faces over its upper 0.15, made parametric
		// after a TT1 master: the walls' overhang is measured on the right wall, from its foot to its
		// widest point, so the shape keeps the walls (0.36 apart above) and the hand area
		// 0.1 + 2 * (0.12 * 0.25 + 0.14 * 0.15) (it was measured from the left wall's foot, 0.62, and
		// the walls came out a negative distance apart).
		[Fact]
		public void GeneralCssBecomesParametricDoubleTeeWithWidenedWalls()
		{
			var master = new CrossSection();
			master.Components.Add(new CssComponent(new CI.Geometry2D.ShapeTT1(0.8, 0.4, 0.1, 0.5, 0.1, 0.01, 0.3), null));
			var outline = new CI.Geometry2D.Polygon2D(new[] { new System.Windows.Point(-0.3, 0), new System.Windows.Point(-0.2, 0), new System.Windows.Point(-0.18, 0.25), new System.Windows.Point(-0.18, 0.4),
				new System.Windows.Point(0.18, 0.4), new System.Windows.Point(0.18, 0.25), new System.Windows.Point(0.2, 0), new System.Windows.Point(0.3, 0), new System.Windows.Point(0.32, 0.25), new System.Windows.Point(0.32, 0.4),
				new System.Windows.Point(0.5, 0.4), new System.Windows.Point(0.5, 0.5), new System.Windows.Point(-0.5, 0.5), new System.Windows.Point(-0.5, 0.4), new System.Windows.Point(-0.32, 0.4), new System.Windows.Point(-0.32, 0.25) });
			var slave = new CrossSection();
			slave.Components.Add(new CssComponent(new CI.Geometry2D.Region2D(new CI.Geometry2D.PolyLine2D(outline)), null));

			StructuralModelOperations.ConvertGeneralCss(master, slave);

			var tt = Assert.IsType<CI.Geometry2D.ShapeTT1>(slave.Components.Items[0].Geometry);
			Assert.Equal(0.02, tt.Overhang, 9);
			Assert.Equal(0.36, tt.WallSpace, 9);
			Assert.Equal(0.1, tt.WallWidth, 9);
			Assert.Equal(0.15, tt.WallHeight, 9);
			Assert.Equal(0.202, slave.CssCharact.A, 9);
		}

		// The XML import reads its definition file: a property's name and its enumeration's
		// display names by the property's id; a property that is not defined gives the default.
		[Fact]
		public void XmlImportReadsDefinitionProperties()
		{
			System.Xml.Linq.XNamespace ns = "urn:def";
			var def = System.Xml.Linq.XElement.Parse("<item xmlns='urn:def' ideString='beam'><childProperty id='7' name='Section'>"
				+ "<simpleTypeRef><member value='1' displayName='Rect'/><member value='2' displayName='Tee'/></simpleTypeRef></childProperty></item>");

			Assert.Equal("Section", XMLImportTools.GetPropertyName("x", ns, def, "7"));
			Assert.Equal("x", XMLImportTools.GetPropertyName("x", ns, def, "8"));
			var names = XMLImportTools.GetEnumNames(ns, def, "7");
			Assert.Equal("Rect", names[1]);
			Assert.Equal("Tee", names[2]);
			Assert.Null(XMLImportTools.GetEnumNames(ns, def, "8"));
			Assert.Same(def, XMLImportTools.GetContainerDef(ns, new System.Xml.Linq.XElement("root", def), "beam"));
		}

		// The XML import's header reads carry on where a part is missing: a node without a header
		// gives an empty text, a comment among the header's names is passed over, and a haunch
		// whose parts have no name gives -1 (each threw, and the import stopped).
		[Fact]
		public void XmlImportHeaderReadsPassOverMissingParts()
		{
			System.Xml.Linq.XNamespace ns = "urn:h";
			Assert.Equal(string.Empty, XMLImportTools.GetHeaderString(ns, System.Xml.Linq.XElement.Parse("<beam xmlns='urn:h'/>"), "STD-x", "X"));
			var beam = System.Xml.Linq.XElement.Parse("<beam xmlns='urn:h'><header><name><!-- axes --><e lID='STD-x'>name axis</e></name></header></beam>");
			Assert.Equal("X axis", XMLImportTools.GetHeaderString(ns, beam, "STD-x", "X"));
			var haunch = System.Xml.Linq.XElement.Parse("<haunch xmlns='urn:h'><name/><listItem/></haunch>");
			Assert.Equal(-1, XMLImportTools.GetReferenceMemberId(haunch, null, "2"));
		}
			// A member's reinforced regions: a stirrup run at 2..6 m of an 8 m member becomes
		// 0.25..0.75 of it, and where it meets a bar run over the member's second half the
		// reinforcement overlaps at 0.5..0.75.
		[Fact]
		public void RegionsAlongMemberAreMadeRelativeAndMerged()
		{
			var stirrups = new Reinforcement3DOperations.ReinforcedSectionRegionRebarStirrups();
			stirrups.SetData(false, 6.0, 2.0);
			stirrups.SetIncreasing();
			stirrups.SetRelative(8.0);
			Assert.Equal(0.25, stirrups.StartPosition, 9);
			Assert.Equal(0.75, stirrups.EndPosition, 9);

			var bars = new Reinforcement3DOperations.ReinforcedSectionRegionRebarSingle();
			bars.SetData(true, 0.5, 1.0);
			var both = stirrups.MergeWithExisting(bars);
			Assert.True(both.Relative);
			Assert.Equal(0.5, both.StartPosition, 9);
			Assert.Equal(0.75, both.EndPosition, 9);

			var end = new Reinforcement3DOperations.ReinforcedSectionRegionPosition(0, 0.0, null);
			end.SetEndPosition(both);
			Assert.Equal(0.75, end.Position, 9);
			Assert.Same(both, end.Parent);
			Assert.True(end.IsEndPosition());
			Assert.False(end.IsStartPosition());
		}

		// Regions that only touch share nothing, and a relative region can't be merged with an
		// absolute one.
		[Fact]
		public void RegionMergeRefusesTouchingAndMixedRegions()
		{
			var first = new Reinforcement3DOperations.ReinforcedSectionRegionBase(false, 0.0, 2.0);
			Assert.Null(first.MergeWithExisting(new Reinforcement3DOperations.ReinforcedSectionRegionBase(false, 2.0, 5.0)));
			Assert.Throws<InvalidOperationException>(() => first.MergeWithExisting(new Reinforcement3DOperations.ReinforcedSectionRegionBase(true, 0.0, 0.5)));
		}
	}
}
