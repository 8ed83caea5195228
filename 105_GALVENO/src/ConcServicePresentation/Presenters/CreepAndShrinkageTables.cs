namespace GALVENO.ConcServicePresentation.Presenters
{
	/// <summary>
	/// Which explanation rows a creep and shrinkage table shows (<see cref="CSTableEC2Explanation"/>):
	/// the automatic or manual input of the coefficients, the data of a creep or shrinkage table
	/// (by notional size or by its differences), and the EN creep, reference creep, stage and
	/// shrinkage results.
	/// </summary>
	public enum CreepAndShrinkageTables
	{
		Automatic,
		Manual,
		Data_creep_diff,
		Data_creep_H0,
		Data_shrinkage_diff,
		Data_shrinkage_H0,
		HasMoreElementsButNoValue,
		ECCreep,
		ECRefCreep,
		ECStage,
		Shrinkage,
	}
}
