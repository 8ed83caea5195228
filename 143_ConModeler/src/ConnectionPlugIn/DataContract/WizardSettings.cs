/*
 * Builds and carries the settings of a new connection: design code, subcode, analysis type, name,
 * description, and default steel, concrete, weld material and bolt assembly. Default picks
 * per-code bolt, concrete and weld entries through an if-else chain whose last branch catches
 * every other code. The code-taking constructor copies that result property by property. The steel
 * and concrete setters swap one known table id for another on every assignment.
 */
namespace ConModeler.ConnectionPlugIn.DataContract
{
	using System;
	using System.Runtime.Serialization;
	using System.Windows;
	using CI.MaterialModel;
	using GALVENO.StructModel;
	using GALVENO.StructModel.PartModel;
	using GALVENO.StructModel.PartModel.Parameters;
	using GALVENO.StructModel.Plates;
	using GALVENO.StructModel.ReferenceHelpers;
	using GALVENO.UI.PViews.Common;
	using ConModeler.ConnectionPlugIn.DataContract.UI;
	using CI.Types.Basic;
	using SyneLin.Common.Parameters;
	using ConModeler.ConnectionPlugIn;
	using SyneLin.MprlModel;
	using SyneLin.WsLibCssService;
	// The suite's one IMaterial is the library's (GALVENO.StructModel.Master holds none).
	using IMaterial = GALVENO.StructModel.Libraries.Material.IMaterial;

	/// <summary>
	/// Only members marked DataMember are serialized. DataContractSerializer creates instances
	/// without running either constructor, so loaded settings get no per-code defaults.
	/// </summary>
	[DataContract]
	public class WizardSettings
	{
		/// <summary>
		/// Leaves every property at its type default: null strings and materials, and enums at
		/// zero.
		/// </summary>
		public WizardSettings()
		{
		}

		/// <summary>
		/// The settings of a new connection for the design code that the first-run wizard chose:
		/// that code's defaults (<see cref="Default"/>).
		/// </summary>
		public WizardSettings(CodeType designCode)
		{
			// Builds a whole default object and copies its seven settings from it; ConnectionName
			// and Description stay null.
			WizardSettings defaults = Default(designCode);
			AnalysisType = defaults.AnalysisType;
			DesignCode = defaults.DesignCode;
			DesignSubcode = defaults.DesignSubcode;
			DefaultSteel = defaults.DefaultSteel;
			DefaultConcrete = defaults.DefaultConcrete;
			DefaultWeldingMaterial = defaults.DefaultWeldingMaterial;
			DefaultBoltAssembly = defaults.DefaultBoltAssembly;
		}

		/// <summary>
		/// Design code.
		/// </summary>
		[DataMember]
		public CodeType DesignCode { get; set; }

		/// <summary>
		/// Design subcode.
		/// </summary>
		[DataMember]
		public AmericanSubcode DesignSubcode { get; set; }

		/// <summary>
		/// Connection name.
		/// </summary>
		[DataMember]
		public string ConnectionName { get; set; }

		/// <summary>
        /// Connection description.
        /// </summary>
		[DataMember]
		public string Description { get; set; }

		/// <summary>
		/// Backing field, so the setter can check and rewrite the stored steel's table id after
		/// storing it.
		/// </summary>
		private MaterialData myDefaultSteel;

		/// <summary>
		/// Default steel protocol.
		/// </summary>
		[DataMember]
		public MaterialData DefaultSteel
		{
			// Returns the stored object as it is; any rewrite already happened when it was set.
			get
			{
				return this.myDefaultSteel;
			}
			set
			{
				// The value is stored before the check, so a matching steel keeps its object and
				// only its IdMprl.TableId changes.
				this.myDefaultSteel = value;
				// A steel assigned with the first table id is stored with the second, so the value
				// read back differs from the one set. DataContractSerializer goes through this
				// setter too, so loaded data is rewritten as well. A null steel, or one without
				// IdMprl, is stored as given.
				if (this.myDefaultSteel != null && this.myDefaultSteel.IdMprl != null && this.myDefaultSteel.IdMprl.TableId == new Guid("9526398a-2ae8-4d6a-a5fd-64f9d0e51d9b"))
				{
					this.myDefaultSteel.IdMprl.TableId = new Guid("66c895a7-1f25-456e-a6f9-9701faba6a74");
				}
			}
		}

		/// <summary>
		/// Backing field for the concrete setter's rewrite.
		/// </summary>
		private MaterialData myDefaultConcrete;

		/// <summary>
		/// Default concrete protocol.
		/// </summary>
		[DataMember]
		public MaterialData DefaultConcrete
		{
			get
			{
				return this.myDefaultConcrete;
			}
			// Uses the same store-then-check order as the steel setter.
			set
			{
				this.myDefaultConcrete = value;
				// Same rewrite for concrete. The replacement id is the one the default concrete of
				// the last branch in Default already uses. A null concrete, or one without IdMprl,
				// is stored as given.
				if (this.myDefaultConcrete != null && this.myDefaultConcrete.IdMprl != null && this.myDefaultConcrete.IdMprl.TableId == new Guid("25e3fbcb-712e-424f-88a9-1011f24a4b67"))
				{
					this.myDefaultConcrete.IdMprl.TableId = new Guid("525c95ea-9c81-4247-b464-ae3a6c610405");
				}
			}
		}

