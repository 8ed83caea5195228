using System;
using Redux;
using System.Collections.Generic;
using PrideZa.SMemberStore.Nonconformities;
using GALVENO.Services.NonConformity;
using GALVENO.StructModel.Libraries.Material;
using PrideZa.Store.Model;
using PrideZa.SMemberStore.States;
using PrideZa.Structure.Presentation;
using System.Collections.Immutable;

namespace PrideZa.SMemberStore.Actions
{
	/// <summary>
	/// An action that is List of DesignResult actions
	/// </summary>
	/// <seealso cref="System.Collections.Generic.List&lt;Redux.IAction&gt;" />
	/// <seealso cref="Redux.IAction" />
	public abstract class AggregatedAction : List<IAction>, IAction
	{
	}
	


	/// <summary>
	/// Base class of the actions that change the state of the application.
	/// </summary>
	/// <seealso cref="Redux.IAction" />
	public abstract class ApplicationStateAction : IAction
	{
		/// <inheritdoc />
		public override string ToString()
		{
			// Subclasses that do not override this method give an empty string.
			return string.Empty;
		}
	}

	/// <summary>
	/// Represents an action that puts the state of application to busy or idle.
	/// </summary>
	/// <seealso cref="ApplicationStateAction" />
	public class SetBusyStateAction : ApplicationStateAction
	{
		/// <summary>
		/// The value is fixed when the action is built, so dispatching it cannot change it.
		/// </summary>
		private readonly bool isBusy;
		/// <summary>
		/// Initializes a new instance of the <see cref="SetBusyStateAction"/> class.
		/// </summary>
		/// <param name="busy">if set to <c>true</c> [busy].</param>
		public SetBusyStateAction(bool busy)
		{
			this.isBusy = busy;
		}

		/// <summary>
		/// Internal, so only code in this assembly can read the requested state.
		/// </summary>
		internal bool IsBusy => this.isBusy;

		/// <inheritdoc />
		public override string ToString()
		{
			// Gives only "True" or "False", without the action name.
			return this.IsBusy.ToString();
		}
	}




	/// <summary>
	/// Represents an action that selects a design item.
	/// </summary>
	/// <seealso cref="ApplicationStateAction" />
	public class SelectDesignItemAction : ApplicationStateAction
	{
		private readonly SelectedItem selectedItem;

		/// <summary>
		/// Initializes a new instance of the <see cref="SelectDesignItemAction" /> class.
		/// </summary>
		/// <param name="selectedItem">The selected item.</param>
		public SelectDesignItemAction(SelectedItem selectedItem)
		{
			this.selectedItem = selectedItem;
		}

		/// <summary>
		/// Gets the selected item.
		/// </summary>
		public SelectedItem SelectedItem => this.selectedItem;

		/// <inheritdoc />
		public override string ToString()
		{
			// selectedItem must not be null, otherwise this method throws.
			return $"{nameof(SelectDesignItemAction)}, SelectedMemberId={selectedItem.SelectedCbdbMemberId}, " +
			    $"SelectedCheckId={selectedItem.SelectedCheckId}, SelectedLoadingId={selectedItem.SelectedLoadingId}";
		}
	}


	/// <summary>
	/// Represents an action that sets the drawing setup.
	/// </summary>
	/// <seealso cref="ApplicationStateAction" />
	public class SetDrawingSetupAction : ApplicationStateAction
	{
		private readonly DrawingSetup drawingSetup;

		/// <summary>
		/// Initializes a new instance of the <see cref="SetDrawingSetupAction" /> class.
		/// </summary>
		/// <param name="drawingSetup">The drawing setup.</param>
		public SetDrawingSetupAction(DrawingSetup drawingSetup)
		{
			// The setup is stored as given; no copy is made here.
			this.drawingSetup = drawingSetup;
		}

		/// <summary>
		/// Gets the drawing setup.
		/// </summary>
		public DrawingSetup DrawingSetup => this.drawingSetup;
	}





	/// <summary>
	/// Represents an action that sets the results drawing setup.
	/// </summary>
	/// <seealso cref="ApplicationStateAction" />
	public class SetResultsDrawingSetupAction : ApplicationStateAction
	{
		private readonly ResultsDrawingSetup resultsDrawingSetup;

		/// <summary>
		/// Initializes a new instance of the <see cref="SetResultsDrawingSetupAction" /> class.
		/// </summary>
		/// <param name="resultsDrawingSetup">The result drawing setup.</param>
		public SetResultsDrawingSetupAction(ResultsDrawingSetup resultsDrawingSetup)
		{
			// The setup is stored as given; no copy is made here.
			this.resultsDrawingSetup = resultsDrawingSetup;
		}

		/// <summary>
		/// Gets the result drawing setup.
		/// </summary>
		public ResultsDrawingSetup ResultsDrawingSetup => this.resultsDrawingSetup;
	}




	/// <summary>
	/// Represents an action that sets the concrete drawing settings.
	/// </summary>
	/// <seealso cref="ApplicationStateAction" />
	public class SetConcreteDrawingSettingsAction : ApplicationStateAction
	{
		private readonly ConcreteDrawingSettings concreteDrawingSettings;

