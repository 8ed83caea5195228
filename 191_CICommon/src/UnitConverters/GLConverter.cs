namespace CI.Common.UnitConverters
{
	/// <summary>
	/// Turns a value of the kind <see cref="UnitsEnum.GL"/> from its SI base unit into the unit chosen for it, and back.
	/// </summary>
	public class GLConverter : StraightConverter
	{
		/// <summary>Initializes a new instance of the <see cref="GLConverter"/> class.</summary>
		public GLConverter()
			: base(UnitsEnum.GL)
		{
		}

		/// <summary>Gets a shared instance.</summary>
		public static GLConverter Instance { get; } = new GLConverter();
	}
}
