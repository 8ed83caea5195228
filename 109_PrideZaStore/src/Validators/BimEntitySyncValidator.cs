/*
 * Contracts for checking whether selected items can be synchronized with new BIM models against
 * the current structural model. A result gives a pass flag and a message, and the geometry
 * validator adds a check for merged design members.
 */
using GALVENO.StructModel;
using PrideZa.Plugin;
using PrideZa.Store.States;
using System.Collections.Generic;

namespace PrideZa.Store.Validators
{
	public interface IBimEntitySyncValidator
	{
		IBimEntitySyncValidatorResult Validate(IList<SelectedItem> items2sync, IList<ModelBIM> newBimModels, IStructuralModel currentStructuralModel);
	}

	public interface IBimEntitySyncValidatorResult
	{
		bool Result { get; }
		string GetMessage();
	}

	public interface IBimGeometrySyncValidator : IBimEntitySyncValidator
	{
		IBimEntitySyncValidatorResult ValidateMergedDesignMembers(IList<SelectedItem> items2sync, List<ModelBIM> modelBIMs, IStructuralModel structuralModel);
	}
}
