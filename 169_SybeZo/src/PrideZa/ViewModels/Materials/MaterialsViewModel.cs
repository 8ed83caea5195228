/*
 * Shows the model's cross-sections, materials and bolt assemblies as a two-level tree and keeps
 * its selection in step with the Redux store. When the store's Model.Containers value changes,
 * OnStateChanged rebuilds the groups, restores or picks a selection, then publishes the list
 * through AllMaterials. Setting SelectedItem runs OnChanged, which dispatches the selection back
 * to the store.
 */
using CI.DataModel;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.UI.Common.Mvvm;
using PrideZa.Store.Actions;
using PrideZa.Store.States;
using PrideZa.Translation;
using Redux;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;

namespace PrideZa.ViewModels.Materials
{
	public class MaterialsViewModel : ReduxViewModelBase<State>
	{
		private IEnumerable allMaterials;
		private IModelItem selectedItem;
		public MaterialsViewModel(IStore<State> store, ILibEntityReposFactory factory) : base(store, null)
		{
			Factory = factory;
			// Only changes to Model.Containers reach OnStateChanged, so state updates that touch
			// only the selection do not rebuild the tree.
			store.DistinctUntilChanged((State s) => s.Model.Containers).Subscribe(new Action<State>(OnStateChanged));
		}

		private ILibEntityReposFactory Factory	{ get; }

		public IEnumerable AllMaterials	{
			get
			{
				return allMaterials;
			}

			set
			{
				if (value == null)
				{
					return;
				}

				SetProperty(ref allMaterials, value);
			}
		}

		public IModelItem SelectedItem	{
			get
			{
				return selectedItem;
			}

			set
			{
				// Null is ignored, so a failed lookup in OnStateChanged leaves the previous
				// selection in place.
				if (value == null)
				{
					return;
				}

				SetProperty(ref selectedItem, value, OnChanged);
			}
		}

		private void OnChanged()
		{
			// The checks run in this order: material, cross-section, bolt. The first interface the
			// item implements decides the type sent to the store, and an item matching none
			// dispatches nothing.
			if (SelectedItem is IMaterial material)
			{
				store.Dispatch(new SetSelectedItemAction(new SelectedItemState(material.Id, SelectedItemType.Material, SelectedItemType.Material, "")));
				return;
			}

			if (SelectedItem is ICrossSection crossSectionItem)
			{
				store.Dispatch(new SetSelectedItemAction(new SelectedItemState(crossSectionItem.Id, SelectedItemType.CrossSection, SelectedItemType.CrossSection, "")));
				return;
			}

			if (SelectedItem is IBoltAssembly boltItem)
			{
				store.Dispatch(new SetSelectedItemAction(new SelectedItemState(boltItem.Id, SelectedItemType.BoltAssembly, SelectedItemType.BoltAssembly, "")));
				return;
			}
		}

		private void OnStateChanged(State obj)
		{
			// Without a project nothing is rebuilt, and the previous list and selection stay.
			if (obj.Project == null)
			{
				return;
			}

			var groups = new List<DBGroup>();
			// analyses holds materials, settings holds cross-sections and logs holds bolt
			// assemblies.
			var analyses = obj.Model.GetContainer<IMaterial>();
			var settings = obj.Model.GetContainer<ICrossSection>();
			var logs = obj.Model.GetContainer<IBoltAssembly>();
			var elem = new Dictionary<FabricationType, DBItem>();
			// Cross-sections go into one bucket per distinct fabrication type, labelled with the
			// translated enum name.
			foreach (ICrossSection analysis in settings)
			{
				var ui = analysis.FabricationType;
				if (!elem.ContainsKey(ui))
				{
					elem.Add(ui, new DBItem { Items = new List<IModelItem>(), Label = Translator.Translate(ui.ToString()) });
				}

				elem[ui].Items.Add(analysis);
			}

			// Empty categories get no group, so groups holds zero to three entries, ordered
			// cross-sections, materials, bolts.
			if (elem.Count > 0)
			{
				groups.Add(new DBGroup { Items = elem.Values.ToList(), Label = "CrossSections" });
			}

			var elements = new Dictionary<Type, DBItem>();
			// Materials go into one bucket per runtime class, labelled with the translated class
			// name.
			foreach (IMaterial member in analyses)
			{
				var type = member.GetType();
				if (!elements.ContainsKey(type))
				{
					elements.Add(type, new DBItem { Items = new List<IModelItem>(), Label = Translator.Translate(type.Name) });
				}

				elements[type].Items.Add(member);
			}

			if (elements.Count > 0)
			{
				groups.Add(new DBGroup { Items = elements.Values.ToList(), Label = "Materials" });
			}

			// Bolts are bucketed by exact equality of the double diameter; the label scales it by
			// 1000, so 0.02 shows as "20".
			var checks = new Dictionary<double, DBItem>();
			foreach (IBoltAssembly file in logs)
			{
				var bolt = file.Diameter;
				if (!checks.ContainsKey(bolt))
				{
					checks.Add(bolt, new DBItem { Items = new List<IModelItem>(), Label = string.Format("{0}", bolt * 1000) });
				}

				checks[bolt].Items.Add(file);
			}

			if (checks.Count > 0)
			{
				groups.Add(new DBGroup { Items = checks.Values.ToList(), Label = "Bolts" });
			}

			// Restoring the selection searches every group of the stored type.
			var state = store.GetState();
			// With no stored selection, the first item of the first non-empty category is chosen,
			// trying cross-sections, then materials, then bolts.
			if (state.SelectedItem != null && state.SelectedItem.Key != null)
			{
				switch (state.SelectedItem.Type)
				{
					case SelectedItemType.Material:
						// If no item has the stored Id, this yields null, which the setter
						// ignores.
						SelectedItem = elements.Values.SelectMany(g => g.Items).Where((IModelItem x) => x.Id == state.SelectedItem.Id).FirstOrDefault();
						break;

					case SelectedItemType.CrossSection:
						SelectedItem = elem.Values.SelectMany(g => g.Items).Where((IModelItem x) => x.Id == state.SelectedItem.Id).FirstOrDefault();
						break;

					case SelectedItemType.BoltAssembly:
						SelectedItem = checks.Values.SelectMany(g => g.Items).Where((IModelItem x) => x.Id == state.SelectedItem.Id).FirstOrDefault();
						break;
				}
			}
			else if (elem.Values.Count > 0 && elem.Values.First().Items.Count > 0)
			{
				SelectedItem = elem.Values.FirstOrDefault()?.Items.FirstOrDefault();
			}
			else if (elements.Values.Count > 0 && elements.Values.First().Items.Count > 0)
			{
				SelectedItem = elements.Values.FirstOrDefault()?.Items.FirstOrDefault();
			}
			else if (checks.Values.Count > 0 && checks.Values.First().Items.Count > 0)
			{
				SelectedItem = checks.Values.FirstOrDefault()?.Items.FirstOrDefault();
			}
			else
			{
				SelectedItem = null;
			}

			// The selection is set, and so dispatched, before the new list is published.
			AllMaterials = groups;
		}
	}
}
