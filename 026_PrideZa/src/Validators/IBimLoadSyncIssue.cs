/*
 * Describes a load sync issue by its affected model item and its severity.
 */
namespace PrideZa.Validators
{
	using CI.DataModel;
	using SyneLin.OpenModel.Message;

	internal interface IBimLoadSyncIssue
	{
		IModelItem Item { get;  }

		NonConformitySeverity Severity { get; }


	}
}
