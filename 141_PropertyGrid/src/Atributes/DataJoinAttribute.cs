using System;

namespace PropertyGrid.Atributes
{
	/// <summary>
	/// Joins two components of the bound model: the item reads a new object of the target type built from both components' geometries and materials.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field, AllowMultiple = false)]
	public class DataJoinAttribute : Attribute
	{
		public DataJoinAttribute(Type targetValue)
		{
			this.TargetValue = targetValue;
		}

		/// <summary>The type built from geometry 1, geometry 2, material 1 and material 2.</summary>
		public Type TargetValue { get; }
	}
}
