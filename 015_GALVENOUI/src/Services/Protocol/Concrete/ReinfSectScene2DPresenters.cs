namespace GALVENO.UI.Services.Protocol.Concrete
{
	/// <summary>
	/// Values are implicit and sequential; inserting a member shifts every later value, so add new
	/// presenters at the end.
	/// </summary>
	public enum ReinfSectScene2DPresenters
	{
		NoResult,
		ResultStressStrain,
		StressStrainDiagramConcr,
		StressStrainDiagramReinf,
		ResultCrackWidth,
		ResultSLSStressLimitation,
		ResultOveralCheck,
		ResultDiagramEcc,
		ResultDiagramMyMz,
		ResultDiagramNMy,
		ResultDiagramNM,
		ResultDiagramNMz,
		ResultInteractionStressStrain,
		ResultInteractionDiagramConcr,
		ResultInteractionDiagramReinf,
		ResultStiffness,
		ReinfSectionModel,
		ResultStressStrain3D,
		ResultForces3D,
		ResultInteractionStressStrain3D,
		ResultInteractionForces3D,
		ResultCrackWidth3D,
		ResultSLSStressLimitation3D,
		ResultStiffness3D,
		ResultTorsion,
		ResultShear,
		ResultMNKappaULS,
		ResultMNKappaShort,
		ResultMNKappaLong
	}
}
