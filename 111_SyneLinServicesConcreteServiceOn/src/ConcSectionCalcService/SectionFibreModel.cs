using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using CI.Geometry2D;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Libraries.Material;

namespace CI.CalcServices.Servises.ConcSectionCalcService
{
	/// <summary>
	/// A reinforced section taken apart for its calculation: the concrete as a grid of fibres over
	/// its components (openings left out), the vertices of the concrete's outlines, and the
	/// longitudinal bars with their materials.
	/// </summary>
	internal class SectionFibreModel
	{
		/// <summary>The number of grid cells along the longer side of the concrete's bounds.</summary>
		private const int GridDivisions = 60;

		public SectionFibreModel(IReinforcedSection section)
		{
			IPolygon2D polygon = null;
			var outlines = new List<IPolygon2D>();
			var openings = new List<IPolygon2D>();
			foreach (ICssComponent component in section.CrossSection.Components)
			{
				if (this.Concrete == null)
				{
					this.Concrete = component.Material as IMatConcrete;
				}

				outlines.Add(Discretize(component.Geometry.Outline));
				openings.AddRange(component.Geometry.Openings.Select(Discretize));
			}

			this.Vertices = outlines.SelectMany(o => o).Concat(openings.SelectMany(o => o)).Distinct().ToList();
			double minY = this.Vertices.Min(p => p.X), maxY = this.Vertices.Max(p => p.X);
			double minZ = this.Vertices.Min(p => p.Y), maxZ = this.Vertices.Max(p => p.Y);
			double cell = System.Math.Max(maxY - minY, maxZ - minZ) / GridDivisions;
			int ny = System.Math.Max(1, (int)System.Math.Ceiling((maxY - minY) / cell - 1e-9)), nz = System.Math.Max(1, (int)System.Math.Ceiling((maxZ - minZ) / cell - 1e-9));
			double dy = (maxY - minY) / ny, dz = (maxZ - minZ) / nz;
			for (int i = 0; i < ny; i++)
			{
				for (int j = 0; j < nz; j++)
				{
					var centre = new Point(minY + (i + 0.5) * dy, minZ + (j + 0.5) * dz);
					if (outlines.Any(o => PointInsideRegion2D.IsInPolygon(o, centre, 1e-12, true)) && !openings.Any(o => PointInsideRegion2D.IsInPolygon(o, centre, 1e-12, false)))
					{
						this.ConcreteFibres.Add(new SectionFibre(centre.X, centre.Y, dy * dz, 0.0));
					}
				}
			}

			foreach (IReinfBarsGroupBase group in section.LongReinf.Groups)
			{
				foreach (IReinfBarBase bar in group.Bars)
				{
					this.Bars.Add(new SectionFibre(bar.CentrePoint.X, bar.CentrePoint.Y, bar.As, bar.Diameter));
					this.BarMaterials.Add(bar.Material ?? group.Material);
					this.BarIds.Add(bar.Id);
				}
			}
		}

		/// <summary>Gets the concrete of the section (of its first component).</summary>
		public IMatConcrete Concrete { get; }

		public IList<SectionFibre> ConcreteFibres { get; } = new List<SectionFibre>();

		/// <summary>Gets the vertices of the concrete's outlines and openings.</summary>
		public IList<Point> Vertices { get; }

		public IList<SectionFibre> Bars { get; } = new List<SectionFibre>();

		/// <summary>Gets the ids of the section's bars, in the order of <see cref="Bars"/>.</summary>
		public IList<int> BarIds { get; } = new List<int>();

		/// <summary>Gets the material of each bar, in the order of the bars.</summary>
		public IList<IMaterial> BarMaterials { get; } = new List<IMaterial>();

		/// <summary>Gets the area of the concrete.</summary>
		public double ConcreteArea => this.ConcreteFibres.Sum(f => f.Area);

		private static IPolygon2D Discretize(IPolyLine2D outline)
		{
			IPolygon2D polygon = null;
			new PolyLine2DDiscretizator { Angle = 5.0 }.Discretize(outline, ref polygon, null);
			if (polygon.Count > 1 && (polygon[0] - polygon[polygon.Count - 1]).Length < 1e-12)
			{
				polygon.RemoveAt(polygon.Count - 1);
			}

			return polygon;
		}
	}
}
