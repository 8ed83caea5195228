using System.Collections.ObjectModel;
using GALVENO.Services.Concrete.SectionModel;
using GALVENO.Services.NonConformity;
using GALVENO.Services.Setup;
using GALVENO.StructModel.Libraries.CrossSection;

namespace GALVENO.Services.Concrete.ReinforcedSection
{
	/// <summary>
	/// Lays the layers of a slab reinforced in two directions (<see cref="TwoWaySlabLayerCreator"/>);
	/// a layer without a material takes the collection's, a layer laid on the previous one takes
	/// that layer's cover and diameter.
	/// </summary>
	public class TwoWaySlabLayerCreatorCollection : ReinfCreatorSectBase
	{
		public ObservableCollection<TwoWaySlabLayerCreator> Layers { get; } = new ObservableCollection<TwoWaySlabLayerCreator>();

		/// <summary>
		/// Starts the collection with the two main layers at the upper face: the main bars at the
		/// cover, the secondary ones across them, laid on them.
		/// </summary>
		public void CreateDefaultLayer()
		{
			this.Layers.Clear();
			this.Layers.Add(new TwoWaySlabLayerCreator { LongReinfMaterial = this.LongReinfMaterial });
			this.Layers.Add(new TwoWaySlabLayerCreator { LongReinfMaterial = this.LongReinfMaterial, LayerAngle = System.Math.PI / 2, ReinfLayerAttribute = ReinforcementAttribute.ReinforcementSecondVert, TypeLayerCoverInx = 2, Cover = 0 });
		}

		public override INonConformityInSection CreateReinforcement(ICalculationSetup concSetup, bool clear)
		{
			this.ConcSetup = concSetup ?? this.ConcSetup;
			var found = new NonConformityInSection();
			if (this.ReinfSection == null)
			{
				return found;
			}

			if (clear)
			{
				this.ReinfSection.LongReinf.Groups.Clear();
			}

			foreach (TwoWaySlabLayerCreator layer in this.Layers)
			{
				layer.LongReinfMaterial = layer.LongReinfMaterial ?? this.LongReinfMaterial;
				TwoWaySlabLayerCreator previous = null;
				foreach (TwoWaySlabLayerCreator other in this.Layers)
				{
					if (other == layer)
					{
						break;
					}

					previous = other.TypeLayer == layer.TypeLayer ? other : previous;
				}

				if (previous != null)
				{
					layer.PreviousLayerCover = previous.CalcEdgeCover();
					layer.PreviousLayerDiameter = previous.MainReinfDiameter;
				}

				if (this.HandOn(layer))
				{
					found.AddNonConformity(layer.CreateReinforcement(this.ConcSetup, false));
				}
			}

			return found;
		}

		protected override bool SuitsComponent(ICssComponent component)
		{
			return component.Geometry?.Outline != null;
		}
	}
}
