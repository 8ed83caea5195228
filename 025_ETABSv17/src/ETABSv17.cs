/*
 * Declares COM-visible enumerations that give fixed integer codes for load pattern kinds,
 * materials and their subtypes, object, shell and slab kinds, temperature scales, unit sets and
 * wall rebar layers. Each enum carries a Guid so it has a stable identity when exposed through
 * COM, and each member carries a DispId next to an explicit value. There are no methods or shared
 * state. An enum converts to and from its underlying int, so the explicit numbers, not the order
 * of members, fix what each code means.
 */
namespace ETABSv17
{
	
	
	/// <summary>
	/// Codes run 1 through 52 with no gaps, and each DispId equals its value. No member is 0, so a
	/// default-initialized eLoadPatternType, or (eLoadPatternType)0, is not a named kind. Casting
	/// an int outside the range, such as 53, also succeeds without error, so a range check has to
	/// happen wherever raw ints are turned into this type.
	/// </summary>
	[System.Runtime.InteropServices.GuidAttribute("14829916-f786-46bb-911e-5e94807ce2c9")]
	public enum eLoadPatternType
	{
		[System.Runtime.InteropServices.DispIdAttribute(1)]
		Dead=1,
		
		[System.Runtime.InteropServices.DispIdAttribute(2)]
		SuperDead=2,
		
		[System.Runtime.InteropServices.DispIdAttribute(3)]
		Live=3,
		
		[System.Runtime.InteropServices.DispIdAttribute(4)]
		ReduceLive=4,
		
		[System.Runtime.InteropServices.DispIdAttribute(5)]
		Quake=5,
		
		[System.Runtime.InteropServices.DispIdAttribute(6)]
		Wind=6,
		
		[System.Runtime.InteropServices.DispIdAttribute(7)]
		Snow=7,
		
		[System.Runtime.InteropServices.DispIdAttribute(8)]
		Other=8,
		
		[System.Runtime.InteropServices.DispIdAttribute(9)]
		Move=9,
		
		[System.Runtime.InteropServices.DispIdAttribute(10)]
		Temperature=10,
		
		[System.Runtime.InteropServices.DispIdAttribute(11)]
		Rooflive=11,
		
		[System.Runtime.InteropServices.DispIdAttribute(12)]
		Notional=12,
		
		[System.Runtime.InteropServices.DispIdAttribute(13)]
		PatternLive=13,
		
		[System.Runtime.InteropServices.DispIdAttribute(14)]
		Wave=14,
		
		[System.Runtime.InteropServices.DispIdAttribute(15)]
		Braking=15,
		
		[System.Runtime.InteropServices.DispIdAttribute(16)]
		Centrifugal=16,
		
		[System.Runtime.InteropServices.DispIdAttribute(17)]
		Friction=17,
		
		[System.Runtime.InteropServices.DispIdAttribute(18)]
		Ice=18,
		
		[System.Runtime.InteropServices.DispIdAttribute(19)]
		WindOnLiveLoad=19,
		
		[System.Runtime.InteropServices.DispIdAttribute(20)]
		HorizontalEarthPressure=20,
		
		[System.Runtime.InteropServices.DispIdAttribute(21)]
		VerticalEarthPressure=21,
		
		[System.Runtime.InteropServices.DispIdAttribute(22)]
		EarthSurcharge=22,
		
		[System.Runtime.InteropServices.DispIdAttribute(23)]
		DownDrag=23,
		
		[System.Runtime.InteropServices.DispIdAttribute(24)]
		VehicleCollision=24,
		
		[System.Runtime.InteropServices.DispIdAttribute(25)]
		VesselCollision=25,
		
		[System.Runtime.InteropServices.DispIdAttribute(26)]
		TemperatureGradient=26,
		
		[System.Runtime.InteropServices.DispIdAttribute(27)]
		Settlement=27,
		
		[System.Runtime.InteropServices.DispIdAttribute(28)]
		Shrinkage=28,
		
		[System.Runtime.InteropServices.DispIdAttribute(29)]
		Creep=29,
		
		[System.Runtime.InteropServices.DispIdAttribute(30)]
		WaterloadPressure=30,
		
		[System.Runtime.InteropServices.DispIdAttribute(31)]
		LiveLoadSurcharge=31,
		
		[System.Runtime.InteropServices.DispIdAttribute(32)]
		LockedInForces=32,
		
		[System.Runtime.InteropServices.DispIdAttribute(33)]
		PedestrianLL=33,
		
