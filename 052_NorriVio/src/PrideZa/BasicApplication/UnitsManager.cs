using CI.Units;

namespace PrideZa.BasicApplication
{
	/// <summary>
	/// The system of units the program works in, which a first start sets.
	/// </summary>
	public static class UnitsManager
	{
		public static EUnitSystem UnitSystem { get; private set; } = EUnitSystem.Default;

		/// <summary>
		/// The system of units of the kind given, from the units given, or from the kind's own
		/// where none are (null).
		/// </summary>
		public static EUnitSystem CreateUnitSystem(EUnitSystem? units, EUnitSystem system)
		{
			return units ?? system;
		}

		public static void SetUnitSystem(EUnitSystem unitSystem)
		{
			UnitSystem = unitSystem;
		}
	}
}
