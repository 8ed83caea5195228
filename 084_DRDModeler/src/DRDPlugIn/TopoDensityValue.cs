using System.Runtime.Serialization;

namespace DRDModeler.DRDPlugIn
{
	/// <summary>
	/// The density of the topology optimisation picked for the report: the density and the index of
	/// its entry among the densities offered.
	/// </summary>
	[DataContract]
	public class TopoDensityValue
	{
		public TopoDensityValue(double density, int value)
		{
			Density = density;
			Value = value;
		}

		/// <summary>
		/// Gets the density.
		/// </summary>
		[DataMember]
		public double Density { get; private set; }

		/// <summary>
		/// Gets the index of the density's entry.
		/// </summary>
		[DataMember]
		public int Value { get; private set; }
	}
}