		[System.Runtime.InteropServices.DispIdAttribute(34)]
		Prestress=34,
		
		[System.Runtime.InteropServices.DispIdAttribute(35)]
		Hyperstatic=35,
		
		[System.Runtime.InteropServices.DispIdAttribute(36)]
		Bouyancy=36,
		
		[System.Runtime.InteropServices.DispIdAttribute(37)]
		StreamFlow=37,
		
		[System.Runtime.InteropServices.DispIdAttribute(38)]
		Impact=38,
		
		[System.Runtime.InteropServices.DispIdAttribute(39)]
		Construction=39,
		
		[System.Runtime.InteropServices.DispIdAttribute(40)]
		DeadWearing=40,
		
		[System.Runtime.InteropServices.DispIdAttribute(41)]
		DeadWater=41,
		
		[System.Runtime.InteropServices.DispIdAttribute(42)]
		DeadManufacture=42,
		
		[System.Runtime.InteropServices.DispIdAttribute(43)]
		EarthHydrostatic=43,
		
		[System.Runtime.InteropServices.DispIdAttribute(44)]
		PassiveEarthPressure=44,
		
		[System.Runtime.InteropServices.DispIdAttribute(45)]
		ActiveEarthPressure=45,
		
		[System.Runtime.InteropServices.DispIdAttribute(46)]
		PedestrianLLReduced=46,
		
		[System.Runtime.InteropServices.DispIdAttribute(47)]
		SnowHighAltitude=47,
		
		[System.Runtime.InteropServices.DispIdAttribute(48)]
		EuroLm1Char=48,
		
		[System.Runtime.InteropServices.DispIdAttribute(49)]
		EuroLm1Freq=49,
		
		[System.Runtime.InteropServices.DispIdAttribute(50)]
		EuroLm2=50,
		
		[System.Runtime.InteropServices.DispIdAttribute(51)]
		EuroLm3=51,
		
		[System.Runtime.InteropServices.DispIdAttribute(52)]
		EuroLm4=52,
	}
	
	/// <summary>
	/// Material kinds are 1 through 8, and the default value 0 names no member. Aluminum,
	/// ColdFormed and Tendon have their own subtype enums below, whose numbering restarts at 1.
	/// </summary>
	[System.Runtime.InteropServices.GuidAttribute("d597685d-c74f-4d45-90eb-2ec61e36a0ad")]
	public enum eMatType
	{
		
		[System.Runtime.InteropServices.DispIdAttribute(1)]
		Steel=1,
		
		[System.Runtime.InteropServices.DispIdAttribute(2)]
		Concrete=2,
		
		[System.Runtime.InteropServices.DispIdAttribute(3)]
		NoDesign=3,
		
		[System.Runtime.InteropServices.DispIdAttribute(4)]
		Aluminum=4,
		
		[System.Runtime.InteropServices.DispIdAttribute(5)]
		ColdFormed=5,
		
		[System.Runtime.InteropServices.DispIdAttribute(6)]
		Rebar=6,
		
		[System.Runtime.InteropServices.DispIdAttribute(7)]
		Tendon=7,
		
		[System.Runtime.InteropServices.DispIdAttribute(8)]
		Masonry=8,
	}
	
	/// <summary>
	/// Subtype codes restart at 1, so SubType_6061_T6 and eMatType.Steel share the integer 1. Keep
	/// each value paired with its enum type rather than comparing raw ints across enums.
	/// </summary>
	[System.Runtime.InteropServices.GuidAttribute("0682a9a0-431b-43bc-90ba-75c8ebe4ede6")]
	public enum eMatTypeAluminum
	{
		
		[System.Runtime.InteropServices.DispIdAttribute(1)]
		SubType_6061_T6=1,
		
		[System.Runtime.InteropServices.DispIdAttribute(2)]
		SubType_6063_T6=2,
		
		[System.Runtime.InteropServices.DispIdAttribute(3)]
		SubType_5052_H34=3,
	}
	
	/// <summary>
	/// There are two codes, 1 and 2. Neither is 0, so the default value is not a named subtype.
	/// </summary>
	[System.Runtime.InteropServices.GuidAttribute("e9108a61-ccea-400b-b8ba-044290869c29")]
	public enum eMatTypeColdFormed
	{
		
		[System.Runtime.InteropServices.DispIdAttribute(1)]
		ASTM_A653SQGr33=1,
		
		[System.Runtime.InteropServices.DispIdAttribute(2)]
		ASTM_A653SQGr50=2,
	}
	
