using System.Collections.Generic;
using System.Linq;
using System.Windows;
using CI.Common.CheckMember;
using CI.DataModel;
using CI.Geometry2D;
using CI.Geometry3D;
using GALVENO.Services.Common;
using GALVENO.StructModel;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Libraries.Material.ECEN;
using GALVENO.StructModel.Structure;
using GALVENO.UI.Services.BillOfMaterial;
using Xunit;

namespace Tests
{
	public class BillOfMaterialTests
	{
		// The model's bill of material: a steel design member of two 3 m elements of a 0.2 x 0.1 m
		// section (7850 kg/m3) gives one row per section and material: 6 m, 0.02 * 6 * 7850 = 942 kg
		// and a painting surface of 2 * (0.2 + 0.1) * 6 = 3.6 m2; a concrete member of 0.3 x 0.5 m
		// over 4 m gives 0.6 m3 of concrete and no steel row.
		[Fact]
		public void BillHoldsTheMembersAmountsPerSectionAndMaterial()
		{
			var model = new StructuralModel();
			var steel = new MatSteelECEN { Name = "S 355", UnitMass = 7850 };
			var ipe = Section(1, "RECT 200x100", 0.2, 0.1, steel);
			model.ContainerStorage.GetContainer<IDesignMember>().Add(Member("B1", 0, ipe, 3, 3));
			var concrete = new MaterialConcrete { Name = "C30/37", UnitMass = 2500 };
			model.ContainerStorage.GetContainer<IDesignMember>().Add(Member("C1", 10, Section(2, "RECT 300x500", 0.3, 0.5, concrete), 4));

			var bill = new BillOfMaterial(model);

			var row = Assert.Single(bill.DesignMembersBOMSteelCss);
			Assert.Equal("S 355", row.MaterialName);
			Assert.Equal(6, row.Length, 9);
			Assert.Equal(942, row.WeightSteel, 6);
			Assert.Equal(3.6, row.PaintingSurface, 6);
			var concreteRow = Assert.Single(bill.DesignMembersBOMConcrete);
			Assert.Equal(0.6, concreteRow.VolumeConcrete, 9);
			Assert.Equal(1500, concreteRow.WeightConcrete, 6);
		}

		// A selection of two design groups, a steel member each (3 m and 4 m), gives one steel row
		// per member: the first group's rows are not listed again with the second group's.
		[Fact]
		public void TwoDesignGroupsListEachSteelRowOnce()
		{
			var model = new StructuralModel();
			var steel = new MatSteelECEN { Name = "S 355", UnitMass = 7850 };
			var section = Section(1, "RECT 200x100", 0.2, 0.1, steel);
			var first = new CompoundCheckMember1D(null);
			first.AddMember(Member("B1", 0, section, 3), null);
			var second = new CompoundCheckMember1D(null);
			second.AddMember(Member("B2", 10, section, 4), null);

			var bill = new BillOfMaterial(model, new IModelItem[] { first, second });

			Assert.Equal(new[] { "B1", "B2" }, bill.DesignMembersBOMSteel.Select(r => r.Name));
		}

		// Two design groups' summary rows hold bars of one kind (12 mm, material 1), 2 m and 3 m: the
		// summary counts 5 m, each row keeps its own length, and a second bill view of the same rows
		// (the report's and the service's) counts 5 m again.
		[Fact]
		public void SummaryOfBarsLeavesEachRowsBarsAsTheyAre()
		{
			var rows = new List<BOMRecord>
			{
				new BOMRecord { ReinfBarsList = new List<ReinfBarsLength> { new ReinfBarsLength { Diameter = 0.012, MaterialId = 1, ReinfBar = true, Length = 2, Weight = 1.8 } } },
				new BOMRecord { ReinfBarsList = new List<ReinfBarsLength> { new ReinfBarsLength { Diameter = 0.012, MaterialId = 1, ReinfBar = true, Length = 3, Weight = 2.7 } } },
			};

			var first = new BillOfMaterialVM(new List<BOMRecord>(), rows, rows, new List<BOMRecord>());
			var second = new BillOfMaterialVM(new List<BOMRecord>(), rows, rows, new List<BOMRecord>());

			Assert.Equal(5, Assert.Single(first.SummationConcrete.ReinfBarsList).Length, 9);
			Assert.Equal(2, rows[0].ReinfBarsList[0].Length, 9);
			Assert.Equal(5, Assert.Single(second.SummationConcrete.ReinfBarsList).Length, 9);
		}

		private static DesignMember Member(string name, double y, ICrossSection section, params double[] elementLengths)
		{
			var member = new Member1D { Name = name, Geometry = new PolyLine3D() };
			double x = 0;
			foreach (double length in elementLengths)
			{
				var segment = new LineSegment3D(new Point3D(x, y, 0), new Point3D(x + length, y, 0));
				member.Geometry.Add(segment);
				member.Elements1D.Add(new Element1D { Segment = segment, CrossSectionBegin = section, CrossSectionEnd = section });
				x += length;
			}

			var designMember = new DesignMember { Name = name };
			designMember.AddMember(member, null);
			return designMember;
		}

		private static CrossSection Section(int id, string name, double width, double height, IMaterial material)
		{
			var section = new CrossSection { Id = id, Name = name };
			var polyline = new PolyLine2D(new Polygon2D(new[] { new Point(-width / 2, -height / 2), new Point(width / 2, -height / 2), new Point(width / 2, height / 2), new Point(-width / 2, height / 2) }));
			polyline.Close();
			section.Components.Add(new CssComponent(new Region2D(polyline), material));
			return section;
		}
	}
}
