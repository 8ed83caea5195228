namespace CI.Common.UnitConverters
{
	/// <summary>
	/// A unit that a quantity is shown in: its sign and how many of it make the SI base unit.
	/// </summary>
	public class Unit
	{
		/// <summary>Initializes a new instance of the <see cref="Unit"/> class.</summary>
		/// <param name="sign">The sign of the unit.</param>
		/// <param name="factor">How many of the unit make one SI base unit.</param>
		/// <param name="format">How a value in the unit is written.</param>
		public Unit(string sign, double factor, UnitFormat format = UnitFormat.Decimal)
		{
			this.Sign = sign;
			this.Factor = factor;
			this.Format = format;
		}

		/// <summary>Gets the sign of the unit.</summary>
		public string Sign { get; }

		/// <summary>Gets how many of the unit make one SI base unit.</summary>
		public double Factor { get; }

		/// <summary>Gets how a value in the unit is written.</summary>
		public UnitFormat Format { get; }

		/// <summary>Turns a value in the SI base unit into this unit.</summary>
		public double Convert(double value)
		{
			return value * this.Factor;
		}

		/// <summary>Turns a value in this unit into the SI base unit.</summary>
		public double ConvertBack(double value)
		{
			return value / this.Factor;
		}
	}
}
