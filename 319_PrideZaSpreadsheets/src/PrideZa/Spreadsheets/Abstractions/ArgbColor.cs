namespace PrideZa.Spreadsheets.Abstractions
{
	public struct ArgbColor
	{
		public ArgbColor(byte a, byte r, byte g, byte b)
		{
			A = a;
			R = r;
			G = g;
			B = b;
		}

		public byte A { get; }

		public byte R { get; }

		public byte G { get; }

		public byte B { get; }

		/// <summary>
		/// An opaque colour.
		/// </summary>
		public static ArgbColor FromRgb(byte r, byte g, byte b) => new ArgbColor(255, r, g, b);
	}
}
