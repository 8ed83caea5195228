using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using GALVENO.Services.NonConformity;
using GALVENO.Services.Setup;
using GALVENO.StructModel.Libraries.CrossSection;

namespace GALVENO.Services.Concrete.ReinforcedSection
{
	/// <summary>
	/// Lays layers of bars, each between its begin and end point (<see cref="ReinfCreatorBarsLayer"/>),
	/// in the section; a layer without a material takes the collection's.
	/// </summary>
	public class ReinfCreatorBarsLayerCollection : ReinfCreatorSectBase
	{
		public ObservableCollection<ReinfCreatorBarsLayer> Layers { get; } = new ObservableCollection<ReinfCreatorBarsLayer>();

		/// <summary>
		/// Starts the collection with one layer: its bars along the lower face of the component's
		/// bounds, at the cover of 30 mm plus half a bar from the faces.
		/// </summary>
		public void CreateDefaultLayer()
		{
			this.Layers.Clear();
			var layer = new ReinfCreatorBarsLayer { LongReinfMaterial = this.LongReinfMaterial };
			var outline = this.ReinfSection?.CrossSection?.Components.ElementAtOrDefault(this.ComponentIndex)?.Geometry?.Outline;
			if (outline != null)
			{
				var points = ReinfCreatorAllCssEdges.Vertices(outline);
				double c = 0.03 + layer.LongReinfDiameter / 2;
				double bottom = points.Min(p => p.Y) + c;
				layer.BeginPointX = points.Min(p => p.X) + c;
				layer.BeginPointY = bottom;
				layer.EndPointX = points.Max(p => p.X) - c;
				layer.EndPointY = bottom;
			}

			this.Layers.Add(layer);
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

			foreach (ReinfCreatorBarsLayer layer in this.Layers)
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
