/*
 * Error-severity issue holding a current-model load combination in which some combi item found no
 * matching load case or combination in the imported combination.
 */
using CI.DataModel;
using SyneLin.OpenModel.Message;
using PrideZa.Store.Validators;
using GALVENO.StructModel.Loading;

namespace PrideZa.Validators
{
	internal sealed class BimLoadSyncCombiItemNotExists : IBimLoadSyncIssue
	{
		public BimLoadSyncCombiItemNotExists(ICombiInput combination)
		{
			Item = combination;
		}

		public IModelItem Item { get; }

		public NonConformitySeverity Severity => NonConformitySeverity.Error;
	}
}
