using System.Collections.Generic;

namespace GALVENO.Results
{
	/// <summary>
	/// The results of the time-dependent analysis (TDA) of the cross-sections: the tendons' stresses
	/// in each construction stage and the loading history of the members' sections.
	/// </summary>
	public interface ICssTdaResults
	{
		/// <summary>
		/// The stresses of the tendons in the stages asked for, one entry per tendon and stage found;
		/// tendonStress is left as it is when none is found.
		/// </summary>
		void GetTendonsStress(IList<ITendonStage> tendonStages, ref IList<ITendonStress> tendonStress);

		/// <summary>
		/// The loading history of a member's section at the position (absolute, or relative to the
		/// member's length) in the stage; false, and history left as it is, when there is none.
		/// </summary>
		bool TryGetMemberHistory(int memberId, double position, bool absolutePosition, int stageId, ref ILoadingHistory history);

		/// <summary>
		/// The loading histories of a member's sections in the stage from the prestress alone (before
		/// the external loads), with their positions along the member; null when there are none.
		/// </summary>
		void GetPrestressPropertyBeforeWithoutExternal(int memberId, int stageId, out IList<ILoadingHistory> histories, out IList<double> positions);
	}
}
