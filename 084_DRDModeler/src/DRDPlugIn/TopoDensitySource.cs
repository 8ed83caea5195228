using System;

namespace DRDModeler.DRDPlugIn
{
	/// <summary>
	/// One density that the report offers for the topology optimisation picture: the density and
	/// the value type stored with it (<see cref="TopoDensityValue"/>). Densities sort by size.
	/// </summary>
	public class TopoDensitySource : IComparable<TopoDensitySource>
	{
		public TopoDensitySource(double density)
			: this(density, 0)
		{
		}

		public TopoDensitySource(double density, int valueType)
		{
			Density = density;
			ValueType = valueType;
		}

		public double Density { get; private set; }

		public int ValueType { get; private set; }

		public int CompareTo(TopoDensitySource other)
		{
			return other == null ? 1 : Density.CompareTo(other.Density);
		}

		public override string ToString()
		{
			return Density.ToString();
		}
	}
}
