using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace GALVENO.Services.Concrete.ReinforcedSection
{
	/// <summary>
	/// Lays rows of tendons, each along an edge of a component (<see cref="TendonCreatorOnCssEdge"/>), in the section.
	/// </summary>
	public class TendonCreatorOnCssEdgeCollection : TendonCreatorCollectionBase
	{
		public ObservableCollection<TendonCreatorOnCssEdge> Layers { get; } = new ObservableCollection<TendonCreatorOnCssEdge>();

		protected override IEnumerable<ReinfCreatorSectBase> LayerCreators => this.Layers;

		public override void CreateDefaultLayer()
		{
			this.Layers.Clear();
			this.Layers.Add(new TendonCreatorOnCssEdge { TendonMaterial = this.TendonMaterial, IndexCssComponent = this.ComponentIndex, IndexEdgeActComp = System.Math.Max(0, this.FindEdge(true)) });
		}
	}
}
