using System;
using System.Linq;
using GALVENO.Services.NonConformity;
using GALVENO.Services.Setup;
using GALVENO.StructModel.Libraries.CrossSection;

namespace GALVENO.Services.Concrete.ReinforcedSection
{
	/// <summary>
	/// Lays a layer of looped bars (links) in the section's shear reinforcement: bars of a diameter
	/// across the section's width at their distance in the first direction (the first bar at half the
	/// distance from the section's side unless given), at the upper and lower covers, their end edges
	/// no shorter than the code's least anchorage length where it gives one.
	/// </summary>
	public class ShearLoopedBarsCreator : ReinfCreatorSectBase
	{
		private Func<double, double?> minAnchorageLength;

		public double Diameter { get; set; } = 0.008;

		public double InnerDiameterOfMandrel { get; set; } = 0.032;

		public double BarsDistanceFirstDir { get; set; } = 0.2;

		public double BarsDistanceSecondDir { get; set; } = 0.2;

		public double UpperCover { get; set; } = 0.03;

		public double LowerCover { get; set; } = 0.03;

		/// <summary>Gets or sets the length of the bars' end edges.</summary>
		public double EndEdgeLength { get; set; }

		/// <summary>Gets or sets the given distance of the first bar's centre from the section's side.</summary>
		public double FirstBarEdgeDist { get; set; } = 0.05;

		public TypeFirstBarEdgeDist TypeFirstBarEdgeDist { get; set; } = TypeFirstBarEdgeDist.FromBarsDistance;

		/// <summary>Takes the code's least anchorage length of a shear bar of a diameter.</summary>
		public void SetMinAnchorageLengthShearReinfFuncs(Func<double, double?> minAnchorageLengthShearReinf)
		{
			this.minAnchorageLength = minAnchorageLengthShearReinf;
		}

		/// <summary>Adds the layer of looped bars to the section's shear reinforcement (in place of its layers where clear is set).</summary>
		public INonConformityInSection CreateShearLoopedBar(ICalculationSetup concSetup, bool clear)
		{
			this.ConcSetup = concSetup ?? this.ConcSetup;
			var found = new NonConformityInSection();
			if (this.ReinfSection?.CrossSection == null)
			{
				return found;
			}

			var loopedBars = this.ReinfSection.ShearReinf.LoopedBars;
			if (clear)
			{
				loopedBars.Clear();
			}

			ShearLoopedBars layer = this.CreateLayer(this.ReinfSection as IReinforcedSectionObserver);
			layer.Id = loopedBars.Count + 1;
			layer.Diameter = this.Diameter;
			layer.Material = this.StirrupMaterial;
			layer.InnerDiameterOfMandrel = this.InnerDiameterOfMandrel;
			layer.BarsDistanceFirstDir = this.BarsDistanceFirstDir;
			layer.BarsDistanceSecondDir = this.BarsDistanceSecondDir;
			layer.UpperCover = this.UpperCover;
			layer.LowerCover = this.LowerCover;
			layer.EndEdgeLength = System.Math.Max(this.EndEdgeLength, this.minAnchorageLength?.Invoke(this.Diameter) ?? 0);
			layer.FirstBarEdgeDist = this.FirstBarEdgeDist;
			layer.TypeFirstBarEdgeDist = this.TypeFirstBarEdgeDist;
			LayBars(layer, this.ReinfSection);
			loopedBars.Add(layer);
			return found;
		}

		public override INonConformityInSection CreateReinforcement(ICalculationSetup concSetup, bool clear)
		{
			return this.CreateShearLoopedBar(concSetup, clear);
		}

		/// <summary>Lays the layer's bars across the section's width at their distance in the first direction.</summary>
		internal static void LayBars(ShearLoopedBars layer, IReinforcedSection reinfSection)
		{
			var points = reinfSection?.CrossSection?.Components
				.Where(c => c.Geometry?.Outline != null)
				.SelectMany(c => ReinfCreatorAllCssEdges.Vertices(c.Geometry.Outline))
				.ToList();
			layer.Bars.Clear();
			if (points == null || points.Count == 0)
			{
				return;
			}

			double width = points.Max(p => p.X) - points.Min(p => p.X);
			double distance = layer.BarsDistanceFirstDir;
			double first = layer.TypeFirstBarEdgeDist == TypeFirstBarEdgeDist.SpecifiedValue ? layer.FirstBarEdgeDist : distance / 2;
			int count = distance > 1e-9 && width >= 2 * first ? (int)System.Math.Floor((width - 2 * first) / distance + 1e-9) + 1 : 1;
			for (int i = 0; i < count; i++)
			{
				layer.Bars.Add(new OneLoopedBar(layer.Diameter));
			}
		}

		/// <summary>The new layer: a plain one here.</summary>
		protected virtual ShearLoopedBars CreateLayer(IReinforcedSectionObserver observer)
		{
			return new ShearLoopedBars(observer);
		}

		protected override bool SuitsComponent(ICssComponent component)
		{
			return component.Geometry?.Outline != null;
		}
	}
}
