/*
 * Builds a grouped tree of the project's cross-sections, materials, bolt assemblies and, for
 * steel, members, and keeps the view's selection in step with the store. Each time the input
 * model's Storage changes, OnStateChanged buckets every container into DBItem lists by a key
 * (fabrication type, runtime type, bolt diameter) and wraps each non-empty set in a DBGroup. It
 * then restores the selection recorded in the store, or picks the first available item, and
 * publishes the groups through AllMaterials. Setting SelectedItem runs OnChanged, which dispatches
 * a SelectItemAction, so selection travels both from the store to the view and from the view back
 * to the store.
 */
namespace PrideZa.SMember.ViewModels.Materials
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.Linq;
	using System.Reactive.Linq;
	using System.Windows;

	using CI.DataModel;
	using CI.Geometry3D;

	using Diagnostics;
	using GALVENO.StructModel.Libraries.Material;
	using GALVENO.StructModel.Libraries.CrossSection;
	using CI.Structure;
	using CI.ControlLibraryWpf.VirtualScene.Tools;
	using CI.ProjectData;
	using Prism.Ioc;
	using Prism.Mvvm;
	using Redux;
	using PrideZa.SMember.ViewModels.Tree;
	using PropertyGrid;
	using PrideZa.SMemberStore.States;
	using PrideZa.Store.Model;
	using CI.CrossSection;
	using CI.ServicesCommon;
	using Prism.Services.Dialogs;
	using GALVENO.UI.Common.Mvvm;
	using Telerik.Windows.Controls;
	using SyneLin.WsLibCssService;
	using Prism.Regions;
	using CI.StructuralElements;
	using PrideZa.Translation;
	using CI.GraphicModel;
	using EyeshotTools;
	using PrideZa.SMember.Providers;
	using PrideZa.SMember.Views;
	using PrideZa.Structure;
	using CI.SceneDrw2D;
	using GALVENO.StructModel;

	public class MaterialsViewModel : ReduxViewModelBase<SMemberState>
	{
		private ILibEntityReposFactory Factory { get; }

		public MaterialsViewModel(IStore<SMemberState> store, ILibEntityReposFactory factory)
			: base(store, null)
		{
			this.Factory = factory;

			// Anonymous types compare by their member values, so OnStateChanged runs again only
			// when Storage differs by Equals from the value seen last.
			store.DistinctUntilChanged(s => new { Storage = s.InputModel?.Storage }).Subscribe(OnStateChanged);
		}

		/// <summary>
		/// Holds the DBGroup list built by OnStateChanged; the setter ignores null, so the previous
		/// tree stays bound.
		/// </summary>
		private System.Collections.IEnumerable allMaterials;
		public System.Collections.IEnumerable AllMaterials
		{
			get { return this.allMaterials; }
			set
			{
				if (value == null)
				{
					return;
				}
				SetProperty(ref this.allMaterials, value);
			}
		}

		private IModelItem selectedItem;
		public IModelItem SelectedItem
		{
			get { return this.selectedItem; }
			// A null value is ignored here, so a lookup that finds nothing leaves the previous
			// selection in place.
			set
			{
				if (value == null)
				{
					return;
				}

				SetProperty(ref this.selectedItem, value, OnChanged);
			}
		}

		/// <summary>
		/// Maps the runtime interface of the selection to a SelectedItemTypeType and dispatches it.
		/// Checks run in order, so an item implementing several of these interfaces is reported as
		/// the first match, and an item matching none dispatches nothing.
		/// </summary>
		void OnChanged()
		{
			var item = this.SelectedItem;

			if (item is IMaterial)
			{
				this.store.Dispatch(new SelectItemAction(new SelectedItemType(item.Id, SelectedItemTypeType.Material, SelectedItemTypeType.Material, "")));
				return;
			}
			if (item is ICrossSection)
			{
				this.store.Dispatch(new SelectItemAction(new SelectedItemType(item.Id, SelectedItemTypeType.CrossSection, SelectedItemTypeType.CrossSection, "")));
				return;
			}
			if (item is IBoltAssembly)
			{
				this.store.Dispatch(new SelectItemAction(new SelectedItemType(item.Id, SelectedItemTypeType.BoltAssembly, SelectedItemTypeType.BoltAssembly, "")));
				return;
			}
			if (item is IMemberData)
			{
				this.store.Dispatch(new SelectItemAction(new SelectedItemType(item.Id, SelectedItemTypeType.Member, SelectedItemTypeType.Member, "")));
				return;
			}
		}

		/// <summary>
		/// One logger shared by all instances, used to report cross-sections without a fabrication
		/// type.
		/// </summary>
		static IIdeaLogger translationLogger = LoggerFactoryInitiator.GetLogger(TranslationController_BO.Options.FileName, default(LoggerCreationOptions));

		void OnStateChanged(SMemberState obj)
		{
			if (obj.InputModel == null)
			{
				return;
			}

			var itemList = new List<DBGroup>();

			var materialContainer = obj.InputModel.BimProject().GetContainer<IMaterial>();
			var crossSecContainer = obj.InputModel.BimProject().GetContainer<ICrossSection>();
			var boltsContainer = obj.InputModel.BimProject().GetContainer<IBoltAssembly>();
			var memberContainer = obj.InputModel.BimProject().GetContainer<IMemberData>();

			var sectionGroups = new Dictionary<FabricationType, DBItem>();

			foreach (var sec in crossSecContainer)
			{
				var fabType = sec.FabricationType;
				// A cross-section with the default fabrication type is logged but still grouped
				// under that default key.
				if (sec.FabricationType == default(FabricationType))
				{
					Log.Error(translationLogger, "Unknown fabrication type of cross-section '" + sec.Path + "'", null);
				}

				if (!sectionGroups.ContainsKey(fabType))
				{
					var item = new DBItem();
					item.Items = new List<IModelItem>();
					// The enum name is the resource key for the sub-group label.
					item.Label = ResourcesManager.GetResource(fabType.ToString());

					sectionGroups.Add(fabType, item);
				}

				sectionGroups[fabType].Items.Add(sec);
			}

			// Empty categories add no group; groups are appended as cross-sections, materials,
			// bolts, then members.
			if (sectionGroups.Count > 0)
			{
				var group = new DBGroup();
				group.Label = ResourcesManager.GetCrossSections();
				group.Items = sectionGroups.Select(x => x.Value).ToList();
				itemList.Add(group);
			}

			var materialGroups = new Dictionary<Type, DBItem>();

			foreach (var item in materialContainer)
			{
				// Materials are bucketed by their concrete runtime type, whose class name is the
				// resource key for the label.
				var type = item.GetType();
				if (!materialGroups.ContainsKey(type))
				{
					var dbItem = new DBItem();
					dbItem.Items = new List<IModelItem>();
					dbItem.Label = ResourcesManager.GetResource(type.Name);

					materialGroups.Add(type, dbItem);
				}

				materialGroups[type].Items.Add(item);
			}

			if (materialGroups.Count > 0)
			{
				var group = new DBGroup();
				group.Label = ResourcesManager.GetMaterials();
				group.Items = materialGroups.Select(x => x.Value).ToList();
				itemList.Add(group);
			}

			var boltGroups = new Dictionary<double, DBItem>();

			foreach (var item in boltsContainer)
			{
				var bolt = item;
				// Diameters are double keys compared exactly, so values differing only by rounding
				// form separate sub-groups.
				var size = bolt.BoltDiameter;

				if (!boltGroups.ContainsKey(size))
				{
					var dbItem = new DBItem();
					dbItem.Items = new List<IModelItem>();
					// The diameter is shown scaled by 1000 and formatted in the current culture;
					// for example 0.016 becomes "16".
					dbItem.Label = string.Format("{0}", size * 1000.0);

					boltGroups.Add(size, dbItem);
				}

				boltGroups[size].Items.Add(item);
			}

			if (boltGroups.Count > 0)
			{
				var group = new DBGroup();
				group.Label = ResourcesManager.GetBoltAssembly();
				group.Items = boltGroups.Select(x => x.Value).ToList();
				itemList.Add(group);
			}

			// Settings and the recorded selection are read from the store's current state, not
			// from the state passed in.
			var state = this.store.GetState();
			var memberItems = new List<DBItem>();

			// Members are listed only for steel; otherwise memberItems stays empty and a recorded
			// Member selection finds nothing.
			if (state.Settings.MaterialType == SyneLin.WsLibCssService.MaterialType.Steel)
			{
				var item = new DBItem();
				item.Label = ResourcesManager.GetMembers();
				item.Items = memberContainer.Cast<IModelItem>().ToList();
				memberItems.Add(item);

				var group = new DBGroup();
				group.Label = ResourcesManager.GetMembers();
				group.Items = memberItems;

				itemList.Add(group);
			}

			if (state.SelectedItem != null && state.SelectedItem.Name != null)
			{
				switch (state.SelectedItem.Type)
				{
					case SelectedItemTypeType.Material:
						// The inner break leaves only the foreach once a group holds the id; the
						// outer break then leaves the switch.
						foreach (var materialGroup in materialGroups.Values)
						{
							var material = materialGroup.Items.Where(x => x.Id == state.SelectedItem.Id).FirstOrDefault();
							if (material != null)
							{
								SelectedItem = material;
								break;
							}
						}
						break;
					case SelectedItemTypeType.CrossSection:
						// A missing id yields null, which the SelectedItem setter ignores.
						SelectedItem = sectionGroups.Values.SelectMany(g => g.Items).Where(x => x.Id == state.SelectedItem.Id).FirstOrDefault();
						break;
					case SelectedItemTypeType.BoltAssembly:
						foreach (var boltsGroup in boltGroups.Values)
						{
							var bolt = boltsGroup.Items.Where(x => x.Id == state.SelectedItem.Id).FirstOrDefault();
							if (bolt != null)
							{
								SelectedItem = bolt;
								break;
							}
						}
						break;
					case SelectedItemTypeType.Member:
						SelectedItem = memberItems.SelectMany(g => g.Items).Where(x => x.Id == state.SelectedItem.Id).FirstOrDefault();
						break;
					default:
						break;
				}
			}
			else if (sectionGroups.Values.Count > 0 && sectionGroups.Values.First().Items.Count > 0)
			{
				SelectedItem = sectionGroups.Values.FirstOrDefault()?.Items.FirstOrDefault();
			}
			else if (materialGroups.Values.Count > 0 && materialGroups.Values.First().Items.Count > 0)
			{
				SelectedItem = materialGroups.Values.FirstOrDefault()?.Items.FirstOrDefault();
			}
			else if (boltGroups.Values.Count > 0 && boltGroups.Values.First().Items.Count > 0)
			{
				SelectedItem = boltGroups.Values.FirstOrDefault()?.Items.FirstOrDefault();
			}
			else if (memberItems.Count > 0 && memberItems.First().Items.Count > 0)
			{
				SelectedItem = memberItems.FirstOrDefault()?.Items.FirstOrDefault();
			}
			else
			{
				SelectedItem = null;
			}

			// The tree is published after the selection is resolved; itemList is never null, so
			// this assignment always passes the setter's null guard.
			this.AllMaterials = itemList;
		}
	}
}
