using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace GALVENO.Services.Concrete.ReinforcedSection
{
	/// <summary>
	/// Lays rows of tendons, each between its begin and end point (<see cref="TendonCreatorInLayer"/>), in the section.
	/// </summary>
	public class TendonCreatorInLayerCollection : TendonCreatorCollectionBase
	{
		public ObservableCollection<TendonCreatorInLayer> Layers { get; } = new ObservableCollection<TendonCreatorInLayer>();

		protected override IEnumerable<ReinfCreatorSectBase> LayerCreators => this.Layers;

		public override void CreateDefaultLayer()
		{
			this.Layers.Clear();
			var layer = new TendonCreatorInLayer { TendonMaterial = this.TendonMaterial };
			this.Layers.Add(TendonCreatorInLayer.AlongLowerFace(layer, this.ReinfSection, this.ComponentIndex, layer.TendonDuctDiameter));
		}
	}
}
