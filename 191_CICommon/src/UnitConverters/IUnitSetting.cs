namespace CI.Common.UnitConverters
{
	/// <summary>
	/// The user's choice of units: the unit and the decimals of each kind of quantity.
	/// </summary>
	public interface IUnitSetting
	{
		/// <summary>Tells whether every kind of quantity is shown in metric units.</summary>
		bool IsMetricUnitSystem();

		/// <summary>Tells whether every kind of quantity that has an imperial unit is shown in it.</summary>
		bool IsImperialUnitSystem();

		/// <summary>Chooses the default units of a system: 0 metric, 1 imperial.</summary>
		void Default(int unitSystem);

		/// <summary>Keeps the choice for the next runs.</summary>
		void Save();
	}
}