	/// <summary>
	/// Like the other subtype enums, these numbers overlap eMatType's codes and are meaningful only
	/// together with this type.
	/// </summary>
	[System.Runtime.InteropServices.GuidAttribute("f368ef83-954f-493d-9b59-d74eae923ddd")]
	public enum eMatTypeTendon
	{
		
		[System.Runtime.InteropServices.DispIdAttribute(1)]
		ASTM_A416Gr250=1,
		
		[System.Runtime.InteropServices.DispIdAttribute(2)]
		ASTM_A416Gr270=2,
	}
	
	/// <summary>
	/// Solid has value 6 while its DispId is 4, so (int)eObjType.Solid is 6 and the values 4 and 5
	/// are unused. Any array or table indexed by these values needs a slot at index 6, not 4.
	/// </summary>
	[System.Runtime.InteropServices.GuidAttribute("4fb54d5e-71e9-4831-97f8-259d0367bb3e")]
	public enum eObjType
	{
		[System.Runtime.InteropServices.DispIdAttribute(1)]
		Point=1,
		
		[System.Runtime.InteropServices.DispIdAttribute(2)]
		Frame=2,
		
		[System.Runtime.InteropServices.DispIdAttribute(3)]
		Area=3,
		
		[System.Runtime.InteropServices.DispIdAttribute(4)]
		Solid=6,
	}
	
	/// <summary>
	/// The members named DO_NOT_USE still hold 4 and 5. Because every value is explicit, deleting
	/// them would not move Layered off 6. However, any stored 4 or 5 would then no longer match a
	/// named member.
	/// </summary>
	[System.Runtime.InteropServices.GuidAttribute("a8ddd378-55d6-4baf-b122-c9e7d687c006")]
	public enum eShellType
	{
		
		[System.Runtime.InteropServices.DispIdAttribute(1)]
		ShellThin=1,
		
		[System.Runtime.InteropServices.DispIdAttribute(2)]
		ShellThick=2,
		
		[System.Runtime.InteropServices.DispIdAttribute(3)]
		Membrane=3,
		
		[System.Runtime.InteropServices.DispIdAttribute(4)]
		PlateThin_DO_NOT_USE=4,
		
		[System.Runtime.InteropServices.DispIdAttribute(5)]
		PlateThick_DO_NOT_USE=5,
		
		[System.Runtime.InteropServices.DispIdAttribute(6)]
		Layered=6,
	}
	
	/// <summary>
	/// Unlike most enums here, numbering starts at 0, so a default-initialized eSlabType is Slab.
	/// Stiff_DO_NOT_USE keeps 2, so Ribbed stays at 3.
	/// </summary>
	[System.Runtime.InteropServices.GuidAttribute("61c82b13-c1e4-49f3-92e0-c3085fbeb54e")]
	public enum eSlabType
	{
		[System.Runtime.InteropServices.DispIdAttribute(0)]
		Slab=0,
		
		[System.Runtime.InteropServices.DispIdAttribute(1)]
		Drop=1,
		
		[System.Runtime.InteropServices.DispIdAttribute(2)]
		Stiff_DO_NOT_USE=2,
		
		[System.Runtime.InteropServices.DispIdAttribute(3)]
		Ribbed=3,
		
		[System.Runtime.InteropServices.DispIdAttribute(4)]
		Waffle=4,
	}
	
	/// <summary>
	/// Values 0 to 2 sit one below their DispIds 1 to 3. NotApplicable is 0 and is therefore the
	/// default. F and C match the final letter of each eUnits member name.
	/// </summary>
	[System.Runtime.InteropServices.GuidAttribute("65b64ed4-9ba4-4501-bc52-87ec0c7cf3ed")]
	public enum eTemperature
	{
		
		[System.Runtime.InteropServices.DispIdAttribute(1)]
		NotApplicable=0,
		
		[System.Runtime.InteropServices.DispIdAttribute(2)]
		F=1,
		
		[System.Runtime.InteropServices.DispIdAttribute(3)]
		C=2,
	}
	
	/// <summary>
	/// There are sixteen unit sets, numbered 1 through 16. Each name joins force, length and
	/// temperature with underscores; for example, kN_m_C is value 6. The pound and kip sets end in
	/// F, and the rest end in C.
	/// </summary>
	[System.Runtime.InteropServices.GuidAttribute("5929b9b4-3988-4ab3-8924-63645b77b734")]
	public enum eUnits
	{
		
