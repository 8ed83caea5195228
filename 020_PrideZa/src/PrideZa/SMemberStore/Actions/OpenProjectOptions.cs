using PrideZa.Structure.Services;

namespace PrideZa.SMemberStore.Actions
{
	/// <summary>
	/// How a project opens in the store: the substructure (the member) shown first and the check
	/// service that checks it.
	/// </summary>
	public sealed class OpenProjectOptions
	{
		public OpenProjectOptions(int subStructureId, ICheckService checkService)
		{
			SubStructureId = subStructureId;
			CheckService = checkService;
		}

		public int SubStructureId { get; }

		public ICheckService CheckService { get; }
	}
}
