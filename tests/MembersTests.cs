using System;
using System.Collections.Generic;
using System.IO;
using CI.DataModel;
using CI.Geometry3D;
using GALVENO.Services.Common.ServiceOne;
using GALVENO.Services.Steel.ServiceOne.Calculations.Common;
using GALVENO.StructModel.Structure;
using SyneLin.MprlService.ConversionTable;
using Xunit;

namespace Tests
{
	public class MembersTests
	{
		// The lateral-torsional buckling field of a steel check runs from its start fork on one
		// member to its end fork on the next; the restraints of the model's storage that lie on
		// the members come in as positions measured from the start fork, on the top and bottom
		// flange: a repeated restraint once for each repeat inside the field, a line restraint
		// that crosses the end fork with its begin point only, and both forks close the lists.
		[Fact]
		public void LtbFieldTakesTheMembersRestraintsFromTheStartFork()
		{
			var first = new Member1D { Id = 1, Geometry = Axis(0, 4) };
			var second = new Member1D { Id = 2, Geometry = Axis(4, 7) };
			var storage = new ContainerStorage();
			IContainer<ILTBRestraintPoint> points = storage.GetContainer<ILTBRestraintPoint>();
			points.Add(new LTBRestraintPoint { Point = new PointOnLine(first.Geometry, 0.75), RestraintOrientation = LTBRestraintOrientation.Top });
			points.Add(new LTBRestraintPoint
			{
				Point = new PointOnLine(first.Geometry, 0.125),
				RestraintOrientation = LTBRestraintOrientation.Top,
				RestraintType = LTBRestraintType.Continuous,
				RepeatN = 3,
				Distance = 1.0,
			});
			points.Add(new LTBRestraintPoint { Point = new PointOnLine(second.Geometry, 1.0) { IsRelative = false }, RestraintOrientation = LTBRestraintOrientation.Bottom });
			storage.GetContainer<ILTBRestraintLine>().Add(new LTBRestraintLine
			{
				BeginPoint = new PointOnLine(second.Geometry, 0.5) { IsRelative = false },
				EndPoint = new PointOnLine(second.Geometry, 0.5) { IsRelative = false, IsFromStart = false },
				RestraintOrientation = LTBRestraintOrientation.Both,
			});

			var field = new BucklingKK { StartBeamForkk = first, StartPosForkk = 1.0, EndBeamForkk = second, EndPosForkk = 2.0 };
			foreach (var member in new[] { first, second })
			{
				var turned = new CTurnedMember1D();
				turned.Add(member);
				field.BeamsInkk.Add(turned);
			}

			LTBFieldsFactory.CreateLTBFields(field, storage, out IList<double> top, out IList<double> bottom, out IList<Tuple<double, double>> topLines, out IList<Tuple<double, double>> bottomLines);

			Assert.Equal(new[] { 0.0, 0.5, 1.5, 2.0, 3.5, 5.0 }, Rounded(top));
			Assert.Equal(new[] { 0.0, 3.5, 4.0, 5.0 }, Rounded(bottom));
			Assert.Equal(Tuple.Create(3.5, 5.5), Tuple.Create(Math.Round(topLines[0].Item1, 9), Math.Round(topLines[0].Item2, 9)));
			Assert.Single(topLines);
			Assert.Single(bottomLines);
		}

		// The library finds an element under the other names it goes by through the conversion
		// tables its index file lists (a key and a table file a line): a regular-expression row
		// gives every name of its mask, an exact row its one name, and a name no row matches none.
		[Fact]
		public void ConversionTablesTurnANameIntoItsOtherNames()
		{
			string folder = Path.Combine(Path.GetTempPath(), "members-mprl-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(folder);
			try
			{
				File.WriteAllText(Path.Combine(folder, "Index.txt"), "EC steel.xml\nbroken\n");
				File.WriteAllText(Path.Combine(folder, "steel.xml"),
					"<?xml version=\"1.0\"?><MprlNameConversionTable><Rows>" +
					"<MprlCTRow><ExprType>RegExp</ExprType><Expression>^S(\\d+)$</Expression><Mask>S$1; S$1JR</Mask></MprlCTRow>" +
					"<MprlCTRow><ExprType>Static</ExprType><Expression>IPE 200</Expression><Mask>IPE200</Mask></MprlCTRow>" +
					"</Rows></MprlNameConversionTable>");

				IMprlConversionTablesIndex tables = MprlConversionTablesIndex.Load(Path.Combine(folder, "Index.txt"));

				IMprlNameConversionTable steel = Assert.Single(tables.Index).Value;
				Assert.True(steel.TryConvertName("S235", out string[] names));
				Assert.Equal(new[] { "S235", "S235JR" }, names);
				Assert.True(steel.TryConvertName("IPE 200", out names));
				Assert.Equal(new[] { "IPE200" }, names);
				Assert.False(steel.TryConvertName("HEA 100", out names));
				Assert.Null(names);
			}
			finally
			{
				Directory.Delete(folder, true);
			}
		}

		private static IPolyLine3D Axis(double from, double to)
		{
			return new PolyLine3D(new ISegment3D[] { new LineSegment3D(new Point3D(from, 0, 0), new Point3D(to, 0, 0)) });
		}

		private static double[] Rounded(IList<double> values)
		{
			var rounded = new double[values.Count];
			for (int i = 0; i < values.Count; i++)
			{
				rounded[i] = Math.Round(values[i], 9);
			}

			return rounded;
		}
	}
}
