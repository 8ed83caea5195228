using System.Collections.Generic;
using System.Windows;

namespace GALVENO.StructModel.Loading
{
	/// <summary>
	/// The summed impulse of loads along a span, one vector per load component (X the force,
	/// Y the force times its arm), as the load re-distribution of the structural model adds it up.
	/// </summary>
	public class Impulse
	{
		public Impulse()
		{
			Forces = new Dictionary<LoadImpulseComponent, Vector>();
			foreach (LoadImpulseComponent component in System.Enum.GetValues(typeof(LoadImpulseComponent)))
			{
				Forces[component] = new Vector();
			}
		}

		/// <summary>Gets the summed vector of each component.</summary>
		public IDictionary<LoadImpulseComponent, Vector> Forces { get; }

		public Vector GetValue(LoadImpulseComponent component)
		{
			return Forces[component];
		}

		public void SetValue(LoadImpulseComponent component, Vector value)
		{
			Forces[component] = value;
		}
	}
}
