using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace GALVENO.Services.Concrete.ReinforcedSection
{
	/// <summary>
	/// Lays rows of ducts, each along an edge of a component (<see cref="TendonDuctCreatorOnCssEdge"/>), in the section.
	/// </summary>
	public class TendonDuctCreatorOnCssEdgeCollection : TendonCreatorCollectionBase
	{
		public ObservableCollection<TendonDuctCreatorOnCssEdge> Layers { get; } = new ObservableCollection<TendonDuctCreatorOnCssEdge>();

		protected override IEnumerable<ReinfCreatorSectBase> LayerCreators => this.Layers;

		public override void CreateDefaultLayer()
		{
			this.Layers.Clear();
			this.Layers.Add(new TendonDuctCreatorOnCssEdge { IndexCssComponent = this.ComponentIndex, IndexEdgeActComp = System.Math.Max(0, this.FindEdge(true)) });
		}
	}
}
