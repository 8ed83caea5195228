using System.Windows;
using GALVENO.StructModel.Libraries.Material;

namespace GALVENO.Services.Concrete.SectionModel
{
	/// <summary>
	/// A longitudinal bar of a section model: where it lies, its area and steel, the yield strength,
	/// modulus and ultimate strain the model takes for it.
	/// </summary>
	public class ModelBarComponent : ISectCompModel
	{
		public ModelBarComponent(Point position, double area, IMaterial material, double strength, double modulus, double ultimateStrain)
		{
			this.Position = position;
			this.Area = area;
			this.Material = material;
			this.Strength = strength;
			this.Modulus = modulus;
			this.UltimateStrain = ultimateStrain;
		}

		/// <inheritdoc/>
		public CssCompModelAttribute CompModelAttribute => CssCompModelAttribute.ReinfBar;

		public Point Position { get; }

		public double Area { get; }

		public IMaterial Material { get; }

		/// <summary>Gets the yield strength taken (fyd for a design model, else fyk), Pa.</summary>
		public double Strength { get; }

		public double Modulus { get; }

		/// <summary>Gets the ultimate strain taken (εud for a design model, else εuk).</summary>
		public double UltimateStrain { get; }
	}
}
