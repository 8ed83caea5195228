namespace GALVENO.Results
{
	/// <summary>
	/// A value at a position along a member or a tendon.
	/// </summary>
	public class ValuePossition
	{
		public ValuePossition(double possition, double value)
		{
			this.Possition = possition;
			this.Value = value;
		}

		public double Possition { get; }

		public double Value { get; }
	}
}
