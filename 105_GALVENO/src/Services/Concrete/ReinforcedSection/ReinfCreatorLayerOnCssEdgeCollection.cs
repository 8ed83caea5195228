using System.Collections.ObjectModel;
using GALVENO.Services.NonConformity;
using GALVENO.Services.Setup;
using GALVENO.StructModel.Libraries.CrossSection;

namespace GALVENO.Services.Concrete.ReinforcedSection
{
	/// <summary>
	/// Lays layers of bars along edges of the section's components (<see cref="ReinfCreatorLayerOnCssEdge"/>);
	/// a layer without a material takes the collection's.
	/// </summary>
	public class ReinfCreatorLayerOnCssEdgeCollection : ReinfCreatorSectBase
	{
		public ObservableCollection<ReinfCreatorLayerOnCssEdge> Layers { get; } = new ObservableCollection<ReinfCreatorLayerOnCssEdge>();

		/// <summary>Starts the collection with one layer along the component's lowest edge, at the section's covers.</summary>
		public void CreateDefaultLayer()
		{
			this.Layers.Clear();
			this.Layers.Add(new ReinfCreatorLayerOnCssEdge { LongReinfMaterial = this.LongReinfMaterial, IndexCssComponent = this.ComponentIndex, IndexEdgeActComp = System.Math.Max(0, this.FindEdge(true)) });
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

			foreach (ReinfCreatorLayerOnCssEdge layer in this.Layers)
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
