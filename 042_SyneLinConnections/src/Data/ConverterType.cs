namespace SyneLin.Connections.Data
{
	/// <summary>
	/// The kind of a value written into a check's formulas; it picks the unit and the rounding the value is written with.
	/// </summary>
	public enum ConverterType
	{
		Angle,
		Area,
		DiscreteInput,
		Efficiency,
		Force,
		Length,
		Moment,
		MomentOfInertia,
		NoUnit,
		NotRound,
		Other,
		ResultAngle,
		ResultArea,
		ResultForce,
		ResultStress,
		Stress,
		ToArea,
		ToDouble,
		ToForce,
		ToLength,
		ToMoment,
		ToStress,
		Volume,
		ToLength3,
		ToLength4,
		eGenericArea,
		eGenericCoefficient,
		eGenericForce,
		eGenericStress
	}
}
