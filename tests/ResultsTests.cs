using CI.DataModel;
using GALVENO.Results;
using GALVENO.StructModel.Structure;
using PrideZa.Store.Model;
using Xunit;

namespace Tests
{
	public class ResultsTests
	{
		// The result readers store each member's results as 018's TendonDesignerResultsReader does:
		// one ItemResults a member, its values by section and load case, and the sections' positions
		// along the member. The storage finds them by the member's container and id, gives a section's
		// values by index, and interpolates between two sections at a distance along the member.
		[Fact]
		public void ResultsStorageFindsAMembersValuesBySectionAndInterpolatesBetweenSections()
		{
			var model = new ContainerStorageImmutable();
			IContainer<IMember1D> members = model.GetContainer<IMember1D>();
			IMember1D withResults = members.GetValue(members.Add(new Member1D { Name = "M1" }));
			IMember1D without = members.GetValue(members.Add(new Member1D { Name = "M2" }));

			var info = new ResultsStoringInfo { ItemStruct = withResults, NumCase = 2, NumVal = 2, NumSection = 2, NumDx = 1 };
			// section 0: case 0 (10, 20), case 1 (30, 40); section 1 (at 4 m): case 0 (50, 60), case 1 (70, 80)
			float[] values = { 10, 20, 30, 40, 50, 60, 70, 80 };
			var itemResults = new ItemResults(info.NumVal, TypeResults.Force);
			itemResults.AddResults(info, values, new IIdentSection[] { new DxBeam(0), new DxBeam(4) });
			IResultsStorage storage = new ResultsStorage();
			storage.AddItemResults(withResults, itemResults);

			storage.GetResultsVal(withResults, new FEMIdent(true, 1), 0, 1, out float[] atSection);
			storage.GetResultsVal(withResults, new FEMIdent(true, -1), 1.0, 1, out float[] atOneMetre);

			Assert.True(storage.ExItemsResults(withResults));
			Assert.False(storage.ExItemsResults(without));
			Assert.Equal(2, storage.GetNumSection(withResults));
			Assert.Equal(new float[] { 70, 80 }, atSection);
			Assert.Equal(new float[] { 40, 50 }, atOneMetre);
		}
	}
}
