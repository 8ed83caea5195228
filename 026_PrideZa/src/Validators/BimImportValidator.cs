/*
 * Runs the sync validators in a fixed order and turns their outcomes, plus the user's reply to a
 * shown message, into a continue, reimport or cancel result. A geometry failure, or a load failure
 * of warning severity, ends the run at once and lets the user choose between reimport and cancel.
 * Otherwise the material and cross-section results are gathered with the load result, and all
 * failures are shown together in one prompt.
 */
using System.Collections.Generic;
using System.Linq;
using CI.Hub;
using PrideZa.Diagnostics;
using PrideZa.Plugin;
using PrideZa.Store.States;
using PrideZa.Store.Validators;
using GALVENO.StructModel;

namespace PrideZa.Validators
{
	/// <summary>
	/// Class defines validation for imported  Bim.
	/// </summary>
	public class BimImportValidator : IBimImportValidator
	{
		private readonly IBimImportInteractions bimImportInteractions;
		private readonly IBimGeometrySyncValidator geometryValidator;
		private readonly IBimMaterialSyncValidator materialValidator;
		private readonly IBimCrossSectionSyncValidator crossSectionValidator;
		private readonly IBimLoadSyncValidator loadValidator;

		public BimImportValidator(IBimImportInteractions bimImportInteractions,
			IBimGeometrySyncValidator geometryValidator,
			IBimLoadSyncValidator loadValidator,
			IBimMaterialSyncValidator materialSyncValidator,
			IBimCrossSectionSyncValidator crossSectionSyncValidator)
		{
			this.bimImportInteractions = bimImportInteractions;
			this.geometryValidator = geometryValidator;
			this.loadValidator = loadValidator;
			this.materialValidator = materialSyncValidator;
			this.crossSectionValidator = crossSectionSyncValidator;
		}

		private static readonly IIdeaLogger ideaLogger = IdeaLoggerFactory.Create<BimImportValidator>();

		/// <summary>
		/// Validates whether the selected items can be synchronized with the imported BIM models
		/// </summary>
		/// <param name="items2sync">Items to synchronize</param>
		/// <param name="modelBIMs">Imported BIM models</param>
		/// <param name="structuralModel">Current structural model</param>
		/// <returns></returns>
		public BimImportValidationResult Validate(IList<SelectedItem> items2sync, List<ModelBIM> modelBIMs, IStructuralModel structuralModel)
		{
			ideaLogger.Info("User started Validate action");
			// Geometry runs first; when it fails, no other validator is called.
			IBimEntitySyncValidatorResult geometryResult = geometryValidator.Validate(items2sync, modelBIMs, structuralModel);
			if (!geometryResult.Result)
			{
				// A true reply to the geometry message asks for reimport, and a false reply
				// cancels.
				var geometryValidationResult = new BimImportValidationResult()
				{
					Type = bimImportInteractions.ShowMessage(geometryResult.GetMessage()) ? BimImportValidationResultType.Reimport : BimImportValidationResultType.Cancel,
				};
				ideaLogger.Info($"Geometry validation failed, result is {geometryValidationResult.Type}");
				return geometryValidationResult;
			}

			var loadResult = loadValidator.Validate(items2sync, modelBIMs, structuralModel);
			if (!loadResult.Result)
			{
				// Only a load result that is a BimLoadSyncValidatorResult with Warning severity
				// ends the run here; other load failures fall through and are reported together
				// with the material and cross-section issues.
				if ((loadResult as BimLoadSyncValidatorResult)?.Severity == SyneLin.OpenModel.Message.NonConformitySeverity.Warning)
				{
					var loadValidationResult = new BimImportValidationResult()
					{
						Type = bimImportInteractions.ShowMessage(loadResult.GetMessage()) ? BimImportValidationResultType.Reimport : BimImportValidationResultType.Cancel
					};
					ideaLogger.Info($"Load validation failed, result is {loadValidationResult.Type}");
					return loadValidationResult;
				}
			}


			var materialResult = materialValidator.Validate(items2sync, modelBIMs, structuralModel);

			var crossSectionResult = crossSectionValidator.Validate(items2sync, modelBIMs, structuralModel);

			// The load result is listed again so that a failing load result that wasn't a warning
			// still reaches the combined prompt; passing results are filtered out below.
			IBimEntitySyncValidatorResult[] results = { loadResult, materialResult, crossSectionResult };
			// Check if validation has issues
			if (results.Any(r => !r.Result))
			{
				// Failing messages are separated by a blank line, so failing load and material
				// results give two blocks of text in one prompt.
				var message = string.Join(System.Environment.NewLine + System.Environment.NewLine,
					results.Where(r => !r.Result).Select(r => r.GetMessage()));
				// A false reply cancels; a true reply, or no failures at all, yields Continue.
				if (!bimImportInteractions.ShowMessage(message))
				{
					ideaLogger.Info("Validation is error and user cancelled action");
					return new BimImportValidationResult() { Type = BimImportValidationResultType.Cancel}; // break the operation
				}
			}

			ideaLogger.Info("Validation is OK and user continue handle or accepted issues");
			return new BimImportValidationResult() { Type = BimImportValidationResultType.Continue };
		}

		/// <summary>
		/// Checks geometry only. A failure is shown to the user, but the reply is ignored, so the
		/// result is Cancel whenever geometry fails and Continue otherwise.
		/// </summary>
		public BimImportValidationResult ValidateMergedDesignMembers(IList<SelectedItem> items2sync, List<ModelBIM> modelBIMs, IStructuralModel structuralModel)
		{
			ideaLogger.Info("User started ValidateMergedDesignMembers action");
			IBimEntitySyncValidatorResult geometryResult = geometryValidator.Validate(items2sync, modelBIMs, structuralModel);
			if (!geometryResult.Result)
			{
				bimImportInteractions.ShowMessage(geometryResult.GetMessage());
			}

			return new BimImportValidationResult() 
			{ 
				Type = geometryResult.Result ? BimImportValidationResultType.Continue : BimImportValidationResultType.Cancel 
			};
		}
	}
}
