using System.Linq;
using System.Windows;
using GALVENO.Services.NonConformity;
using GALVENO.Services.Setup;

namespace GALVENO.Services.Concrete.ReinforcedSection
{
	/// <summary>
	/// One row of tendons of a number of strands between a begin and an end point (one tendon lies
	/// at the begin point), given as <see cref="ReinfCreatorBarsLayer"/> gives its points; with a
	/// duct, each tendon lies in a duct of the row's duct diameter and is post-tensioned.
	/// </summary>
	public class TendonCreatorInLayer : ReinfCreatorBarsLayer
	{
		public int NumStrandsInTendon { get; set; } = 1;

		public int PrestressingOrder { get; set; } = 1;

		public double InclinationXZ { get; set; }

		public double InclinationXY { get; set; }

		public bool AddDuct { get; set; }

		public double TendonDuctDiameter { get; set; } = 0.06;

		public MaterialDuct MaterialDuct { get; set; }

		public bool IsDebondingTube { get; set; }

		public override INonConformityInSection CreateReinforcement(ICalculationSetup concSetup, bool clear)
		{
			this.ConcSetup = concSetup ?? this.ConcSetup;
			var found = new NonConformityInSection();
			if (this.ReinfSection == null || this.NumberReinfBars < 1)
			{
				return found;
			}

			int idDuct = this.AddDuct ? TendonCreatorCollectionBase.AddDucts(this.ReinfSection, this.Position(), this.NumberReinfBars, this.TendonDuctDiameter, this.MaterialDuct, this.IsDebondingTube, this.ConcSetup, found) : -1;
			TendonCreatorCollectionBase.AddTendons(this.ReinfSection, this.Position(), this.NumberReinfBars, this.TendonMaterial, this.NumStrandsInTendon, this.PrestressingOrder, this.InclinationXZ, this.InclinationXY, idDuct, this.ConcSetup, found);
			return found;
		}

		/// <summary>The row's position: the begin point for one, the line between the points for more.</summary>
		internal IBarTypePos Position()
		{
			return this.NumberReinfBars == 1 ? new BarTypePosSingleYZ(this.BeginPointCoord.X, this.BeginPointCoord.Y) : new BarTypePosLayerBetween2Points(this.BeginPointCoord, this.EndPointCoord);
		}

		/// <summary>
		/// Puts the row along the lower face of the component's bounds, at the cover of 30 mm plus half
		/// the row's duct from the faces.
		/// </summary>
		internal static T AlongLowerFace<T>(T layer, IReinforcedSection section, int componentIndex, double ductDiameter) where T : ReinfCreatorBarsLayer
		{
			var outline = section?.CrossSection?.Components.ElementAtOrDefault(componentIndex)?.Geometry?.Outline;
			if (outline != null)
			{
				var points = ReinfCreatorAllCssEdges.Vertices(outline);
				double c = 0.03 + ductDiameter / 2;
				layer.BeginPointX = points.Min(p => p.X) + c;
				layer.BeginPointY = points.Min(p => p.Y) + c;
				layer.EndPointX = points.Max(p => p.X) - c;
				layer.EndPointY = layer.BeginPointY;
			}

			return layer;
		}
	}
}
