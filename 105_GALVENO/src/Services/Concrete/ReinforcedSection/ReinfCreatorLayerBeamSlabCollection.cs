using System.Collections.ObjectModel;
using GALVENO.Services.NonConformity;
using GALVENO.Services.Setup;
using GALVENO.StructModel.Libraries.CrossSection;

namespace GALVENO.Services.Concrete.ReinforcedSection
{
	/// <summary>
	/// Lays the layers of a slab's bars in a beam's section (<see cref="ReinfCreatorLayerBeamSlab"/>);
	/// a layer without a material takes the collection's.
	/// </summary>
	public class ReinfCreatorLayerBeamSlabCollection : ReinfCreatorSectBase
	{
		public ObservableCollection<ReinfCreatorLayerBeamSlab> Layers { get; } = new ObservableCollection<ReinfCreatorLayerBeamSlab>();

		/// <summary>Starts the collection with two layers: one at the upper and one at the lower face.</summary>
		public void CreateDefaultLayer()
		{
			this.Layers.Clear();
			this.Layers.Add(new ReinfCreatorLayerBeamSlab { LongReinfMaterial = this.LongReinfMaterial, TypeLayer = SlabReinfLayer.LayerReinfUpperSide });
			this.Layers.Add(new ReinfCreatorLayerBeamSlab { LongReinfMaterial = this.LongReinfMaterial, TypeLayer = SlabReinfLayer.LayerReinfUnderside });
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

			foreach (ReinfCreatorLayerBeamSlab layer in this.Layers)
			{
				layer.LongReinfMaterial = layer.LongReinfMaterial ?? this.LongReinfMaterial;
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
