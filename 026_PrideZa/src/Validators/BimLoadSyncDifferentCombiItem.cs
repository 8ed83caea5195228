/*
 * Error-severity issue holding a current-model load combination whose matched combi item has a
 * quotient differing from the imported one beyond 1e-10.
 */
using CI.DataModel;
using SyneLin.OpenModel.Message;
using PrideZa.Store.Validators;
using GALVENO.StructModel.Loading;

namespace PrideZa.Validators
{
	internal sealed class BimLoadSyncDifferentCombiItem : IBimLoadSyncIssue
	{
		public BimLoadSyncDifferentCombiItem(ICombiInput combination)
		{
			Item = combination;
		}

		public IModelItem Item { get; }

		public NonConformitySeverity Severity => NonConformitySeverity.Error;
	}
}
