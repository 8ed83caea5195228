namespace PrideZa.ConnectionBasicTypes.Data
{
	/// <summary>
	/// Kind of connection output: which result table, report builder, formula generator or
	/// picture a piece of check data is written to.
	/// </summary>
	public enum ConnOutputType
	{
		Standard,
		CheckData,
		Empiric,
		Fasteners,
		Bolt,
		BoltTimber,
		TimberBolt,
		BoltPreloaded,
		PreloadBolt,
		Preloaded,
		Anchor,
		AnchorCompression,
		AnchorInCompression,
		Compression,
		Weld,
		WeldW,
		WeldCheckEc,
		Concrete,
		ConcreteBlock,
		BasePlate,
		BasePlateShear,
		BaseplateCheck,
		BoltChekResult,
		PreBoltChekResult,
		AnchorChekResult,
		AnchorChekResult_C,
		WeldChekResult,
		FatigueSection,
		FatigueWeld,
		FatigueWeldW,
		FatigueBolt,
		FatigueAnchor
	}
}
