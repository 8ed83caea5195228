using System;
using System.Collections.Generic;
using DRDModeler.Data;
using SyneLin.Common;

namespace DRDModeler.DRDPlugIn
{
	/// <summary>
	/// The DRD editor's view model (<see cref="DRDEditorVM"/>) as the item view models reach it
	/// through the container: its data, and the calls that they make on it.
	/// </summary>
	public interface IDRDEditorVM
	{
		IWrController<DRDDataContract> Wrapper { get; }

		/// <summary>The editor's drawing setup.</summary>
		DRDDrawingSetupWr SetupWrapper { get; }

		/// <summary>Deletes the stored file of a deleted DR design; true when that was done.</summary>
		bool RaiseDRDesignDeleted(Guid drdId);

		/// <summary>Brings the editor up to date after an item was made active or inactive.</summary>
		void UpdateBasedOnIsActive();

		/// <summary>The ids of the cross-sections that a haunch may end in beside the given one.</summary>
		IList<int> GetAvailableCssForHaunch(int cssId);

		/// <summary>Checks the serviceability limit again after its setting changed.</summary>
		void CheckServicabilityLimit(CheckSLSType checkType);
	}
}
