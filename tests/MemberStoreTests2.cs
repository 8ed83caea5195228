using App.Actions;
using CI.DataModel;
using GALVENO.StructModel.Libraries.CrossSection;
using PrideZa.SMemberStore.Actions;
using PrideZa.SMemberStore.States;
using PrideZa.Store.Model;
using Xunit;

namespace Tests
{
	public class MemberStoreTests2
	{
		// The member store's applier of a changed cross-section works on a shallow copy of the
		// storage, as ReducerRegistry hands it one: the copy holds the changed section and logs the
		// change, and the storage before the action (the state that undo goes back to) keeps the old
		// one. (One item type only: under Mono every type's GUID, the storage's key, is empty.)
		[Fact]
		public void UpdatedCrossSectionIsStoredAndUndoKeepsTheOld()
		{
			var storage = new ContainerStorageImmutable();
			ICrossSection old = new CrossSection { Name = "IPE200" };
			int cssId = storage.GetContainer<ICrossSection>().Add(old);
			ICrossSection changed = old.CreateShallowCopy2();
			changed.Name = "IPE240";

			var copy = storage.ShallowCopy();
			var log = new ChangeLogger();
			new UpdateCrossSectionReducer().Apply(new UpdateCrossSectionAction(changed), copy, log);

			Assert.Equal("IPE240", copy.CrossSections[cssId].Name);
			Assert.NotEmpty(log);
			Assert.Equal("IPE200", storage.CrossSections[cssId].Name);
		}
	}
}
