namespace GALVENO.StructModel.Loading
{
	/// <summary>
	/// How load cases and groups relate in a combination: the group kinds (standalone, together,
	/// exclusive), the kinds of combination and the tree folders. NONE, NoneRelation, Empty and
	/// Predecessor are the names some callers give to None and PREDECESSOR.
	/// </summary>
	public enum Relation
	{
		None,
		Standalone,
		TogetherStandalone,
		Exclusive,
		PREDECESSOR,
		Max,
		MaxAsOne,
		Characteristic,
		Frequent,
		QuasiPermanent,
		StrenghBasic,
		FatigueBasic,
		FatiguePredecessor,
		Environmental,
		And,
		Or,
		COMB,
		Folder,
		PERM_LG,
		VAR_MAXIMUM_LG,
		VAR_MAXIMUM_AS_ONE_LG,
		SNOW_AS_ONE1,
		SEISMIC_LG,
		ACCIDENTAL_LG,
		ACCIDENTAL_MAXIMUM_AS_ONE_LG,
		NONE = None,
		NoneRelation = None,
		Empty = None,
		Predecessor = PREDECESSOR,
	}
}
