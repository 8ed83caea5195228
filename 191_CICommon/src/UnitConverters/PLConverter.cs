namespace CI.Common.UnitConverters
{
	/// <summary>
	/// Turns a value of the kind <see cref="UnitsEnum.PL"/> from its SI base unit into the unit chosen for it, and back.
	/// </summary>
	public class PLConverter : StraightConverter
	{
		/// <summary>Initializes a new instance of the <see cref="PLConverter"/> class.</summary>
		public PLConverter()
			: base(UnitsEnum.PL)
		{
		}

		/// <summary>Returns a shared instance.</summary>
		public static PLConverter GetInstance() => Shared;

		private static PLConverter Shared { get; } = new PLConverter();
	}
}
