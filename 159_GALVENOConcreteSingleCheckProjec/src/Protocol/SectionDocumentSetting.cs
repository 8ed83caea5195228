using System.Linq;
using GALVENO.UI.Services.Protocol.Concrete;

namespace GALVENO.Concrete.SingleCheckProject.Protocol
{
	/// <summary>
	/// What the report of a section check holds. Everything is written until the user turns it off;
	/// the settings are saved to and read from XML files.
	/// </summary>
	public class SectionDocumentSetting : ISectionDocumentSetting
	{
		public string SectDocSettingDescription { get; set; }

		public TypePresentResult TypePresentCurrentResult { get; set; } = TypePresentResult.Extreme;

		public bool LoadsEx { get; set; } = true;
		public bool LossesEx { get; set; } = true;
		public bool ActionStagesEx { get; set; } = true;
		public bool AllPicturesEx { get; set; } = true;
		public bool AllExplanationsEx { get; set; } = true;
		public bool OnlyCriticalExtremeEx { get; set; } = true;
		public bool ExtremeTwoWaySlabEx { get; set; } = true;
		public bool ResultDiagramCapacityEx { get; set; } = true;
		public bool ResULSCheckResponseEC2_1_1Ex { get; set; } = true;
		public bool ResULSCheckShearECENEx { get; set; } = true;
		public bool ResULSCheckLateralShearECENEx { get; set; } = true;
		public bool ResULSCheckTorsionECENEx { get; set; } = true;
		public bool ResULSCheckInteractionECENEx { get; set; } = true;
		public bool ResULSCheckDetailingECENEx { get; set; } = true;
		public bool ResULSCheckFatigue { get; set; } = true;
		public bool ResSLSStressLimitationECENEx { get; set; } = true;
		public bool ResSLSStressLimitationECENExS { get; set; } = true;
		public bool ResSLSStressLimitationECENExL { get; set; } = true;
		public bool ResSLSCheckCrackWidthEC2_1_1Ex { get; set; } = true;
		public bool ResSLSCheckCrackWidthEC2_1_1ExS { get; set; } = true;
		public bool ResSLSCheckCrackWidthEC2_1_1ExL { get; set; } = true;
		public bool ResSLSStiffnessECENEx { get; set; } = true;
		public bool ResSLSDeflectionECENEx { get; set; } = true;
		public bool ResSLSBrittleFailureECENEx { get; set; } = true;
		public bool ResAdvancedCheckMNKappaECENEx { get; set; } = true;
		public bool ResCheckFireResistance { get; set; } = true;

		public SectionCheckReportSetting ResultDiagramCapacitySet { get; set; } = new SectionCheckReportSetting();
		public SectionCheckReportSetting ResULSCheckResponseSet { get; set; } = new SectionCheckReportSetting();
		public SectionCheckReportSetting ResULSCheckShearSet { get; set; } = new SectionCheckReportSetting();
		public SectionCheckReportSetting ResULSCheckLateralShearSet { get; set; } = new SectionCheckReportSetting();
		public SectionCheckReportSetting ResULSCheckTorsionSet { get; set; } = new SectionCheckReportSetting();
		public SectionCheckReportSetting ResULSCheckInteractionSet { get; set; } = new SectionCheckReportSetting();
		public SectionCheckReportSetting ResULSCheckFatigueSet { get; set; } = new SectionCheckReportSetting();
		public SectionCheckReportSetting ResSLSStressLimitationSet { get; set; } = new SectionCheckReportSetting();
		public SectionCheckReportSetting ResSLSCheckCrackWidthSet { get; set; } = new SectionCheckReportSetting();
		public SectionCheckReportSetting ResSLSStiffnessSet { get; set; } = new SectionCheckReportSetting();
		public SectionCheckReportSetting ResSLSDeflectionSet { get; set; } = new SectionCheckReportSetting();
		public SectionCheckReportSetting ResDetailingSet { get; set; } = new SectionCheckReportSetting();
		public SectionCheckReportSetting ResFireResistanceSet { get; set; } = new SectionCheckReportSetting();
		public SectionCheckReportSetting ResSLSBrittleFailureSet { get; set; } = new SectionCheckReportSetting();
		public SectionCheckReportSetting ResLossesSet { get; set; } = new SectionCheckReportSetting();
		public SectionCheckReportSetting ResMNKappaSet { get; set; } = new SectionCheckReportSetting();

