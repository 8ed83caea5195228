using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CI.DataModel;
using CI.Geometry3D;
using GALVENO.Services.Common.ServiceOne;
using GALVENO.Services.Steel.ServiceOne.Calculations.Common;
using GALVENO.StructModel.Structure;
using SyneLin.MprlModel;
using SyneLin.MprlModel.DataContract;
using SyneLin.MprlModel.StorageManager;
using SyneLin.MprlModel.Tables;
using SyneLin.MprlModel.Tables.Access.Xml;
using SyneLin.MprlService.Commands;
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

		// The uncoiled view dimensions a repeated restraint at each repeat, as the LTB field takes it:
		// 0.5 m from the start, three repeats 1 m apart on a 7 m member give 0.5, 1.5 and 2.5.
		[Fact]
		public void UncoiledViewDimensionsEachRepeatOfARestraint()
		{
			var member = new Member1D { Id = 1, Geometry = Axis(0, 7) };
			member.AddAttribute(new LTBRestraintPoint
			{
				Point = new PointOnLine(member.Geometry, 0.5) { IsRelative = false },
				RestraintOrientation = LTBRestraintOrientation.Top,
				RestraintType = LTBRestraintType.Continuous,
				RepeatN = 3,
				Distance = 1.0,
			});
			// DrawDimensions draws through WPF's pens, which Mono lacks: the positions it dimensions
			// are read from the step that collects them.
			var collect = typeof(GALVENO.UI.Services.ServiceOne.UncoiledView2D.Dimensioning.Member1DDimensionLines)
				.GetMethod("ProcessLTBPoints", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);
			IList<double> upper = new List<double>(), lower = new List<double>();
			collect.Invoke(null, new object[] { member.GetAttributesOfType<ILTBRestraintPoint>(), upper, lower });

			Assert.Equal(new[] { 0.5, 1.5, 2.5 }, Rounded(upper));
			Assert.Empty(lower);
		}

		// A lateral-torsional restraint where two members of a buckling length meet lies inside the
		// length (the buckling length dialog locks its cells); one at the length's own end does not.
		[Fact]
		public void LtbRestraintAtAJointOfTheLengthLiesInsideIt()
		{
			var first = new Member1D { Id = 1, Geometry = new PolyLine3D(new ISegment3D[] { new LineSegment3D(new Point3D(0, 0, 0), new Point3D(4, 0, 0)) }) { Id = 1 } };
			var second = new Member1D { Id = 2, Geometry = new PolyLine3D(new ISegment3D[] { new LineSegment3D(new Point3D(4, 0, 0), new Point3D(7, 0, 0)) }) { Id = 2 } };
			var members = new List<IMember1D> { first, second };
			var storage = new ContainerStorage();
			IContainer<ILTBRestraintPoint> points = storage.GetContainer<ILTBRestraintPoint>();
			points.Add(new LTBRestraintPoint { Point = new PointOnLine(first.Geometry, 0.0), RestraintOrientation = LTBRestraintOrientation.Both });
			Assert.False(SystemLengthHelper.CheckLTBRestrainsInsideBucklingLength(storage, BucklingDirection.LtbBottomSide, members, 0.0, 1.0, 7.0));

			points.Add(new LTBRestraintPoint { Point = new PointOnLine(first.Geometry, 1.0), RestraintOrientation = LTBRestraintOrientation.Both });
			Assert.True(SystemLengthHelper.CheckLTBRestrainsInsideBucklingLength(storage, BucklingDirection.LtbBottomSide, members, 0.0, 1.0, 7.0));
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

		// A material added to the user tables goes, when no group or table is named, into the
		// group of its material type and the table of its country code; the user tables' file is
		// written at once, and read again it gives the element under the header the command
		// returns. A steel element goes into the steel group whatever its type, and a second
		// element for the same table id joins the first one's table.
		[Fact]
		public void AnElementAddedToTheUserTablesIsStoredUnderItsKindAndCode()
		{
			string folder = Path.Combine(Path.GetTempPath(), "members-user-" + Guid.NewGuid().ToString("N"));
			string file = Path.Combine(folder, "UserMprlData.xml");
			try
			{
				StorageManager.Instance.GetStorageByType(StorageType.XAML_USER_TABLES, file);
				var command = new AddMprlElementIntoUserDBCommand();
				IMprlElementHeader concrete = command.Execute(new AddMprlElementIntoUserDBCommandArg
				{
					MprlElement = Material("C30/37", "Concrete", "ECEN", 3.3e10),
					ContainerType = TableContainerType.Concrete,
				});
				IMprlElementHeader steel = command.Execute(new AddMprlElementIntoUserDBCommandArg
				{
					MprlElement = Material("S355", "Concrete", "ECEN", 2.1e11),
					ContainerType = TableContainerType.eSteel,
					TableID = new Guid("6a1c2d6e-8c7b-4c55-9a51-3f0e4b8a2d11"),
				});
				command.Execute(new AddMprlElementIntoUserDBCommandArg
				{
					MprlElement = Material("S460", "Steel", "ECEN", 2.1e11),
					ContainerType = TableContainerType.eSteel,
					GroupName = "other",
					TableName = "other",
					TableID = steel.DatabaseTableUniqueId,
				});

				var reread = new XamlStorage { Path = file };
				reread.Load(false);
				Assert.Equal(new[] { "Concrete/ECEN/1", "#LNG093/ECEN/2" }, reread.StorageData.Tables.Select(t => t.GroupName + "/" + t.Name + "/" + t.Elements.Count));
				var stored = (MprlElementData)reread.GetElement(concrete);
				Assert.Equal("C30/37", stored.Name);
				Assert.Equal(3.3e10, stored.Data.Single(p => p.Name == "IMprlMaterial.E").Value);
				Assert.Equal(new[] { "S355", "S460" }, reread.GetTable(steel.DatabaseTableUniqueId).Select(h => h.Name));
				Assert.Equal(TableContainerType.Concrete, reread.GetTable(concrete.DatabaseTableUniqueId).Single().ElementTableType);
			}
			finally
			{
				StorageManager.Instance.CloseAll();
				if (Directory.Exists(folder))
				{
					Directory.Delete(folder, true);
				}
			}
		}

		// A bolt grade is looked up by name in the tables of the project's code: a table of another
		// code that holds the same name is passed over, and one of no code is searched too.
		[Fact]
		public void SearchByNameKeepsToTheFilteredCodesTables()
		{
			var storage = new XamlStorage();
			foreach (var code in new[] { GALVENO.CountryCode.ECEN, GALVENO.CountryCode.American, GALVENO.CountryCode.None })
			{
				var table = new MprlTable { UniqueId = Guid.NewGuid(), ContainerType = TableContainerType.Fastener, CountryCode = code };
				table.Headers.Add(new MprlElementHeader { Name = code == GALVENO.CountryCode.None ? "4.6" : "8.8", DatabaseTableUniqueId = table.UniqueId });
				storage.StorageData.Tables.Add(table);
			}
			var filter = new MprlFilter { ContainerType = TableContainerType.Fastener, CountryCodeFilter = GALVENO.CountryCode.American };

			Assert.Equal(GALVENO.CountryCode.American, storage.StorageData.Tables.Single(t => t.UniqueId == storage.SearchElement(filter, "8.8").DatabaseTableUniqueId).CountryCode);
			Assert.NotNull(storage.SearchElement(filter, "4.6"));
		}

		private static MprlElementData Material(string name, string materialType, string countryCode, double modulus)
		{
			var element = new MprlElementData { Name = name };
			element.Data.Add(new PropertyDescriptor { Name = "IMprlMaterial.MaterialType", Value = materialType, Type = "String" });
			element.Data.Add(new PropertyDescriptor { Name = "IMprlMaterial.CountryCode", Value = countryCode, Type = "String" });
			element.Data.Add(new PropertyDescriptor { Name = "IMprlMaterial.E", Value = modulus, Type = "Double" });
			return element;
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
