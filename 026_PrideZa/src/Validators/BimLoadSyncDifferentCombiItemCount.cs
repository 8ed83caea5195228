/*
 * Error-severity issue holding a current-model load combination whose combi item count differs
 * from that of the imported combination with the same id.
 */
using CI.DataModel;
using SyneLin.OpenModel.Message;
using PrideZa.Store.Validators;
using GALVENO.StructModel.Loading;

namespace PrideZa.Validators
{
	internal sealed class BimLoadSyncDifferentCombiItemCount : IBimLoadSyncIssue
	{
		public BimLoadSyncDifferentCombiItemCount(ICombiInput combination)
		{
			Item = combination;
		}

		public IModelItem Item { get; }

		public NonConformitySeverity Severity => NonConformitySeverity.Error;
	}
}
