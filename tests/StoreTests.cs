using System.Linq;
using CI.DataModel;
using GALVENO.StructModel.Structure;
using PrideZa.Store.Model;
using Xunit;

namespace Tests
{
	public class StoreTests
	{
		// The member store's actions change a copy of the state's storage (new
		// ContainerStorageImmutable(currentStorage), then its containers), so the state before the
		// action stays as it was for undo. The copy numbers a new item one above its highest id
		// and removes an item by its id without touching the earlier storage.
		[Fact]
		public void ChangeOfACopiedStorageLeavesTheEarlierStateIntact()
		{
			var before = new ContainerStorageImmutable();
			var first = new Member1D { Name = "M1" };
			int firstId = before.GetContainer<IMember1D>().Add(first);

			var after = new ContainerStorageImmutable(before);
			IContainer<IMember1D> members = after.GetContainer<IMember1D>();
			int secondId = members.Add(new Member1D { Name = "M2" });
			members.Remove(firstId);

			Assert.Equal(1, firstId);
			Assert.Equal(2, secondId);
			Assert.Equal(new[] { "M1" }, before.GetContainer<IMember1D>().Select(m => m.Name));
			Assert.Equal(new[] { "M2" }, after.GetContainer<IMember1D>().Select(m => m.Name));
			Assert.Equal(typeof(IMember1D).GUID, after.GetContainer<IMember1D>().GetValue(2).ContainerID);
		}
	}
}
