using SyneLin.WsBasicTypes.Report;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace DRDModeler.DRDPlugIn
{
	/// <summary>
	/// Which chapters, pictures and tables the report of a detail contains, and in what order its
	/// paragraphs come. A scale of 0 stands for 100 percent.
	/// </summary>
	[DataContract]
	public class ReportSetupData
	{
		/// <summary>
		/// Which models of the project the report covers.
		/// </summary>
		public enum eReportRange
		{
			currentModel,
			activeModel,
			allModels,
			Actual
		}

		/// <summary>
		/// Which results the report shows; Selected shows those picked in the report's settings.
		/// </summary>
		public enum eResultsType
		{
			All,
			Selected
		}

		public ReportSetupData()
		{
			ParagraphsOrder = new List<ReportParagraph>();
		}

		[DataMember]
		public eReportRange ReportRange { get; set; }

		[DataMember]
		public bool ProjData { get; set; }

		[DataMember]
		public bool SummaryBriefResults { get; set; }

		[DataMember]
		public bool Materials { get; set; }

		[DataMember]
		public bool CrossSections { get; set; }

		[DataMember]
		public bool GeometryPicture { get; set; }

		[DataMember]
		public bool GeometryTable { get; set; }

		[DataMember]
		public bool GeometryGallery { get; set; }

		[DataMember]
		public double GeometryGalleryScale { get; set; }

		[DataMember]
		public bool LoadsPicture { get; set; }

		[DataMember]
		public bool LoadsTable { get; set; }

		[DataMember]
		public bool LoadsGallery { get; set; }

		[DataMember]
		public bool LoadsCombiLoads { get; set; }

		[DataMember]
		public int LoadsPictureColumns { get; set; }

		[DataMember]
		public double LoadsGalleryScale { get; set; }

		[DataMember]
		public bool ReinforcementTopo { get; set; }

		[DataMember]
		public double ReinforcementTopoExceeded { get; set; }

		[DataMember]
		public TopoDensityValue ReinforcementTopoDensity { get; set; }

		[DataMember]
		public bool ReinforcementPicture { get; set; }

		[DataMember]
		public bool ReinforcementGallery { get; set; }

		[DataMember]
		public bool TendonPicture { get; set; }

		[DataMember]
		public bool TenodnGallery { get; set; }

		[DataMember]
		public double ReinforcementGalleryScale { get; set; }

		[DataMember]
		public double TendonGalleryScale { get; set; }

		[DataMember]
		public eResultsType ResultsType { get; set; }

		[DataMember]
		public bool DetailResultsGallery { get; set; }

		[DataMember]
		public double ResultsPictureExceeded { get; set; }

		[DataMember]
		public double DetailResultsGalleryScale { get; set; }

		[DataMember]
		public bool ResultsPictureLabels { get; set; }

		[DataMember]
		public bool DetailResultsTablesExtremeCorrespondingValues { get; set; }

		[DataMember]
		public bool DetailResultsPictureStrength_StrainCheckC { get; set; }

		[DataMember]
		public bool DetailResultsPictureStrength_StressCheckC { get; set; }

		[DataMember]
		public bool DetailResultsPictureStrength_Stress1C { get; set; }

		[DataMember]
		public bool DetailResultsPictureStrength_Stress2C { get; set; }

		[DataMember]
		public bool DetailResultsPictureStrength_Strain1C { get; set; }

		[DataMember]
		public bool DetailResultsPictureStrength_Strain2C { get; set; }

		[DataMember]
		public bool DetailResultsPictureStrength_DirectionsC { get; set; }

		[DataMember]
		public bool DetailResultsPictureStrength_KcC { get; set; }

		[DataMember]
		public bool DetailResultsPictureStrength_StrainCheckR { get; set; }

		[DataMember]
		public bool DetailResultsPictureStrength_StressCheckR { get; set; }

		[DataMember]
		public bool DetailResultsPictureStrength_StressCheckYieldR { get; set; }

		[DataMember]
		public bool DetailResultsPictureStrength_StressR { get; set; }

		[DataMember]
		public bool DetailResultsPictureStrength_StrainR { get; set; }

		[DataMember]
		public bool DetailResultsPictureBond_BondStressCheck { get; set; }

		[DataMember]
		public bool DetailResultsPictureBond_ForceCheck { get; set; }

		[DataMember]
		public bool DetailResultsPictureBond_AnchorageForce { get; set; }

		[DataMember]
		public bool DetailResultsPictureBond_TotalBarForce { get; set; }

		[DataMember]
		public bool DetailResultsPictureBond_BondStress { get; set; }

		[DataMember]
		public bool DetailResultsPictureBond_SlipBarConcrete { get; set; }

		[DataMember]
		public bool DetailResultsPictureSLS_StressCheck { get; set; }

		[DataMember]
		public bool DetailResultsPictureSLS_CrackWidth { get; set; }

		[DataMember]
		public bool DetailResultsPictureSLS_Deformation { get; set; }

		[DataMember]
		public bool BOMPicture { get; set; }

		[DataMember]
		public bool BOMTables { get; set; }

		[DataMember]
		public double BOMPictureScale { get; set; }

		[DataMember]
		public bool Nonconformities { get; set; }

		[DataMember]
		public bool Explanation { get; set; }

		[DataMember]
		public int ExplanationTableType { get; set; }

		[DataMember]
		public bool CodeSetup { get; set; }

		[DataMember]
		public bool TheoreticalBckg { get; set; }

		[DataMember]
		public bool DebugExtensionChapter { get; set; }

		[DataMember]
		public bool DebugResultsOff { get; set; }

		[DataMember]
		public bool DebugRatio { get; set; }

		[DataMember]
		public bool DebugLinear { get; set; }

		[DataMember]
		public bool DebugTopology { get; set; }

		[DataMember]
		public bool DebugAreaOptimization { get; set; }

		[DataMember]
		public bool DebugInternalForces { get; set; }

		[DataMember]
		public List<ReportParagraph> ParagraphsOrder { get; set; }

		[DataMember]
		public bool DetailResultsTableStress { get; set; }

		[DataMember]
		public bool DetailResultsTableCrack { get; set; }

		/// <summary>
		/// Copies every setting into the target; the paragraph order is copied as a new list.
		/// </summary>
		public void CopyTo(ReportSetupData to)
		{
			to.ReportRange = ReportRange;
			to.ProjData = ProjData;
			to.SummaryBriefResults = SummaryBriefResults;
			to.Materials = Materials;
			to.CrossSections = CrossSections;
			to.GeometryPicture = GeometryPicture;
			to.GeometryTable = GeometryTable;
			to.GeometryGallery = GeometryGallery;
			to.GeometryGalleryScale = GeometryGalleryScale;
			to.LoadsPicture = LoadsPicture;
			to.LoadsTable = LoadsTable;
			to.LoadsGallery = LoadsGallery;
			to.LoadsCombiLoads = LoadsCombiLoads;
			to.LoadsPictureColumns = LoadsPictureColumns;
			to.LoadsGalleryScale = LoadsGalleryScale;
			to.ReinforcementTopo = ReinforcementTopo;
			to.ReinforcementTopoExceeded = ReinforcementTopoExceeded;
			to.ReinforcementTopoDensity = ReinforcementTopoDensity == null ? null : new TopoDensityValue(ReinforcementTopoDensity.Density, ReinforcementTopoDensity.Value);
			to.ReinforcementPicture = ReinforcementPicture;
			to.ReinforcementGallery = ReinforcementGallery;
			to.TendonPicture = TendonPicture;
			to.TenodnGallery = TenodnGallery;
			to.ReinforcementGalleryScale = ReinforcementGalleryScale;
			to.TendonGalleryScale = TendonGalleryScale;
			to.ResultsType = ResultsType;
			to.DetailResultsGallery = DetailResultsGallery;
			to.ResultsPictureExceeded = ResultsPictureExceeded;
			to.DetailResultsGalleryScale = DetailResultsGalleryScale;
			to.ResultsPictureLabels = ResultsPictureLabels;
			to.DetailResultsTablesExtremeCorrespondingValues = DetailResultsTablesExtremeCorrespondingValues;
			to.DetailResultsPictureStrength_StrainCheckC = DetailResultsPictureStrength_StrainCheckC;
			to.DetailResultsPictureStrength_StressCheckC = DetailResultsPictureStrength_StressCheckC;
			to.DetailResultsPictureStrength_Stress1C = DetailResultsPictureStrength_Stress1C;
			to.DetailResultsPictureStrength_Stress2C = DetailResultsPictureStrength_Stress2C;
			to.DetailResultsPictureStrength_Strain1C = DetailResultsPictureStrength_Strain1C;
			to.DetailResultsPictureStrength_Strain2C = DetailResultsPictureStrength_Strain2C;
			to.DetailResultsPictureStrength_DirectionsC = DetailResultsPictureStrength_DirectionsC;
			to.DetailResultsPictureStrength_KcC = DetailResultsPictureStrength_KcC;
			to.DetailResultsPictureStrength_StrainCheckR = DetailResultsPictureStrength_StrainCheckR;
			to.DetailResultsPictureStrength_StressCheckR = DetailResultsPictureStrength_StressCheckR;
			to.DetailResultsPictureStrength_StressCheckYieldR = DetailResultsPictureStrength_StressCheckYieldR;
			to.DetailResultsPictureStrength_StressR = DetailResultsPictureStrength_StressR;
			to.DetailResultsPictureStrength_StrainR = DetailResultsPictureStrength_StrainR;
			to.DetailResultsPictureBond_BondStressCheck = DetailResultsPictureBond_BondStressCheck;
			to.DetailResultsPictureBond_ForceCheck = DetailResultsPictureBond_ForceCheck;
			to.DetailResultsPictureBond_AnchorageForce = DetailResultsPictureBond_AnchorageForce;
			to.DetailResultsPictureBond_TotalBarForce = DetailResultsPictureBond_TotalBarForce;
			to.DetailResultsPictureBond_BondStress = DetailResultsPictureBond_BondStress;
			to.DetailResultsPictureBond_SlipBarConcrete = DetailResultsPictureBond_SlipBarConcrete;
			to.DetailResultsPictureSLS_StressCheck = DetailResultsPictureSLS_StressCheck;
			to.DetailResultsPictureSLS_CrackWidth = DetailResultsPictureSLS_CrackWidth;
			to.DetailResultsPictureSLS_Deformation = DetailResultsPictureSLS_Deformation;
			to.BOMPicture = BOMPicture;
			to.BOMTables = BOMTables;
			to.BOMPictureScale = BOMPictureScale;
			to.Nonconformities = Nonconformities;
			to.Explanation = Explanation;
			to.ExplanationTableType = ExplanationTableType;
			to.CodeSetup = CodeSetup;
			to.TheoreticalBckg = TheoreticalBckg;
			to.DebugExtensionChapter = DebugExtensionChapter;
			to.DebugResultsOff = DebugResultsOff;
			to.DebugRatio = DebugRatio;
			to.DebugLinear = DebugLinear;
			to.DebugTopology = DebugTopology;
			to.DebugAreaOptimization = DebugAreaOptimization;
			to.DebugInternalForces = DebugInternalForces;
			to.ParagraphsOrder = ParagraphsOrder == null ? null : ParagraphsOrder.ToList();
			to.DetailResultsTableStress = DetailResultsTableStress;
			to.DetailResultsTableCrack = DetailResultsTableCrack;
		}
	}
}
