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
		// one. An element that held the old section holds the changed one in the copy only.
		[Fact]
		public void UpdatedCrossSectionIsStoredAndUndoKeepsTheOld()
		{
			var storage = new ContainerStorageImmutable();
			ICrossSection old = new CrossSection { Name = "IPE200" };
			int cssId = storage.GetContainer<ICrossSection>().Add(old);
			int elementId = storage.GetContainer<GALVENO.StructModel.Structure.IElement1D>().Add(new GALVENO.StructModel.Structure.Element1D { CrossSectionBegin = old, CrossSectionEnd = old });
			ICrossSection changed = old.CreateShallowCopy2();
			changed.Name = "IPE240";

			var copy = storage.ShallowCopy();
			var log = new ChangeLogger();
			new UpdateCrossSectionReducer().Apply(new UpdateCrossSectionAction(changed), copy, log);

			Assert.Equal("IPE240", copy.CrossSections[cssId].Name);
			Assert.NotEmpty(log);
			Assert.Equal("IPE200", storage.CrossSections[cssId].Name);
			Assert.Same(changed, copy.Elements1D[elementId].CrossSectionBegin);
			Assert.Same(changed, copy.Elements1D[elementId].CrossSectionEnd);
			Assert.Same(old, storage.Elements1D[elementId].CrossSectionBegin);
		}

		// A cross-section added with its material holds the stored material afterwards, not the copy
		// of it that it came with.
		[Fact]
		public void AddedCrossSectionHoldsTheStoredMaterial()
		{
			var material = new GALVENO.StructModel.Libraries.Material.ECEN.MatSteelECEN { Id = 3, Name = "S 355" };
			var section = new CrossSectionWeldedI { Id = 1, Name = "I 300", Material = new GALVENO.StructModel.Libraries.Material.ECEN.MatSteelECEN { Id = 3, Name = "S 355" } };
			var copy = new ContainerStorageImmutable().ShallowCopy();

			new AddCrossSectionReducer().Apply(new AddCrossSectionAction(section, new[] { material }), copy, new ChangeLogger());

			Assert.Same(material, copy.GetContainer<GALVENO.StructModel.Libraries.Material.IMaterial>()[3]);
			Assert.Same(material, ((CrossSectionWeldedI)copy.CrossSections[1]).Material);
		}

		// The member module's ContainerStorageService is a container singleton, disposed with the
		// container: a store that never had a project (the app closed before one was opened) has no
		// BIM model, and disposing then unsubscribes nothing instead of throwing.
		[Fact]
		public void StorageServiceOfAStoreWithoutAProjectDisposes()
		{
			var service = new PrideZa.SMember.Services.ContainerStorageService(new Redux.Store<SMemberState>((s, a) => s, new SMemberState()));

			service.Dispose();
			service.Dispose();
		}

		// The member store writes the check library again when an edit changes the library items: the
		// first material of a storage that held none is such a change, an element's edit is not.
		[Fact]
		public void FirstMaterialOfTheStorageIsALibraryChange()
		{
			var before = new ContainerStorageImmutable();
			var withElement = before.ShallowCopy();
			withElement.GetContainer<GALVENO.StructModel.Structure.IElement1D>().Add(new GALVENO.StructModel.Structure.Element1D());
			var withMaterial = before.ShallowCopy();
			withMaterial.GetContainer<GALVENO.StructModel.Libraries.Material.IMaterial>().Add(new GALVENO.StructModel.Libraries.Material.ECEN.MatSteelECEN { Name = "S 355" });

			Assert.False(LibraryChangeDetector.HasLibraryChanges(before, withElement));
			Assert.True(LibraryChangeDetector.HasLibraryChanges(before, withMaterial));
		}
	}
}
