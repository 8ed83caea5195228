using System.Windows;
using CI.Geometry2D;
using GALVENO.StructModel.Libraries.Material;

namespace StructuralModelTools
{
	/// <summary>
	/// A material's elastic constants and a diagram's extent as the open model checks name them.
	/// </summary>
	public static class MaterialExtensions
	{
		/// <summary>The modulus of elasticity, E.</summary>
		public static double GetAx(this IMaterial material) => material.E;

		/// <summary>The shear modulus, G.</summary>
		public static double GetEx(this IMaterial material) => material.G;

		/// <summary>Poisson's ratio.</summary>
		public static double GetExx(this IMaterial material) => material.Poisson;

		/// <summary>The rectangle that holds the diagram's points.</summary>
		public static Rect GetExtends(this IPolygon2D diagram) => diagram.Bounds;
	}
}
