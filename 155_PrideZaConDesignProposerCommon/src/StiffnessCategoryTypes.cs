namespace PrideZa.ConDesignProposer.Common
{
	/// <summary>
	/// ConnectionId. It is a simplified notation of the connection elements. The first part of the code relates to the connection type and the second denotes the number of plates and bolts.
	/// Legend:
	/// H - Angled connection between hollow sections
	/// R - Connection of columns reinforced by plates
	/// B - Beam to column connection
	/// C - Beam to beam connection
	/// G - Gusset plate welded to the plate element
	/// S - Splice connection
	/// Additional info:
	/// Component: acrossely represents all welds, plates and bolts of the specific plate element. Since screw plates, cleats and anchorages do not need any welds, the component does not exist for them.
	/// 
	///Example:
	///		This code describes a connection called 'BBRS_2-1-2' according to the scheme:
	///
	///Beam_to_Colum-ShearEndPlate_2 - ShearEndPlate_1 - SemiRigitEndPlate_2, where
	///		1. B means Beam to Column,
	///		2. B Means Shear End Plate connection,
	///		3. R Means Semi Rigit Plate connection and
	///		4. S the splice connection
	/// </summary>
	public enum StiffnessCategoryTypes
	{
		/// <summary>
		/// Rigid is zero, so an unset part counts as rigid.
		/// </summary>
		Rigid = 0,
		SemiRigid = 1,
		Shear = 2,

		// Values that files of another version name (ConDataProviderService.ParametersLoads): appended, so stored numbers keep theirs.
		Grouting = 3,
	}
}
