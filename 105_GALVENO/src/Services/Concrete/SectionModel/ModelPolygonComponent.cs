using System.Collections.Generic;
using System.Linq;
using CI.Geometry2D;
using GALVENO.StructModel.Libraries.Material;

namespace GALVENO.Services.Concrete.SectionModel
{
	/// <summary>
	/// A concrete region of a section model: its outline and openings (as polygons), its concrete,
	/// the strength and the ultimate strain the model takes for it.
	/// </summary>
	public class ModelPolygonComponent : ISectCompModel
	{
		public ModelPolygonComponent(IPolygon2D outline, IList<IPolygon2D> openings, IMaterial material, double strength, double ultimateStrain)
		{
			this.Outline = outline;
			this.Openings = openings ?? new List<IPolygon2D>();
			this.Material = material;
			this.Strength = strength;
			this.UltimateStrain = ultimateStrain;
		}

		/// <inheritdoc/>
		public CssCompModelAttribute CompModelAttribute => CssCompModelAttribute.Concrete;

		public IPolygon2D Outline { get; }

		public IList<IPolygon2D> Openings { get; }

		public IMaterial Material { get; }

		/// <summary>Gets the compressive strength taken (fcd for a design model, else fck), Pa.</summary>
		public double Strength { get; }

		/// <summary>Gets the ultimate compressive strain (εcu2).</summary>
		public double UltimateStrain { get; }

		/// <summary>Gets the area of the region, its openings taken off.</summary>
		public double Area => System.Math.Abs(SignedArea(this.Outline)) - this.Openings.Sum(o => System.Math.Abs(SignedArea(o)));

		private static double SignedArea(IPolygon2D polygon)
		{
			double area = 0.0;
			for (int i = 0; i < polygon.Count; i++)
			{
				var a = polygon[i];
				var b = polygon[(i + 1) % polygon.Count];
				area += a.X * b.Y - b.X * a.Y;
			}

			return area / 2.0;
		}
	}
}