		/// <summary>
		/// Initializes a new instance of the <see cref="SetConcreteDrawingSettingsAction" /> class.
		/// </summary>
		/// <param name="concreteDrawingSettings">The concrete drawing settings.</param>
		public SetConcreteDrawingSettingsAction(ConcreteDrawingSettings concreteDrawingSettings)
		{
			// The settings are stored as given; no copy is made here.
			this.concreteDrawingSettings = concreteDrawingSettings;
		}

		/// <summary>
		/// Gets the concrete drawing settings.
		/// </summary>
		public ConcreteDrawingSettings ConcreteDrawingSettings => this.concreteDrawingSettings;
	}




	/// <summary>
	/// Represents an action that sets the current stability shape.
	/// </summary>
	/// <seealso cref="ApplicationStateAction" />
	public class SetCurrentStabilityShape : ApplicationStateAction
	{
		/// <summary>
		/// The load case and the buckling shape within it are kept together, so both change in one
		/// action.
		/// </summary>
		private readonly int loadCaseId;
		private readonly int bucklingShapeId;

		/// <summary>
		/// Initializes a new instance of the <see cref="SetCurrentStabilityShape" /> class.
		/// </summary>
		/// <param name="loadCaseId">The LoadCase id.</param>
		/// <param name="bucklingShapeId">The BucklingShape id.</param>
		public SetCurrentStabilityShape(int loadCaseId, int bucklingShapeId)
		{
			// Neither id is checked for range or for existence here.
			this.loadCaseId = loadCaseId;
			this.bucklingShapeId = bucklingShapeId;
		}

		/// <summary>
		/// Gets the loadCaseId.
		/// </summary>
		public int LoadCaseId => this.loadCaseId;

		/// <summary>
		/// Gets the bucklingShapeId id.
		/// </summary>
		public int BucklingShapeId => this.bucklingShapeId;

		/// <inheritdoc />
		public override string ToString()
		{
			// Names both ids so the two can be told apart when the action is logged.
			return $"{nameof(SetCurrentStabilityShape)}, {nameof(LoadCaseId)}={LoadCaseId}, {nameof(BucklingShapeId)}={BucklingShapeId}";
		}
	}

	/// <summary>
	/// Stores the currently selected result view.
	/// </summary>
	public class SetSelectedViewAction : ApplicationStateAction
	{
		private readonly SelectedViewEnum selectedView;

		/// <summary>
		/// Initializes a new instance of the <see cref="SetSelectedViewAction" /> class.
		/// </summary>
		/// <param name="selectedView">The selected result view.</param>
		public SetSelectedViewAction(SelectedViewEnum selectedView)
		{
			// The view is stored as given; no range check is made on the enum value.
			this.selectedView = selectedView;
		}

		/// <summary>
		/// Gets selected view.
		/// </summary>
		public SelectedViewEnum SelectedView => this.selectedView;
	}

	/// <summary>
	/// Adds bolt assembly with materials.
	/// </summary>
	/// <seealso cref="SetStorageAction" />
	public class AddBoltAssemblyAction : SetStorageAction
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="AddBoltAssemblyAction" /> class.
		/// </summary>
		/// <param name="boltAssembly">The bolt assembly.</param>
		/// <param name="newMaterials">Newly added materials to the container.</param>
		/// <param name="updatedMaterials">
		/// Materials that were already present int the container but they was updated in the
		/// change.
		/// </param>
		/// <param name="currentStorage">The currenty used storage of Object Container.</param>
		public AddBoltAssemblyAction(IBoltAssembly boltAssembly, IList<IMaterial> newMaterials, IList<IMaterial> updatedMaterials, ContainerStorageImmutable currentStorage) : base()
		{
			// The new storage is built from currentStorage, and the changes below are made to it.
			var newStorage = new ContainerStorageImmutable(currentStorage);

			// If both lists are empty, the material container is not fetched at all. Both lists
			// must not be null.
			if (newMaterials.Count > 0 || updatedMaterials.Count > 0)
			{
				var materialContainer = newStorage.GetContainer<IMaterial>();

				// SetItem is keyed by Id, so a material whose Id is already present is replaced by
				// the later one.
				foreach (var mat in newMaterials)
				{
					materialContainer.SetItem(mat, mat.Id);
				}

				// Updated materials are written after the new ones, so if both lists hold the same
				// Id, the updated entry wins.
				foreach (var mat in updatedMaterials)
				{
					materialContainer.SetItem(mat, mat.Id);
				}
			}

			// The assembly is written after its materials, in the same new storage.
			var boltAssemblyContainer = newStorage.GetContainer<IBoltAssembly>();
			// An assembly whose Id already exists is replaced, not duplicated.
			boltAssemblyContainer.SetItem(boltAssembly, boltAssembly.Id);

			// Storage is only set once the new storage holds every change, so the action carries
			// the complete result.
			this.Storage = newStorage;
		}
	}
}