		public bool AddPicture(ReinfSectScene2DPresenters presenterType, ISectionCheckReportSetting checkSetting)
		{
			// Without a check setting every picture is written while pictures are on; with one, only
			// the pictures it offers and prints.
			if (!this.AllPicturesEx)
			{
				return false;
			}

			return checkSetting == null || checkSetting.PictureList.Any(p => p.PresenterType == presenterType && p.PrintPicture);
		}

		public bool AddExplanationTable(ISectionCheckReportSetting checkSetting)
		{
			return this.AllExplanationsEx && checkSetting != null && checkSetting.ResultExplanation;
		}

		public bool AddNonconfTable(ISectionCheckReportSetting checkSetting)
		{
			return checkSetting != null && checkSetting.ResultNonconformity;
		}

		public void CopyData(ISectionDocumentSetting source)
		{
			string description = this.SectDocSettingDescription;
			foreach (var property in typeof(ISectionDocumentSetting).GetProperties())
			{
				object value = property.GetValue(source);
				property.SetValue(this, value is SectionCheckReportSetting check ? check.Clone() : value);
			}

			this.SectDocSettingDescription = description;
		}

		// Before a check's settings are edited, its setting offers the pictures that its result draws.
		public void CheckResULSCheckResponsePicture() => Offer(this.ResULSCheckResponseSet, ReinfSectScene2DPresenters.ResultStressStrain, ReinfSectScene2DPresenters.StressStrainDiagramConcr, ReinfSectScene2DPresenters.StressStrainDiagramReinf, ReinfSectScene2DPresenters.ResultStressStrain3D, ReinfSectScene2DPresenters.ResultForces3D);

		public void CheckResULSCheckInteractionPicture() => Offer(this.ResULSCheckInteractionSet, ReinfSectScene2DPresenters.ResultInteractionStressStrain, ReinfSectScene2DPresenters.ResultInteractionDiagramConcr, ReinfSectScene2DPresenters.ResultInteractionDiagramReinf, ReinfSectScene2DPresenters.ResultInteractionStressStrain3D, ReinfSectScene2DPresenters.ResultInteractionForces3D);

		public void CheckResULSCheckFatiguePicture() => Offer(this.ResULSCheckFatigueSet, ReinfSectScene2DPresenters.ResultStressStrain, ReinfSectScene2DPresenters.StressStrainDiagramConcr, ReinfSectScene2DPresenters.StressStrainDiagramReinf);

		public void CheckSLSStressLimitationPicture() => Offer(this.ResSLSStressLimitationSet, ReinfSectScene2DPresenters.ResultSLSStressLimitation, ReinfSectScene2DPresenters.ResultSLSStressLimitation3D);

		public void CheckResCrackWidthPicture() => Offer(this.ResSLSCheckCrackWidthSet, ReinfSectScene2DPresenters.ResultCrackWidth, ReinfSectScene2DPresenters.ResultCrackWidth3D);

		public void CheckResSLSStiffnessPicture() => Offer(this.ResSLSStiffnessSet, ReinfSectScene2DPresenters.ResultStiffness, ReinfSectScene2DPresenters.ResultStiffness3D);

		private static void Offer(SectionCheckReportSetting checkSetting, params ReinfSectScene2DPresenters[] presenters)
		{
			foreach (var presenter in presenters)
			{
				checkSetting.AddPicture(presenter.ToString(), presenter);
			}
		}
	}
}
