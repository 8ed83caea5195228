using System.Linq;
using GALVENO.Concrete.SingleCheckProject;
using GALVENO.Services.Concrete.ServicePoint;
using GALVENO.Services.MemberData.Concrete;
using GALVENO.Services.MemberData.Concrete.Ec2;
using GALVENO.UI.Concrete.ServicePoint.AddData;
using Xunit;

namespace Tests
{
	public class ConcreteMemberDataTests
	{
		// The beam and column editors of the EN single check edit the data of the section's own span
		// of the member: what they change is the member's, and a copy asked for (of a span or of the member's data, as
		// the member's editor takes) stays apart.
		[Fact]
		public void EditorsEditTheSpanOfTheSection()
		{
			var memberData = new ConcreteMemberDataEc2();
			memberData.BeamDataList.Add(new BeamDataEc2 { Ln = 4.0 });
			memberData.BeamDataList.Add(new BeamDataEc2 { Ln = 5.0, TypeOfSupportRight = TypeOfSupportConditions.Cantilever });
			memberData.ColumnDataList.Add(new ColumnDataEc2());
			memberData.ColumnDataList.Add(new ColumnDataEc2 { FEML0Y = 3.2 });

			var beamEditor = new BeamDataEc2Advanced(null, memberData, 1, null, null);
			beamEditor.BeamData.Ln = 6.0;
			var columnEditor = new ColumnDataEc2Advanced(null, memberData, 1, null, null);

			Assert.Equal(6.0, memberData.BeamDataList[1].Ln);
			Assert.Equal(TypeOfSupportConditions.Cantilever, beamEditor.BeamData.TypeOfSupportRight);
			Assert.Equal(3.2, columnEditor.ColumnData.FEML0Y);
			var copy = (BeamDataEc2)memberData.GetBeamData(1, true);
			copy.Ln = 7.0;
			Assert.Equal(6.0, memberData.BeamDataList[1].Ln);
			var edited = (ConcreteMemberDataEc2)memberData.Clone();
			new BeamDataEc2Advanced(null, edited, 1, null, null).BeamData.Ln = 8.0;
			Assert.Equal(6.0, memberData.BeamDataList[1].Ln);
		}

		// The calculation setup's view shows the checks of the slab type chosen in the member data.
		[Fact]
		public void CalculationSetupFollowsTheSlabTypeOfTheMember()
		{
			var memberData = new ConcreteMemberDataEc2();
			memberData.TwoWaySlabType = GALVENO.StructModel.Structure.TwoWaySlabType.Flat;

			Assert.Equal(GALVENO.StructModel.Structure.TwoWaySlabType.Flat, memberData.GetCalculationSetup().ActualTwoWaySlabType);
		}

		// A member whose section has no reinforced section yet keeps its member type open in the
		// member data editor.
		[Fact]
		public void MemberTypeOfASectionWithoutReinforcedSectionStaysOpen()
		{
			var project = (SingleCheckProject)new SingleCheckModelFactory(null).CreateNewModel(null);
			ISingleCheckSection section = project.Sections.Single();
			section.ReinfSection = null;

			Assert.True(ConcreteMemberDataHelper.EnableMemberType(project.ContainerStorage, section.CheckMember.GetAttribute<IConcreteMemberData>()));
		}

		// A section on a span the member data has no data for gets none (the editors are not shown).
		[Fact]
		public void SpanBeyondTheMemberHasNoData()
		{
			var memberData = new ConcreteMemberDataEc2();
			memberData.BeamDataList.Add(new BeamDataEc2());

			Assert.Null(new BeamDataEc2Advanced(null, memberData, 1, null, null).BeamData);
			Assert.Null(new ColumnDataEc2Advanced(null, memberData, 0, null, null).ColumnData);
		}
	}
}
