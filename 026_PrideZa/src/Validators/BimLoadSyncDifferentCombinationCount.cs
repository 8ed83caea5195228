/*
 * Warning-severity issue without an item, raised when load combination counts or ids differ from
 * the imported model.
 */
using CI.DataModel;
using SyneLin.OpenModel.Message;
using PrideZa.Store.Validators;

namespace PrideZa.Validators
{
	internal sealed class BimLoadSyncDifferentCombinationCount : IBimLoadSyncIssue
	{
		public IModelItem Item => null;

		public NonConformitySeverity Severity => NonConformitySeverity.Warning;
	}
}
