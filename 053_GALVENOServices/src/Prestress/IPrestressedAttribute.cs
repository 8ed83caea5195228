using System.Collections.Generic;
using GALVENO.Prestress.TendonDesignerProject;
using GALVENO.Services.Concrete;
using GALVENO.StructModel.Libraries.Prestress;
using GALVENO.StructModel.Structure;

namespace GALVENO.Services.Prestress
{
	/// <summary>
	/// The prestressing data that a design member carries as its attribute: its tendons, stressing
	/// bed, construction stages and report setting (what the older design beam, IDesignBeam, held
	/// as a model item of its own).
	/// </summary>
	public interface IPrestressedAttribute
	{
		string Description { get; set; }

		IList<ITendon> Tendons { get; }

		PretensionedMemberType MemberType { get; set; }

		IList<IDesignMemberConstructionStage> ConstructionStages { get; }

		/// <summary>Gets or sets the stage the member is checked in; null when it is no longer one of <see cref="ConstructionStages"/>.</summary>
		IDesignMemberConstructionStage SelectedCheckConstructionStage { get; set; }

		/// <summary>Gets or sets the member's own time, from which the age of its tendons' stages is counted.</summary>
		double LocalStageTime { get; set; }

		IDesignBeamReportSetting ReportSetting { get; set; }

		bool AxesRotation { get; set; }

		IStressingBed StressingBed { get; set; }

		IPretensionedCalculationData GetPretensionedCalculationData(ITendon tendon, object concreteSetup, IProjectDataConcrete projectDataConcrete);

		/// <summary>Marks the attribute as changed.</summary>
		void Modify();
	}
}
