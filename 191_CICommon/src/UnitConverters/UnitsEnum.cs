namespace CI.Common.UnitConverters
{
	/// <summary>
	/// The kinds of quantity that the program shows in units of the user's choice.
	/// </summary>
	public enum UnitsEnum
	{
		/// <summary>No kind given.</summary>
		Undefined,

		/// <summary>A plain number.</summary>
		NoUnit,

		/// <summary>Primary length: the sizes of cross-sections and plates.</summary>
		PL,

		/// <summary>Global length: the lengths and positions of the structure.</summary>
		GL,

		/// <summary>A length shown as the section lengths are (mm, in): the pre-design page titles its plate rounding with it over a thickness-converted value.</summary>
		Length,

		/// <summary>A length of a drawing (the older spelling).</summary>
		Lenght,

		/// <summary>A small length that gets more decimals: the solver's mesh sizes, shown as the section lengths are.</summary>
		LengthSpecial,

		/// <summary>A position along the structure.</summary>
		GPosition,

		/// <summary>A length of a cross-section.</summary>
		PhyLengthSection,

		/// <summary>A length of the structure.</summary>
		PhyLengthStruct,

		/// <summary>A thickness.</summary>
		Thickness,

		/// <summary>Metres, whatever the setting.</summary>
		Meter,

		/// <summary>Millimetres, whatever the setting.</summary>
		Milimeter,

		/// <summary>Points of a drawing.</summary>
		Point,

		/// <summary>An angle.</summary>
		PhyAngle,

		/// <summary>A plain number (the older name).</summary>
		NoUnits,

		/// <summary>A count.</summary>
		Number,

		/// <summary>A plain number with more decimals.</summary>
		DimensionlessExtraPrecise,

		/// <summary>A mass.</summary>
		Mass,

		/// <summary>A force.</summary>
		Force,

		/// <summary>A bending moment.</summary>
		Moment,

		/// <summary>A stress.</summary>
		Stress,

		/// <summary>A coefficient.</summary>
		Coeff,

		/// <summary>A strain.</summary>
		Strain,

		/// <summary>An area of a cross-section.</summary>
		PLL,

		/// <summary>A section modulus.</summary>
		PLLL,

		/// <summary>A second moment of area.</summary>
		PLLLL,

		/// <summary>A warping constant.</summary>
		PLLLLLL,

		/// <summary>An area of the structure.</summary>
		GLL,

		/// <summary>A volume.</summary>
		GLLL,

		/// <summary>An area per length, as of reinforcement.</summary>
		PLL_L,

		/// <summary>A force per length.</summary>
		F_L,

		/// <summary>A moment per length.</summary>
		M_L,

		/// <summary>A crack width.</summary>
		CrackWidth,

		/// <summary>A deflection.</summary>
		Deflection,

		/// <summary>A rotation.</summary>
		Rotation,

		/// <summary>A curvature.</summary>
		Curvature,

		/// <summary>A reinforcement ratio.</summary>
		ReinfRatio,

		/// <summary>A relative humidity.</summary>
		RelativeHumidity,

		/// <summary>A time, in days.</summary>
		Time,

		/// <summary>A short time, in hours.</summary>
		ShortTime,

		/// <summary>A mass per volume as the reports show it: a material's unit mass, reinforcement per concrete volume.</summary>
		UnitWeight,

		/// <summary>A mass per volume.</summary>
		MassToVolume,

		/// <summary>A bending stiffness.</summary>
		BendingStiffness,

		/// <summary>An axial stiffness.</summary>
		AxialStiffness,

		/// <summary>A stiffness: force per length.</summary>
		STIF_F_G,

		/// <summary>A rotational stiffness: moment per angle.</summary>
		STIF_FG_Angle,

		/// <summary>A temperature.</summary>
		Temperature,

		/// <summary>A price per mass.</summary>
		UnitPrice,

		/// <summary>The slip of reinforcement.</summary>
		ReinforcementSlip,

		/// <summary>The value of a check.</summary>
		CheckValue,

		/// <summary>A ratio.</summary>
		Ratio,

		/// <summary>A quantity per global length, as a tendon's unintended angular change per length.</summary>
		G1L,
	}
}
