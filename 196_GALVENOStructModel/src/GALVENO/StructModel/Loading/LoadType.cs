namespace GALVENO.StructModel.Loading
{
	/// <summary>
	/// The kind of a load: a force or moment, concentrated, on a line or a surface, a prestress, a stress...
	/// </summary>
	public enum LoadType
	{
		Permanent,
		Force,
		Moment,
		Concentrated,
		Distributed,
		Line,
		Surface,
		Pressure,
		Projected,
		Shear,
		Stress,
		SteelStress,
		ConcrStress,
		Prestress,
		FixedPrestress,
		UnitPrestressing,
		AnchorageZone,
		UnitLoad,
		PartialLoad,
		Reinforcement,
		ReinforcementAdditional,
		InternalForce,
		McsLocation,
		LoadForce,
		LoadMoment,
		LOAD_TYPE_FORCE,
		LOAD_TYPE_MOMENT_LOAD,
		eSetLoadTypeDistributed,
	}
}