		/// <summary>
		/// Default welding protocol.
		/// </summary>
		[DataMember]
		public MaterialData DefaultWeldingMaterial { get; set; }

		/// <summary>
		/// Default bolt assembly.
		/// </summary>
		[DataMember]
		public FastenerMprlData DefaultBoltAssembly { get; set; }

		/// <summary>
		/// Gets or sets analysis type (stress/def).
		/// </summary>
		[DataMember]
		public ConnectionHeaderData.AnalysisCheckType AnalysisType { get; set; }

		/// <summary>
		/// Builds the defaults for one code through an if-else chain on designCode. Codes without a
		/// branch of their own, Eurocode included, fall to the last branch. Its entries carry
		/// CodeType.Eurocode as country code while DesignCode keeps the value passed in. The bolt,
		/// concrete and weld entries are new objects on each call.
		/// </summary>
		public static WizardSettings Default(CodeType designCode)
		{
			// Left unassigned here; every branch sets all three, which definite assignment
			// requires before the initializer below reads them.
			FastenerMprlData boltAssembly;
			MaterialMprlData concrete;
			MaterialMprlData weldMaterial;

			// In every branch but the last, each entry built carries the tested code as its
			// CountryCode.
			if (designCode == CodeType.AISC)
			{
				boltAssembly = new FastenerMprlData
				{
					Name = "5/8 A325",
					Type = FastenerType.Bolt,
					CountryCode = CodeType.AISC,
					TableId = new System.Guid("132436c2-85c7-4c57-aadb-728093809dd0"),
				};

				concrete = new MaterialMprlData
				{
					Name = "4000 psi",
					CountryCode = CodeType.AISC,
					Type = MaterialType.Concrete,
					TableId = new System.Guid("2b986653-0afa-4d00-a673-b66b2a37a2a5"),
				};

				weldMaterial = new MaterialMprlData
				{
					Name = "E70xx",
					CountryCode = CodeType.AISC,
					Type = MaterialType.Weld,
					TableId = new System.Guid("d271e38f-0e1f-40b8-ae7b-06407046c944"),
				};
			}
			else if (designCode == CodeType.CSA_CAN)
			{
				boltAssembly = new FastenerMprlData
				{
					Name = "16 A325M",
					Type = FastenerType.Bolt,
					CountryCode = CodeType.CSA_CAN,
					TableId = new System.Guid("b3a041ab-ee9a-45ff-938f-e53b08be0678"),
				};

				concrete = new MaterialMprlData
				{
					Name = "4000 psi",
					CountryCode = CodeType.CSA_CAN,
					Type = MaterialType.Concrete,
					TableId = new System.Guid("5C0D42A1-7AF5-40FD-AD9C-CEE4B6EEABFE"),
				};

				weldMaterial = new MaterialMprlData
				{
					Name = "E49xx",
					CountryCode = CodeType.CSA_CAN,
					Type = MaterialType.Weld,
					TableId = new System.Guid("60daa0a0-8201-4677-93fa-e88737a4e982"),
				};
			}
			else if (designCode == CodeType.GB_ChiNA)
			{
				boltAssembly = new FastenerMprlData
				{
					Name = "M16 8.8",
					Type = FastenerType.Bolt,
					CountryCode = CodeType.GB_ChiNA,
					TableId = new System.Guid("b1df6384-7af6-4026-9c8f-7359a5787560"),
				};

				concrete = new MaterialMprlData
				{
					Name = "N25",
					CountryCode = CodeType.GB_ChiNA,
					Type = MaterialType.Concrete,
					TableId = new System.Guid("d6a19ff6-15e7-4b85-922f-3ba84bb6cc14"),
				};

				weldMaterial = new MaterialMprlData
				{
					Name = "490 MPa",
					CountryCode = CodeType.GB_ChiNA,
					Type = MaterialType.Weld,
					TableId = new System.Guid("9129efa1-6919-48b3-9310-fa1f33108f31"),
				};
			}
			else if (designCode == CodeType.DQSR_ROK)
			{
				boltAssembly = new FastenerMprlData
				{
					Name = "M16 8.8 B",
					Type = FastenerType.Bolt,
					CountryCode = CodeType.DQSR_ROK,
					TableId = new System.Guid("43670803-9ac2-495a-811e-8b74aa13e755"),
				};

				concrete = new MaterialMprlData
				{
					Name = "B25",
					CountryCode = CodeType.DQSR_ROK,
					Type = MaterialType.Concrete,
					TableId = new System.Guid("47a54704-7c6f-4ad8-ba9a-887505c5b34f"),
				};

				weldMaterial = new MaterialMprlData
				{
					Name = "\u042d50",
					CountryCode = CodeType.DQSR_ROK,
					Type = MaterialType.Weld,
					TableId = new System.Guid("dd21f7a1-f833-4286-be7c-86d155a63364"),
				};
			}
			else if (designCode == CodeType.VBK_BH)
			{
				boltAssembly = new FastenerMprlData
				{
					Name = "M16 8.8 A, B",
					Type = FastenerType.Bolt,
					CountryCode = CodeType.VBK_BH,
					TableId = new System.Guid("bdc57a7b-379a-48f8-9658-0406d9ad3dd7"),
				};

				concrete = new MaterialMprlData
				{
					Name = "C25",
					CountryCode = CodeType.VBK_BH,
					Type = MaterialType.Concrete,
					TableId = new System.Guid("983fd64f-3976-42e9-9722-e605623cc657"),
				};

				weldMaterial = new MaterialMprlData
				{
					Name = "E43",
					CountryCode = CodeType.VBK_BH,
					Type = MaterialType.Weld,
					TableId = new System.Guid("aee671d4-f6a7-47f1-8bce-b5341f3065c7"),
				};
			}
			else if (designCode == CodeType.UAE_BS)
			{
				boltAssembly = new FastenerMprlData
				{
					Name = "M16 8.8",
					Type = FastenerType.Bolt,
					CountryCode = CodeType.UAE_BS,
					TableId = new System.Guid("829c81d6-00ab-4991-a19e-74fe78cdf5db"),
				};

				concrete = new MaterialMprlData
				{
					Name = "M30",
					CountryCode = CodeType.UAE_BS,
					Type = MaterialType.Concrete,
					TableId = new System.Guid("693db19b-ced4-48fe-b0cc-83c2c8a95c30"),
				};

				// UAE_BS has no weld default. The result still wraps this null in a new
				// MaterialData, so DefaultWeldingMaterial is non-null with a null IdMprl;
				// CodeDependentData checks for exactly that case.
				weldMaterial = null;
			}
			else if (designCode == CodeType.EN_ISO)
			{
				// EN_ISO gets its own entries, separate from the Eurocode fallback below.
				boltAssembly = new FastenerMprlData
				{
					Name = "M16 ISO 8.8",
					Type = FastenerType.Bolt,
					CountryCode = CodeType.EN_ISO,
					TableId = new System.Guid("255dca7b-e798-4cba-8798-e35c877eb0d9"),
				};
				concrete = new MaterialMprlData
				{
					Name = "C25",
					CountryCode = CodeType.EN_ISO,
					Type = MaterialType.Concrete,
					TableId = new System.Guid("9F2AB890-C6FB-45D9-8597-8419069FBF98"),
				};
				weldMaterial = new MaterialMprlData
				{
					Name = "EN 42",
					CountryCode = CodeType.EN_ISO,
					Type = MaterialType.Weld,
					TableId = new System.Guid("EC9A0755-85D2-4ECD-8D96-DBC1928331D7"),
				};
			}
			else
			{
				// Fallback for any code not tested above. The country code is Eurocode whatever
				// designCode was, so an unmatched code gives DesignCode equal to that code but a
				// bolt and concrete tagged Eurocode.
				boltAssembly = new FastenerMprlData
				{
					Name = "M16 8.8",
					Type = FastenerType.Bolt,
					CountryCode = CodeType.Eurocode,
					TableId = new System.Guid("1f37540f-605f-4d95-b5c5-16d9d47d90cc"),
				};
				concrete = new MaterialMprlData
				{
					Name = "C25/30",
					CountryCode = CodeType.Eurocode,
					Type = MaterialType.Concrete,
					TableId = new System.Guid("525c95ea-9c81-4247-b464-ae3a6c610405"),
				};
				// As for UAE_BS, there is no weld default here, and the result carries a
				// MaterialData with a null IdMprl.
				weldMaterial = null;
			}

			// DesignSubcode is eAnsiAisc and AnalysisType is eStress for every code.
			WizardSettings defaults = new WizardSettings
			{
				AnalysisType = ConnectionHeaderData.AnalysisCheckType.eStress,
				DesignCode = designCode,
				DesignSubcode = AmericanSubcode.eAnsiAisc,
				DefaultSteel = new MaterialData() { IdMprl = MaterialMprlData.DefaultSteel(designCode) },
				DefaultConcrete = new MaterialData() { IdMprl = concrete },
				DefaultWeldingMaterial = new MaterialData() { IdMprl = weldMaterial },
				DefaultBoltAssembly = boltAssembly,
			};

			// The initializer assigns DefaultSteel and DefaultConcrete through their setters, so
			// the table-id rewrite has already run on the returned object. Steel comes from
			// MaterialMprlData.DefaultSteel rather than from a branch.
			return defaults;
		}
	}
}
