namespace SyneLin.Common
{
	/// <summary>
	/// The kind of quantity that a parameter of a library item holds (<c>DefineRec.Unit</c> keeps it as a number;
	/// 0 is a plain number with no unit). The Ws units (<see cref="UnitsProvider"/>) show each kind in the unit
	/// that the user chose for it in CI.Common.UnitConverters. The parts name several kinds under more than one
	/// name: those names stand for the same value.
	/// </summary>
	public enum TypeUnit
	{
		/// <summary>A plain number, with no unit.</summary>
		None = 0,

		/// <summary>A length of a part: plate sizes, offsets, gaps (mm or in).</summary>
		Length = 1,

		/// <summary>An angle.</summary>
		Angle = 2,

		/// <summary>A force.</summary>
		Force = 3,

		/// <summary>A bending moment.</summary>
		Moment = 4,

		/// <summary>A stress.</summary>
		Stress = 5,

		/// <summary>A strain.</summary>
		Strain = 6,

		/// <summary>A ratio.</summary>
		Ratio = 7,

		/// <summary>A crack width.</summary>
		CrackWidth = 8,

		/// <summary>A dimension of a cross-section or a reinforcement.</summary>
		Dimension = 9,

		/// <summary>A distance along a part.</summary>
		Distance = 10,

		/// <summary>A length of the structure and of its 3D geometry (m or ft).</summary>
		Geometry3D = 11,

		/// <summary>A percentage.</summary>
		Percentage = 12,

		/// <summary>A coefficient of a section or a code.</summary>
		SectKoef = 13,

		/// <summary>A count.</summary>
		Number = 14,

		/// <summary>A stiffness: force per length.</summary>
		Stiffness = 15,

		/// <summary>A thickness.</summary>
		Thickness = 16,

		/// <summary>A force per length.</summary>
		ForcePerUnitLength = 17,

		/// <summary>A displacement.</summary>
		Displacement = 18,

		/// <summary>A mass per volume.</summary>
		Density = 19,

		/// <summary>A strain of a material diagram.</summary>
		StrainDiagram = 20,

		/// <summary>A rotation.</summary>
		UnitRotation = 21,

#pragma warning disable CS1591 // the other names the parts give the kinds above
		Null = None, Unknow = None, tu_None = None, tu_NoUnit = None, NotApplicable = None, zDimensionLessB = None, NoUnit = None,
		NONE = None, none = None, null_ = None, Other = None, NotSpecified = None, TypeNone = None, No = None, Dimless = None,
		Dimensionless = None, UnitLess = None, NotUnit = None, eUnitLess = None, _At_Other_Settings = None,
		Length_PL = Length, TypeUnit_Length = Length, UnitLength = Length, LengthInMilimeters = Length, Length_mm_m = Length,
		mmDistance = Length, TypeLong = Length, HeightPlates = Length, TypeTheoLength = Length, zLength = Length, eLength = Length,
		WeldGapLength = Length, Offset = Length, MilliMeter = Length, WeldDimension = Length, Cm = Length, PlateThickness = Thickness,
		Dist = Distance, DISTANCE = Distance, Length_GL = Geometry3D,
		TypeAngle = Angle, TypeUnit_Angle = Angle, eAngle = Angle, BeamAngle = Angle, UnitPlaneAngle = Angle, Quantity_ANGLE = Angle,
		BendingMoment = Moment, Pressure = Stress, eStress = Stress, ePlasticStrain = Strain,
		Percent = Percentage, ePercent = Percentage, Force_Kg = Percentage, Relative = Ratio, eStiffness = Stiffness, Count = Number,
		TypeSlendernessLengthFactor = SectKoef,
#pragma warning restore CS1591
	}
}
