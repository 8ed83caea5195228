/*
 * Rebuilds the rebar items of a steel model's substructure in the scene data model, using the
 * cache list to track what it added so a later run can remove it. When the selected item is a
 * ReinforcedDesignMember, only that member's rebars are removed and then added again, and other
 * cached items stay in the scene. Otherwise every cached item is removed, and rebars from the
 * first connected beam of every substructure member are added.
 */
using SyneLin.Connections.Model;
using SyneLin.Connections.Structure;
using SyneLin.Presentation.Scene3D;
using PrideZa.Structure.Presentation;
using System.Collections.Generic;
using System.Linq;
using CI.DataModel;
using GALVENO.StructModel.Structure;
 
namespace PrideZa.SMember {
	internal class ActionConverter : ISceneBuilderTask<IPresentationData,
	SMemberSceneBuilderSetup> {
		public
		ActionConverter() { }

		public void
		ExecuteTask(IPresentationData source, SMemberSceneBuilderSetup setup,
		IDataModel target, List<IModelItem> cache) {

			bool fixReinfOnly = false;
			ISteelStructureModel member = source.StructureModel as ISteelStructureModel;
			// A null setup gives a null selection, so rdm is null and the full rebuild path runs.
			IModelItem state = setup?.SelectedItem;
			ReinforcedDesignMember rdm = state as ReinforcedDesignMember;
			if(rdm != null) {
				IConnectedBeam fixingMember = member.Substructure?.Members
					.FirstOrDefault(m => m.DesignMemberInSubStructure.DesignMember.Id == rdm.DesignMember.Id)
					?.Connection.ConnectedBeams.FirstOrDefault();
				if(fixingMember != null)
				foreach(KeyValuePair<int, IRebar> rebar in fixingMember?.Rebars) {
					// Cached items are matched to rebars by runtime type name and Id rather than
					// by reference.
					IModelItem node = cache.FirstOrDefault(item => item.GetType().Name == rebar.Value.GetType().Name && item.Id == rebar.Value.Id);
					if(node != null) {
						target.RemoveItem(node);
						cache.Remove(node);
					}
				}
				// This flag limits the add step below to the selected member's rebars, which were
				// just removed.
				fixReinfOnly = true;
			}
			else if(cache.Any<IModelItem>()) {
				target.RemoveItems(cache);
				cache.Clear();
			}
			// With no substructure nothing is added; on the full path the cache was already
			// emptied, so the scene keeps none of these items.
			if(member.Substructure != null) {
				if(fixReinfOnly) {
					ReinforcedDesignMember reinfMem = setup?.SelectedItem as ReinforcedDesignMember;
					IConnectedBeam fixingMember = member.Substructure.Members
						.FirstOrDefault(m => m.DesignMemberInSubStructure.DesignMember.Id == reinfMem.DesignMember.Id)
						?.Connection.ConnectedBeams.FirstOrDefault();
					if(fixingMember != null)
					foreach(KeyValuePair<int, IRebar> rebar in fixingMember?.Rebars) {
						target.AddItem(rebar.Value as IModelItem);
						// Each added rebar is also cached so that the next run can find and remove
						// it.
						cache.Add(rebar.Value as IModelItem);
					}
				}
				else {
					foreach(IMemberInSubstructureModel memberInSubstructure in member.Substructure.Members) {
						IConnectedBeam fixingMember = memberInSubstructure.Connection.ConnectedBeams.FirstOrDefault();
						// A member with no connected beam is skipped, so later members still add
						// rebars.
						if(fixingMember == null) {
						    continue;
						}
						foreach(KeyValuePair<int, IRebar> rebar in fixingMember.Rebars) {
							target.AddItem(rebar.Value as IModelItem);
							cache.Add(rebar.Value as IModelItem);
						}
					}
				}
			}
		}
	}
}
