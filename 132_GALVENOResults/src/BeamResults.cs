using System;
using System.Xml.Serialization;
using GALVENO.StructModel.Structure;

namespace GALVENO.Results
{
	/// <summary>
	/// One row of a member's internal-forces table: the member's label, the position on it, the
	/// combination, and the six forces N, Vy, Vz, Mx, My, Mz that Result holds and Val0 to Val5
	/// give to the table's columns.
	/// </summary>
	[Serializable]
	public class BeamResults
	{
		/// <summary>Gets or sets the member's label ("M" and its id).</summary>
		public string Beam { get; set; }

		/// <summary>Gets or sets the position on the member.</summary>
		public double Dx { get; set; }

		/// <summary>Gets or sets the combination's label.</summary>
		public string Lc { get; set; }

		/// <summary>Gets or sets the key of the combination the row is taken from.</summary>
		public string IdKey { get; set; }

		/// <summary>Gets or sets the forces, a double[6] in the order N, Vy, Vz, Mx, My, Mz.</summary>
		public object Result { get; set; }

		/// <summary>Gets the member the row belongs to.</summary>
		[XmlIgnore]
		public IMember1D Member { get; private set; }

		public double Val0 => this.GetValue(0);

		public double Val1 => this.GetValue(1);

		public double Val2 => this.GetValue(2);

		public double Val3 => this.GetValue(3);

		public double Val4 => this.GetValue(4);

		public double Val5 => this.GetValue(5);

		/// <summary>Sets the member the row belongs to.</summary>
		public void SetBeam(IMember1D member)
		{
			this.Member = member;
		}

		private double GetValue(int index)
		{
			return this.Result is double[] values && index < values.Length ? values[index] : 0.0;
		}
	}
}
