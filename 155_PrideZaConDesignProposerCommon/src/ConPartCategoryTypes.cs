namespace PrideZa.ConDesignProposer.Common
{
    /// <summary>
    /// enum defines ConPart.Category.
    /// </summary>
    public enum ConPartCategoryTypes
	{
		NotSpecified = 0,

		ShearEndPlate = 1,

		SemiRigitEndPlate = 2,

		RigidEndPlate = 3,
	}
}
