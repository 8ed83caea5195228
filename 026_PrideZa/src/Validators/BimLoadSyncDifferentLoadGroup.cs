/*
 * Error-severity issue holding a current load case whose load group id differs from that of the
 * imported load case with its id.
 */
using CI.DataModel;
using SyneLin.OpenModel.Message;
using PrideZa.Store.Validators;
using GALVENO.StructModel.Loading;

namespace PrideZa.Validators
{
	internal sealed class BimLoadSyncDifferentLoadGroup: IBimLoadSyncIssue
	{
		public BimLoadSyncDifferentLoadGroup(ILoadCase loadCase)
		{
			Item = loadCase;
		}

		public IModelItem Item { get; }

		public NonConformitySeverity Severity => NonConformitySeverity.Error;
	}
}
