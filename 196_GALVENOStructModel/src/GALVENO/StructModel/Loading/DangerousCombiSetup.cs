using System.Collections.Generic;

namespace GALVENO.StructModel.Loading
{
	/// <summary>
	/// What the dangerous combinations are sought for: the extremes asked for, whether per
	/// construction stage, and whether a progress is shown.
	/// </summary>
	public class DangerousCombiSetup : IDangerousCombiSetup
	{
		/// <summary>Gets the extremes asked for, each once, in the order they were added.</summary>
		public IList<DangerousItem> Items { get; } = new List<DangerousItem>();

		public bool CalcCombiForStage { get; set; }

		public bool CreateProgress { get; set; }

		public void Add(DangerousItem item)
		{
			if (!Items.Contains(item))
			{
				Items.Add(item);
			}
		}
	}
}
