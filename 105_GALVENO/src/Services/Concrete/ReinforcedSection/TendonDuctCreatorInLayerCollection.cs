using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace GALVENO.Services.Concrete.ReinforcedSection
{
	/// <summary>
	/// Lays rows of ducts, each between its begin and end point (<see cref="TendonDuctCreatorInLayer"/>), in the section.
	/// </summary>
	public class TendonDuctCreatorInLayerCollection : TendonCreatorCollectionBase
	{
		public ObservableCollection<TendonDuctCreatorInLayer> Layers { get; } = new ObservableCollection<TendonDuctCreatorInLayer>();

		protected override IEnumerable<ReinfCreatorSectBase> LayerCreators => this.Layers;

		public override void CreateDefaultLayer()
		{
			this.Layers.Clear();
			var layer = new TendonDuctCreatorInLayer();
			this.Layers.Add(TendonCreatorInLayer.AlongLowerFace(layer, this.ReinfSection, this.ComponentIndex, layer.TendonDuctDiameter));
		}
	}
}
