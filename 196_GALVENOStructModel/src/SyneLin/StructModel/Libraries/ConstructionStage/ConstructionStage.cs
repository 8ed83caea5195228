using System.Collections.Generic;
using System.Linq;
using CI.DataModel;
using GALVENO.StructModel.Loading;

namespace SyneLin.StructModel.Libraries.ConstructionStage
{
	/// <summary>
	/// A construction stage of the structure: its time, the load cases that act from it on, the
	/// combinations checked in it and the other items put into it.
	/// </summary>
	public class ConstructionStage : ElementBase, IConstructionStage, IStoreItemInStage
	{
		private readonly List<IModelItem> items = new List<IModelItem>();

		/// <inheritdoc/>
		public string Description { get; set; }

		/// <inheritdoc/>
		public StageType Type { get; set; }

		/// <inheritdoc/>
		public double Time { get; set; }

		/// <inheritdoc/>
		public double Age { get; set; }

		/// <inheritdoc/>
		public double RelativeStrEdgeB { get; set; }

		/// <inheritdoc/>
		public double RelativeStrEdgeE { get; set; } = 1.0;

		/// <inheritdoc/>
		public IList<ILoadCase> LoadCases { get; } = new List<ILoadCase>();

		/// <inheritdoc/>
		public IList<ICombiInput> Combinations { get; } = new List<ICombiInput>();

		/// <inheritdoc/>
		public string LoadCasesText => string.Join(", ", this.LoadCases.Select(lc => lc.Name));

		/// <inheritdoc/>
		public string CombinationsText => string.Join(", ", this.Combinations.Select(c => c.Name));

		/// <inheritdoc/>
		public IEnumerable<IModelItem> GetConnectedItems()
		{
			return this.LoadCases.Cast<IModelItem>().Concat(this.Combinations).Concat(this.items);
		}

		/// <summary>Puts a load case, a combination or another item of the model into the stage.</summary>
		/// <param name="item">The item.</param>
		public void Add(IModelItem item)
		{
			if (item is ILoadCase loadCase)
			{
				this.LoadCases.Add(loadCase);
			}
			else if (item is ICombiInput combination)
			{
				this.Combinations.Add(combination);
			}
			else
			{
				this.items.Add(item);
			}
		}
	}
}
