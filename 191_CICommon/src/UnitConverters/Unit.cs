namespace CI.Common.UnitConverters
{
	/// <summary>
	/// A unit that a quantity is shown in: its sign, how many of it make the SI base unit, and
	/// where its zero lies from the base unit's (°C: kelvin less 273.15).
	/// </summary>
	public class Unit
	{
		/// <summary>Initializes a new instance of the <see cref="Unit"/> class.</summary>
		/// <param name="sign">The sign of the unit.</param>
		/// <param name="factor">How many of the unit make one SI base unit.</param>
		/// <param name="format">How a value in the unit is written.</param>
		/// <param name="offset">What is added to the value after scaling (the base unit's zero in this unit).</param>
		public Unit(string sign, double factor, UnitFormat format = UnitFormat.Decimal, double offset = 0.0)
		{
			this.Sign = sign;
			this.Factor = factor;
			this.Format = format;
			this.Offset = offset;
		}

		/// <summary>Gets the sign of the unit.</summary>
		public string Sign { get; }

		/// <summary>Gets how many of the unit make one SI base unit.</summary>
		public double Factor { get; }

		/// <summary>Gets how a value in the unit is written.</summary>
		public UnitFormat Format { get; }

		/// <summary>Gets what is added to a scaled value: the base unit's zero in this unit.</summary>
		public double Offset { get; }

		/// <summary>Turns a value in the SI base unit into this unit.</summary>
		public double Convert(double value)
		{
			return value * this.Factor + this.Offset;
		}

		/// <summary>Turns a value in this unit into the SI base unit.</summary>
		public double ConvertBack(double value)
		{
			return (value - this.Offset) / this.Factor;
		}
	}
}
