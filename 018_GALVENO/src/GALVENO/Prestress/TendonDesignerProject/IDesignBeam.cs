using System.Collections.Generic;
using CI.DataModel;
using GALVENO.Results.Checks;
using GALVENO.Services.Concrete;
using GALVENO.StructModel.Libraries.Prestress;
using GALVENO.StructModel.Structure;

namespace GALVENO.Prestress.TendonDesignerProject
{
	/// <summary>A prestressed design beam: its members in a row, its tendons, stressing bed, stages and check slices.</summary>
	public interface IDesignBeam : IModelItem, IPersistentObj
	{
		string Description { get; set; }

		IList<IMember1D> Members { get; }

		IList<ITendon> Tendons { get; }

		IList<ISlicePosition> CheckPositions { get; }

		PretensionedMemberType MemberType { get; set; }

		ICheckDesignBeam CheckMember { get; set; }

		IList<IBeamConstructionStage> ConstructionStages { get; }

		double LocalStageTime { get; set; }

		IBeamConstructionStage ActualCheckConstructionStage { get; set; }

		IResultCheckBaseMember Result { get; set; }

		IDesignBeamReportSetting ReportSetting { get; set; }

		bool TmpValid { get; set; }

		bool IsValid { get; }

		bool AxesRotation { get; set; }

		IStressingBed StressingBed { get; set; }

		void ResetValid();

		IPretensionedCalculationData GetPretensionedCalculationData(ITendon tendon, object concreteSetup, IProjectDataConcrete projectDataConcrete);
	}
}
