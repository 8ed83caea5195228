namespace CI.Common.UnitConverters
{
	/// <summary>
	/// Turns a value of the kind <see cref="UnitsEnum.Force"/> from its SI base unit into the unit chosen for it, and back.
	/// </summary>
	public class ForceConverter : StraightConverter
	{
		/// <summary>Initializes a new instance of the <see cref="ForceConverter"/> class.</summary>
		public ForceConverter()
			: base(UnitsEnum.Force)
		{
		}

		/// <summary>Gets a shared instance.</summary>
		public static ForceConverter Singleton { get; } = new ForceConverter();
	}
}
