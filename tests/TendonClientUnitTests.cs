using System.Collections.Generic;
using System.Linq;
using CI.Common.UnitConverters;
using PlugIn.TendonClient;
using PlugIn.TendonClient.Design.Wrapper;
using PlugIn.TendonService.Main.DataContract;
using PlugIn.TendonService.Design.DataContract;
using SyneLin.Common;
using Unity;
using Xunit;

namespace Tests
{
	public class TendonClientUnitTests
	{
		private static (DiWrapperDictionary<LTBRestraintData, LTBRestraintWrapper>, LTBRestraintData, List<string>) Restraints(LTBRestraintType type)
		{
			var data = new LTBRestraintData { ID = 1, MemberID = 7, MemberLength = 6.0 };
			data.InitializeLineRestraint();
			data.RestraintType = type;
			var restraints = new DiWrapperDictionary<LTBRestraintData, LTBRestraintWrapper>(new UnityContainer(), new Dictionary<int, LTBRestraintData> { [1] = data }, "LTBLineRestraint", true);
			var changes = new List<string>();
			restraints.OnChanged += (s, e) => changes.Add(e.Action + ":" + e.IdItem);
			return (restraints, data, changes);
		}

		// A restraint's begin point entered as a length along its 6 m member is kept as a fraction of
		// the member and reported once; typing the text already shown changes nothing.
		[Fact]
		public void RestraintPositionEnteredAlongTheMemberIsKeptRelative()
		{
			var (restraints, data, changes) = Restraints(LTBRestraintType.LineRestraint);
			LTBRestraintWrapper wrapper = restraints.GetData(1);

			Assert.Null(wrapper.TrySetBeginPointAbsPosition("1.5"));
			wrapper.BeginPointAbsPosition = wrapper.BeginPointAbsPosition;

			Assert.Equal(0.25, data.BeginPointRelPosition, 12);
			Assert.Equal(new[] { "Modify:1" }, changes);
		}

		// An end point beyond the member or text that is no number is refused with the client's
		// message and leaves the restraint as it was.
		[Fact]
		public void RestraintEndPointBeyondTheMemberIsRefused()
		{
			var (restraints, data, changes) = Restraints(LTBRestraintType.LineRestraint);
			LTBRestraintWrapper wrapper = restraints.GetData(1);

			Assert.Equal("Value_out_of_range", wrapper.TrySetEndPointAbsPosition("6.5"));
			Assert.Equal("Double_number_required", wrapper.TrySetEndPointAbsPosition("six"));

			Assert.Equal(1.0, data.EndPointRelPosition);
			Assert.Empty(changes);
		}

		// With the structure's lengths shown in feet, a spacing typed in feet is stored in metres and
		// shown back in feet.
		[Fact]
		public void RestraintSpacingFollowsTheChosenLengthUnit()
		{
			var (restraints, data, _) = Restraints(LTBRestraintType.LineRestraint);
			LTBRestraintWrapper wrapper = restraints.GetData(1);
			IUnitsDataItem lengths = UnitDataControler.Instance.UnitDataObject(UnitsEnum.GL);
			Unit chosen = lengths.SelectedUnit;
			try
			{
				lengths.SelectedUnit = lengths.Units[1];
				Assert.Null(wrapper.TrySetDistance("10"));

				Assert.Equal(3.048, data.Distance, 9);
				Assert.Equal(10.0, Utilities.ParseD(wrapper.Distance), 9);
			}
			finally
			{
				lengths.SelectedUnit = chosen;
			}
		}

		// A new point restraint on a member takes the last restraint's settings and the member's
		// id and length, and goes to the service as one added item under the editor's transaction.
		[Fact]
		public void EditorAddsAPointRestraintCopiedFromTheLastOne()
		{
			var service = new PlugInFrameworkTests.ServiceRecorder();
			var editor = new TendonEditorWr(new UrService(), service);
			MainDataContract data = MainDataContract.Default;
			data.EditDataContract.CblData[7] = new Member1DData { ID = 7, Length = 4.0 };
			var last = new LTBRestraintData { ID = 1, MemberID = 3, MemberLength = 9.0 };
			last.InitializePointRestraint();
			last.RepeatN = 3;
			data.EditDataContract.LTBPointRestraints[1] = last;
			editor.InitializeData(data);

			editor.NewLTBPoint(7);

			LTBRestraintData made = data.EditDataContract.LTBPointRestraints[2];
			Assert.Equal((7, 4.0, 3), (made.MemberID, made.MemberLength, made.RepeatN));
			var written = Assert.Single(service.Written);
			Assert.Equal("ChangeMaterial", written.Item1);
			Assert.Equal(2, Assert.Single(written.Item2).Id);
		}

		// The first line (and point) restraint on a member is a new one standing on the member's
		// length, so a position along the member is taken.
		[Fact]
		public void EditorFirstRestraintsStandOnTheMembersLength()
		{
			var editor = new TendonEditorWr(new UrService(), new PlugInFrameworkTests.ServiceRecorder());
			MainDataContract data = MainDataContract.Default;
			data.EditDataContract.CblData[7] = new Member1DData { ID = 7, Length = 4.0 };
			editor.InitializeData(data);

			editor.NewLTBLine(7);

			LTBRestraintWrapper made = editor.LTBLineRestraints.Wrappers.Single();
			Assert.Null(made.TrySetBeginPointAbsPosition("1"));
			Assert.Equal((7, 4.0, 0.25), (made.MemberID, data.EditDataContract.LTBLineRestraints.Values.Single().MemberLength, data.EditDataContract.LTBLineRestraints.Values.Single().BeginPointRelPosition));

			editor.NewLTBPoint(7);
			LTBRestraintData point = data.EditDataContract.LTBPointRestraints.Values.Single();
			Assert.Equal((7, 4.0), (point.MemberID, point.MemberLength));
		}
	}
}
