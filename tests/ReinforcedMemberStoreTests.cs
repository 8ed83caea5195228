using System.Linq;
using App.Actions;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.StructModel.Structure;
using PrideZa.SMemberStore.Actions;
using PrideZa.SMemberStore.States;
using PrideZa.Store.Model;
using Xunit;

namespace Tests
{
	public class ReinforcedMemberStoreTests
	{
		// An edited group of bars, dispatched for a reinforced design member, is reduced into a copy
		// of the member that the storage copy holds; the change is logged for the member, and the
		// storage before the action (the state that undo goes back to) keeps the member as it was.
		[Fact]
		public void UpdatedBarGroupIsStoredInACopyOfTheMember()
		{
			var storage = new ContainerStorageImmutable();
			var member = new ReinforcedDesignMember { Name = "B1" };
			var oldGroup = new RebarSingleGroup(null) { Id = 5, Name = "bottom" };
			member.AddRebarSingleGroup(5, oldGroup);
			int memberId = storage.GetContainer<IReinforcedDesignMember>().Add(member);

			var newGroup = new RebarSingleGroup(null) { Id = 5, Name = "bottom 2" };
			var copy = storage.ShallowCopy();
			var log = new ChangeLogger();
			ReinforcedDesignMemberReducer.Instance.Apply(new UpdateRebarSingleGroupAction(newGroup, memberId), copy, log);

			IReinforcedDesignMember stored = copy.GetContainer<IReinforcedDesignMember>().GetValue(memberId);
			Assert.Same(newGroup, stored.RebarSingleGroups[5]);
			Assert.Equal("B1", Assert.Single(log).Name);
			Assert.Same(oldGroup, storage.GetContainer<IReinforcedDesignMember>().GetValue(memberId).RebarSingleGroups[5]);
		}

		// A stirrup group's edited patterns replace those its edited group came with, in the copy's
		// own group: the member that undo goes back to keeps its group as it was.
		[Fact]
		public void StirrupPatternsAreEditedInTheCopysOwnGroup()
		{
			var storage = new ContainerStorageImmutable();
			var member = new ReinforcedDesignMember { Name = "B1" };
			var oldGroup = new RebarStirrupGroup(new RebarStirrups(), null) { Id = 3, Name = "links" };
			member.AddRebarStirrupGroup(3, oldGroup);
			int memberId = storage.GetContainer<IReinforcedDesignMember>().Add(member);

			var pattern = new RebarStirrupPattern();
			var edit = new RebarStirrupGroup(new RebarStirrups(), null) { Id = 3, Name = "links 2" };
			edit.RebarStirrupGroupPattern.Patterns.Add(new RebarStirrupPattern());
			var copy = storage.ShallowCopy();
			ReinforcedDesignMemberReducer.Instance.Apply(new UpdateRebarStirrupPatternsAction(edit, new[] { pattern }, 3, memberId), copy, new ChangeLogger());

			IRebarStirrupGroup stored = copy.GetContainer<IReinforcedDesignMember>().GetValue(memberId).RebarStirrupGroups[3];
			Assert.Equal("links 2", stored.Name);
			Assert.Equal(new[] { pattern }, stored.RebarStirrupGroupPattern.Patterns);
			Assert.Same(oldGroup, storage.GetContainer<IReinforcedDesignMember>().GetValue(memberId).RebarStirrupGroups[3]);
			Assert.Equal("links", oldGroup.Name);
		}

		// The rebars view's part of a group (a RebarPatternBase, dispatched through DesignMemberAction)
		// is added to, put in place in, and taken out of the copy's group; the stored group keeps its parts.
		[Fact]
		public void GroupPartIsAddedUpdatedAndDeleted()
		{
			var storage = new ContainerStorageImmutable();
			var member = new ReinforcedDesignMember { Name = "B1" };
			var group = new RebarSingleGroup(null) { Id = 5 };
			member.AddRebarSingleGroup(5, group);
			int memberId = storage.GetContainer<IReinforcedDesignMember>().Add(member);
			var part = new RebarPatternBase { Id = 1, StartPosition = 0.2 };
			var moved = new RebarPatternBase { Id = 1, StartPosition = 0.4 };

			var added = storage.ShallowCopy();
			ReinforcedDesignMemberReducer.Instance.Apply(Store.Actions.DesignMemberAction.AddRebarPattern(part, 5, memberId), added, new ChangeLogger());
			var updated = added.ShallowCopy();
			ReinforcedDesignMemberReducer.Instance.Apply(Store.Actions.DesignMemberAction.UpdateRebarPattern(moved, 5, memberId), updated, new ChangeLogger());
			var deleted = updated.ShallowCopy();
			ReinforcedDesignMemberReducer.Instance.Apply(Store.Actions.DesignMemberAction.DeleteRebarPattern(moved, 5, memberId), deleted, new ChangeLogger());

			IRebarSingleGroup Group(ContainerStorageImmutable s) => s.GetContainer<IReinforcedDesignMember>().GetValue(memberId).RebarSingleGroups[5];
			Assert.Same(part, Assert.Single(Group(added).ExistingPartsPattern));
			Assert.Same(moved, Assert.Single(Group(updated).ExistingPartsPattern));
			Assert.Empty(Group(deleted).ExistingPartsPattern);
			Assert.Empty(group.ExistingPartsPattern);
		}

		// Deleting a group of bars or of stirrups takes its layer or stirrup out of a copy of the
		// member's section: the storage before the action (the state that undo goes back to) keeps
		// its section whole. Deleting the member itself logs no change.
		[Fact]
		public void DeletedGroupsLeaveTheSectionOfTheStateBeforeWhole()
		{
			var storage = new ContainerStorageImmutable();
			var section = new ReinfSection();
			section.LongReinf.Groups.Add(new ReinfBarsGroupSingle(null, section) { Id = 5 });
			section.ShearReinf.Stirrups.Add(new OneStirrup { Observer = section, Id = 3 });
			var member = new ReinforcedDesignMember { Name = "B1" };
			member.AddSection(null, section);
			var bars = new RebarSingleGroup(null) { Id = 5 };
			var links = new RebarStirrupGroup(new RebarStirrups(), null) { Id = 3 };
			member.AddRebarSingleGroup(5, bars);
			member.AddRebarStirrupGroup(3, links);
			int memberId = storage.GetContainer<IReinforcedDesignMember>().Add(member);

			var copy = storage.ShallowCopy();
			var log = new ChangeLogger();
			ReinforcedDesignMemberReducer.Instance.Apply(new DeleteRebarSingleGroupAction(bars, memberId), copy, log);
			ReinforcedDesignMemberReducer.Instance.Apply(new DeleteRebarStirrupGroupAction(links, memberId), copy, log);
			ReinforcedDesignMemberReducer.Instance.Apply(new DeleteReinforcedDesignMemberAction(memberId), copy, log);

			IReinforcedSection edited = copy.GetContainer<IReinforcedDesignMember>().GetValue(memberId).ReinforcedSections.Single().ReinforcedSection;
			Assert.Empty(edited.LongitudinalReinforcementLayers.TimesLayerGroups);
			Assert.Empty(edited.Stirrups.OneStirrups);
			Assert.Single(section.LongReinf.Groups);
			Assert.Single(section.ShearReinf.Stirrups);
			Assert.Equal(2, log.Count);
		}
	}
}
