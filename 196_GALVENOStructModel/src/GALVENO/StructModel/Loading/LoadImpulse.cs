namespace GALVENO.StructModel.Loading
{
	/// <summary>
	/// The value of a load in one point of a line load: its components along the global or local
	/// axes (forces or moments, as the load's type says).
	/// </summary>
	public struct LoadImpulse
	{
		public LoadImpulse(double x, double y, double z)
		{
			X = x;
			Y = y;
			Z = z;
		}

		/// <summary>Gets or sets the component along X.</summary>
		public double X { get; set; }

		/// <summary>Gets or sets the component along Y.</summary>
		public double Y { get; set; }

		/// <summary>Gets or sets the component along Z.</summary>
		public double Z { get; set; }

		/// <summary>Tells whether every component is zero.</summary>
		public bool IsZero()
		{
			return X == 0.0 && Y == 0.0 && Z == 0.0;
		}

		public static LoadImpulse operator +(LoadImpulse a, LoadImpulse b)
		{
			return new LoadImpulse(a.X + b.X, a.Y + b.Y, a.Z + b.Z);
		}
	}
}
