/*
 * Redux action holding substructures keyed by int; ModifiedSubStructures has a public setter, so
 * the dictionary can be swapped later.
 */
using System.Collections.Generic;
using GALVENO.StructModel.Structure;
using Redux;

namespace PrideZa.SMemberStore.Actions
{
	public class UpdateSubStructureAction : IAction
	{
		public IDictionary<int, ISubStructure> ModifiedSubStructures { get; set; }

		public UpdateSubStructureAction(IDictionary<int, ISubStructure> modifiedSubStructures)
		{
			ModifiedSubStructures = modifiedSubStructures;
		}
	}
}
