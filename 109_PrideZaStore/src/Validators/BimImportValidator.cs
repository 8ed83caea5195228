using CI.DataModel;
using CI.Geometry3D;
using GALVENO.StructModel;
using GALVENO.StructModel.Structure;
using SyneLin.OpenModel;
using SyneLin.OpenModel.Connection;
using PrideZa.Plugin;
using PrideZa.Plugin.Utilities;
using PrideZa.Store.Services;
using PrideZa.Store.States;
using PrideZa.Store.Utilities;
using System.Collections.Generic;

namespace PrideZa.Store.Validators
{
	/// <summary>
	/// Represents validation result types.
	/// </summary>
	public enum BimImportValidationResultType
	{
		/// <summary>
		/// Ok. Import now.
		/// </summary>
		Ok,
		/// <summary>
		/// Break the import.
		/// </summary>
		Break,
		/// <summary>
		/// Try to import all.
		/// </summary>
		SyncAll,
		// Values that files of another version name (026's BimImportValidator and BimService): appended, so stored numbers keep theirs.
		Continue,
		Cancel,
		Reimport,
		Invalid
	}

	/// <summary>
	/// User prompts used during import; each Ask method returns whether to go on.
	/// </summary>
	public interface IBimImportInteractions
	{
		bool AskContinueSyncOrBreak(string message);
		bool AskSyncAllOrBreak(string message);
		void ShowError(string message);
	}
	
	/// <summary>
	/// Validates BIM import and returns a result type of Ok, Break or SyncAll.
	/// </summary>
	public interface IBimImportValidator
	{
		BimImportValidationResult Validate(IList<SelectedItem> items2sync, List<ModelBIM> modelBIMs, IStructuralModel structuralModel);

		BimImportValidationResult ValidateMergedDesignMembers(IList<SelectedItem> items2sync, List<ModelBIM> modelBIMs, IStructuralModel structuralModel);
	}
}
