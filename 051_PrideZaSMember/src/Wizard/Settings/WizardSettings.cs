using System.Runtime.Serialization;
using GALVENO.Services.Setup;
using SyneLin.WsLibCssService;

namespace PrideZa.SMember.Wizard.Settings
{
	/// <summary>
	/// What the member wizard starts a new project with: the design code and the kind of project,
	/// the national annex and the default library items. It is kept between runs in the user's
	/// settings (SettingsStorage), where the first-run setup writes the chosen code.
	/// </summary>
	[DataContract]
	public class WizardSettings
	{
		public WizardSettings(CodeType designCode, MaterialType projectType)
		{
			DesignCode = designCode;
			ProjectType = projectType;
		}

		[DataMember]
		public CodeType DesignCode { get; set; }

		[DataMember]
		public MaterialType ProjectType { get; set; }

		[DataMember]
		public string Name { get; set; }

		[DataMember]
		public string TextDescription { get; set; }

		[DataMember]
		public NationalAnnexCode NationalAnnex { get; set; }

		[DataMember]
		public MaterialData DefaultSteel { get; set; }

		[DataMember]
		public MaterialData DefaultConcrete { get; set; }

		[DataMember]
		public MaterialData DefaultWeldingMaterial { get; set; }

		[DataMember]
		public MaterialData DefaultReinforcement { get; set; }

		[DataMember]
		public FastenerMprlData DefaultBoltAssembly { get; set; }

		[DataMember]
		public CrossSectionData DefaultCss { get; set; }

		/// <summary>The names of the default steel grade, bolt grade and column section.</summary>
		[DataMember]
		public string FyStDefaultMat { get; set; }

		[DataMember]
		public string BoltDefaultMat { get; set; }

		[DataMember]
		public string ColumnDefaultCs { get; set; }

		[DataMember]
		public bool EnableFatigue { get; set; }

		[DataMember]
		public bool EnableFireResistance { get; set; }

		[DataMember]
		public int DesignWorkingTime { get; set; }

		[DataMember]
		public double RelativeHumidity { get; set; }

		/// <summary>The library files the project was made with (cleared before a new project).</summary>
		[DataMember]
		public string DB_LibCssFilePath { get; set; }

		[DataMember]
		public string DB_MIPFilePath { get; set; }
	}
}
