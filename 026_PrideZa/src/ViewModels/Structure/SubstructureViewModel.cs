/*
 * Property-grid view model showing the name, analyzed members and connection points of the
 * substructures selected in a Redux store. A store subscription rebuilds the values when the
 * selection or the container storage changes. For one selection it fills that substructure's data
 * and picks a result class. For several selections it shows only the members and connection points
 * shared by all of them. Changing SelectedResultClassId dispatches an action built by the
 * structural model service for the first selected item.
 */
using System;
using System.Reactive.Linq;
using SyneLin.Common;
using Prism.Events;
using Prism.Services.Dialogs;
using Redux;
using System.Collections.Generic;
using SyneLin.Controls.PropertyGrid;
using System.Linq;
using PrideZa.PropertyGrid;
using PrideZa.Store.States;
using PrideZa.Store;
using PrideZa.Store.Services;
using GALVENO.StructModel.Loading;
using PrideZa.Store.Model;
using GALVENO.StructModel.Structure;
using CI.Common.CheckMember;
using CI.DataModel;
using System.Collections.Immutable;
using PrideZa.Diagnostics;
using ValroTra.Properties;

namespace PrideZa.ViewModels.Structure
{
	public class SubstructureViewModel : ReduxPropertyGridViewModelBase
	{
		private static readonly IIdeaLogger ideaLogger = LoggerInstance.CreateLogger(typeof(SubstructureViewModel), LoggerCreationOptions.Default);

		private readonly IStructuralModelService _structuralModelService;
		
		private string name;
		public string Name
		{
			get => name;
			set => SetProperty(ref name , value);
		}
		
		private string analyzedMembers;
		public string AnalyzedMembers
		{
			get => analyzedMembers ;
			set => SetProperty(ref analyzedMembers , value);
		}

		private string connectionPoints;
		public string ConnectionPoints
		{
			get => connectionPoints ;
			set => SetProperty(ref connectionPoints , value);
		}

		private int selectedResultClassId;
		public int SelectedResultClassId
		{
			get => selectedResultClassId ;
			// OnResultClassChanged is passed to SetProperty as the callback for changes made
			// through this setter.
			set => SetProperty(ref selectedResultClassId , value, OnResultClassChanged);
		}

		public SubstructureViewModel(
			IStore<State> store, IUnitsProvider units, IDialogService ds,
			IEventAggregator eventAggregator, IStructuralModelService structuralModelService) : base(store, units, eventAggregator, ds)
		{
			this._structuralModelService = structuralModelService;
		}

		protected override void BuildProperties()
		{
			// While inactive, no grid items are built.
			if (!IsActive)
				return;

			PGCategory generalCategory = BuildCategory("General", Resources.General, null);
			// Each item's first argument is the category key created on the line above.
			BuildItem("General", "Name", Resources.Name, null, null, true, null);
			BuildItem("General", "AnalyzedMembers", Resources.AnalyzedMembers, null, null, null, true, null);
			BuildItem("General", "ConnectionPoints", Resources.ConnectionPoints, null, null, true, null);
			RefreshProperties();
		}

		protected override IDisposable SubsribeStoreChangesInternal(IStore<State> store)
		{
			return store
				.DistinctUntilChanged(state => (state.SelectedItems, state.GetContainerStorage()))
				.Subscribe(state =>
				{
					try
					{
						// Selected objects that are not ISubStructure drop out. For example, two
						// substructures plus one other object give a count of 2.
						var subStructs = state.SelectedItems
							.Select(x => state.GetModelObject(x))
							.Select(x => x as ISubStructure)
							.Where(y => y != null)
							.ToList();

						// With no substructure selected, the grid keeps its previous values.
						if (subStructs.Count > 0)
						{
							ResetProperties();
							FillUpProperties(subStructs);
							UpdateProperties();
						}
					}
					catch (Exception ex)
					{
						// The exception is logged and swallowed here, so a failing update does not
						// end the subscription.
						ideaLogger.Error("Error on SubscribeStore", ex);
					}
				});
		}


		/// <summary>
		/// Writes backing fields instead of properties, so no per-field change notification fires
		/// and OnResultClassChanged is not triggered. The caller follows up with UpdateProperties.
		/// </summary>
		private void FillUpProperties(List<ISubStructure> allSubStructures)
		{
			if (allSubStructures.Count == 1)
			{
				var subStructure = allSubStructures[0];
				// An empty or null name falls back to "Trimmed: " plus the Id.
				name = string.IsNullOrEmpty(subStructure.Name) ? "Trimmed: " + subStructure.Id : subStructure.Name;

				IEnumerable<IDesignMember> analyzedMcmbers = subStructure.Definition.DesignMemberInSubStructures.Select(x=>x.DesignMember);
				this.analyzedMembers = StringHelper.GetStringFromList(analyzedMcmbers, "Members: ");

				var connectionPoints = subStructure.Definition.ConnectionPoints;
				this.connectionPoints = StringHelper.GetStringFromList(connectionPoints, "CP: ");

				// The result class is chosen in this order: the substructure's own first class,
				// then the first class in the store's container, then 0.
				if (subStructure.Settings.ResultClasses.Count > 0)
				{
					selectedResultClassId = subStructure.Settings.ResultClasses.First().Id;
					return;
				}

				if (store.GetState().GetContainerStorage().TryGetContainer(out IContainer<IResultClass> resultClasses))
				{
					if(resultClasses.Any())
					{
						selectedResultClassId = resultClasses.First().Id;
						return;
					}
				}

				selectedResultClassId = 0;
			}
			else
			{
				// In multiselection, selectedResultClassId is not touched and keeps its previous
				// value.
				string n = string.Empty;
				name = n; //multiselection -> empty string

				// A member is kept when its occurrence count equals the number of selected
				// substructures. For example, A with m1 and m2 and B with m2 and m3 keep only m2.
				var commonMembers = allSubStructures.SelectMany(s => s.Definition.DesignMemberInSubStructures.Select(x => x.DesignMember))
					.GroupBy(x => x).Where(g => g.Count() == allSubStructures.Count);

				if (commonMembers.Any())
				{
					var membersToShow = commonMembers.Select(x => x.Key);
					this.analyzedMembers = StringHelper.GetStringFromList(membersToShow, "Members: ");
				}
				else
				{
					this.analyzedMembers = n;
				}

				// Connection points are filtered with the same count rule as members.
				var conPoints = allSubStructures.SelectMany(s => s.Definition.ConnectionPoints)
					.GroupBy(cp => cp)
					.Select(g => (ConnectionPoint: g.Key, Count: g.Count()))
					.Where(x => x.Count == allSubStructures.Count);


				if (conPoints.Any())
				{
					var conPointsToShow = conPoints.Select(x => x.ConnectionPoint);
					this.connectionPoints = StringHelper.GetStringFromList(conPointsToShow, "CP: ");
				}
				else
				{
					this.connectionPoints = n;
				}

			}
		}

		private void OnResultClassChanged()
		{
			State state = base.store.GetState();
			// Uses the Id of the first selected item only.
			ISubStructure subStructure = state.GetContainerStorage().GetContainer<ISubStructure>().SearchOriginalOrSameTrimmed(state.SelectedItems[0].Id);
			IResultClass resultClass = null;
			// If the id is not in the result class container, nothing is dispatched.
			if (state.GetContainerStorage().GetContainer<IResultClass>().TryGetValue(SelectedResultClassId, out resultClass))
			{
				this.store.Dispatch(this._structuralModelService.GetConnectionPointsInfos(state.GetContainerStorage(), subStructure, resultClass));
			}
		}
	}
}