		[System.Runtime.InteropServices.DispIdAttribute(1)]
		lb_in_F=1,
		
		[System.Runtime.InteropServices.DispIdAttribute(2)]
		lb_ft_F=2,
		
		[System.Runtime.InteropServices.DispIdAttribute(3)]
		kip_in_F=3,
		
		[System.Runtime.InteropServices.DispIdAttribute(4)]
		kip_ft_F=4,
		
		[System.Runtime.InteropServices.DispIdAttribute(5)]
		kN_mm_C=5,
		
		[System.Runtime.InteropServices.DispIdAttribute(6)]
		kN_m_C=6,
		
		[System.Runtime.InteropServices.DispIdAttribute(7)]
		kgf_mm_C=7,
		
		[System.Runtime.InteropServices.DispIdAttribute(8)]
		kgf_m_C=8,
		
		[System.Runtime.InteropServices.DispIdAttribute(9)]
		N_mm_C=9,
		
		[System.Runtime.InteropServices.DispIdAttribute(10)]
		N_m_C=10,
		
		[System.Runtime.InteropServices.DispIdAttribute(11)]
		Ton_mm_C=11,
		
		[System.Runtime.InteropServices.DispIdAttribute(12)]
		Ton_m_C=12,
		
		[System.Runtime.InteropServices.DispIdAttribute(13)]
		kN_cm_C=13,
		
		[System.Runtime.InteropServices.DispIdAttribute(14)]
		kgf_cm_C=14,
		
		[System.Runtime.InteropServices.DispIdAttribute(15)]
		N_cm_C=15,
		
		[System.Runtime.InteropServices.DispIdAttribute(16)]
		Ton_cm_C=16,
	}
	
	/// <summary>
	/// Pier layer codes run 1 to 7. Diagonal_Each is 7 here but 5 in eWallSpandrelRebarLayerType,
	/// so the two enums cannot be exchanged by integer.
	/// </summary>
	[System.Runtime.InteropServices.GuidAttribute("4d964555-ec97-42ca-a793-8dd69fb0acb9")]
	public enum eWallPierRebarLayerType
	{
		[System.Runtime.InteropServices.DispIdAttribute(1)]
		Vertical_Distributed_MiddleZone_Eachface=1,
		
		[System.Runtime.InteropServices.DispIdAttribute(2)]
		Horizontal_Distributed_MiddleZone_Eachface=2,
		
		[System.Runtime.InteropServices.DispIdAttribute(3)]
		Vertical_Distributed_EndZoneI_Total=3,
		
		[System.Runtime.InteropServices.DispIdAttribute(4)]
		Vertical_Distributed_EndZoneJ_Total=4,
		
		[System.Runtime.InteropServices.DispIdAttribute(5)]
		Confinement_EndZoneI=5,
		
		[System.Runtime.InteropServices.DispIdAttribute(6)]
		Confinement_EndZoneJ=6,
		
		[System.Runtime.InteropServices.DispIdAttribute(7)]
		Diagonal_Each=7,
	}
	
	/// <summary>
	/// Only 1 and 2 are defined. The default value 0 names neither member.
	/// </summary>
	[System.Runtime.InteropServices.GuidAttribute("cacbea3c-9027-491e-8c37-6cfd356403c0")]
	public enum eWallPropType
	{
		[System.Runtime.InteropServices.DispIdAttribute(1)]
		Specified=1,
		
		[System.Runtime.InteropServices.DispIdAttribute(2)]
		AutoSelectList=2,
	}
	
	/// <summary>
	/// Spandrel layer codes run 1 to 5. As in the pier enum, the suffixes Total and Eachface are
	/// part of each member's name, and the numbering is independent of that enum.
	/// </summary>
	[System.Runtime.InteropServices.GuidAttribute("e7be5684-3cde-47f8-bb28-b1994548b879")]
	public enum eWallSpandrelRebarLayerType
	{
		[System.Runtime.InteropServices.DispIdAttribute(1)]
		Horizontal_Top_Total=1,
		
		[System.Runtime.InteropServices.DispIdAttribute(2)]
		Horizontal_Bottom_Total=2,
		
		[System.Runtime.InteropServices.DispIdAttribute(3)]
		Horizontal_Distributed_Eachface=3,
		
		[System.Runtime.InteropServices.DispIdAttribute(4)]
		Vertical_Ties_Distributed=4,
		
		[System.Runtime.InteropServices.DispIdAttribute(5)]
		Diagonal_Each=5,
	}
}
