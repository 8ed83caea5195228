using System;
using System.Xml.Linq;
using System.Xml.Serialization;
using GALVENO.Services.Setup;

namespace GALVENO.Services.Setup.Concrete.Ec2
{
	/// <summary>
	/// The EN 1992-1-1 setup of a concrete project: the code's coefficients, each kept as a setup
	/// value that a national annex may replace (the recommended values where the code gives one).
	/// </summary>
	[Serializable]
	public class ConcSetupEc2 : CalculationSetup, IConcSetupECEN
	{
		public ConcSetupEc2()
		{
			this.InitValues();
		}

		/// <summary>The coefficients of the setup, by their place in its values.</summary>
		public enum SetupValue
		{
			AlphacW,
			BarArrangmentLimitationType,
			BarLimitationNdMax,
			CU2_Ec2_table_3_10,
			Coeff5_10_9_r_inf_post,
			Coeff5_10_9_r_inf_pre,
			Coeff5_10_9_r_sup_post,
			Coeff5_10_9_r_sup_pre,
			Coeff5_2_5_theta0,
			Coeff5_8_6_3_GammaCe,
			CoeffCrdc,
			CoeffEpsudByEpsuk,
			CoeffEpsudByEpsuk_p,
			CoeffK,
			CoeffK1,
			CoeffKl,
			CoeffKp,
			CoeffNi1,
			CoeffNi_DIN_1992_1_1,
			CoeffVmin,
			Coeff_2_4_2_2_Gamma_p_fav,
			Coeff_2_4_2_2_Gamma_p_unfav,
			Coeff_7_1,
			Coeff_7_1a,
			Coeff_7_2,
			Coeff_7_2_K1,
			Coeff_7_2_K2,
			Coeff_7_2_K3,
			Coeff_7_2_K4,
			Coeff_7_2_K5,
			Coeff_7_2a,
			Coeff_7_3,
			Coeff_7_3_4_K3,
			Coeff_7_3_4_K4,
			Coeff_7_4,
			DecompressionDistance,
			DecompressionLimitValue,
			DecompressionLimitValueForSecondStat,
			DesignShearForceLimitDistance_Beam_Switch,
			DesignShearForceLimitDistance_TransverseLayer_Switch,
			DivisionStrain,
			GammaC,
			GammaS,
			GammaSp,
			InteractionDiagramCheckType,
			IterationPrecission,
			IterationSteps,
			LimitCheckValue,
			LimitationMinB,
			LoadDuration,
			MaxDisplayCheckValue,
			MaxLongReinfDistBeam,
			MaxLongReinfPercBeam,
			MaxLongReinfPercColumn,
			MaxShearReinfDistBeam,
			MaxShearReinfDistColumn,
			MaxShearReinfDistTrans,
			MaxShearReinfPercBeam,
			MinLongReinfDiamColumn,
			MinLongReinfDistBeam,
			MinLongReinfPercBeam,
			MinLongReinfPercColumn,
			MinNoBarCircColumn,
			MinShearReinfDiamColumn,
			MinShearReinfPercBeam,
			ModulusType,
			NA_7_3_1_Wmax_Ec2_1_1,
			NA_7_3_1_Wmax_Ec2_2,
			NA_Fat63_Exp0,
			NA_Table_7_4N_1991_1_1,
			PlaneDiagramCount,
			RcsEftCapacityReductionCoefAlfaAlfac,
			RcsShearCapacityResistanceMethod,
			RcsTorsionCapacityMethod,
			RcsTorsionReinforcementDefinition,
			ReinforcementArea,
			SetupTable63,
			SetupTable63_OENORM,
			SetupTable64,
			SetupTable64_OENORM,
			SetupTable74_W_max_1992_1_1_OENORM,
			SetupTableOENORM11_Annex10,
			SetupTable_45n_1991_2,
			SetupTable_NA_49A9A4E0_5c25_4e5b_A338_2838743bC06F,
			SetupTable_NA_7_101DE_1992_2_Roadway,
			SetupTable_NA_7_102DE_1992_2_Railway,
			SetupTable_NA_7_103DE,
			SetupTable_NA_7_3_1_WmaxDecomp_Ec2_1_1,
			SetupTable_NA_7_3_1_Wmax_Ec2_1_1,
			SetupTable_NA_C18086AC_f917_488d_A7f3_F5e9cf1B983F,
			SetupTable_NA_WmaxDecompShortTimeLoading_63ab9ih3i9,
			SetupTable_NA_WmaxShortTimeLoading_63ab9ih3i9,
			SetupTable_W_max_1992_2,
			SigmaLimitType,
			TableJointParameters_DIN_1992_1_1,
			Theta,
			ThetaMax,
			ThetaMin,
			Theta_c,
			Theta_max_f,
			Theta_min_c,
			Theta_min_t,
			Theta_t,
			WeakenedByBars,
			WeakenedByDucts,
			WeakenedByTendons,
			GammaC_Accidental,
			GammaS_Accidental,
			InteractionDiagramDivision,
			InteractionDiagramCurveResolution,
			InteractionDiagramSeekerGap,
			Size,
		}

		/// <summary>Gets or sets the partial factor of concrete γc (2.4.2.4).</summary>
		public double GammaC { get => this.Get(SetupValue.GammaC); set => this.SetValue((int)SetupValue.GammaC, value); }

		/// <summary>Gets or sets the partial factor of reinforcing steel γs (2.4.2.4).</summary>
		public double GammaS { get => this.Get(SetupValue.GammaS); set => this.SetValue((int)SetupValue.GammaS, value); }

		/// <summary>Gets or sets the ratio of the design to the characteristic ultimate strain of reinforcement εud/εuk (3.2.7(2)).</summary>
		public double CoeffEpsudByEpsuk { get => this.Get(SetupValue.CoeffEpsudByEpsuk); set => this.SetValue((int)SetupValue.CoeffEpsudByEpsuk, value); }

		/// <summary>Gets or sets k3 of the maximum crack spacing (7.11).</summary>
		public double Coeff_7_3_4_K3 { get => this.Get(SetupValue.Coeff_7_3_4_K3); set => this.SetValue((int)SetupValue.Coeff_7_3_4_K3, value); }

		/// <summary>Gets or sets k4 of the maximum crack spacing (7.11).</summary>
		public double Coeff_7_3_4_K4 { get => this.Get(SetupValue.Coeff_7_3_4_K4); set => this.SetValue((int)SetupValue.Coeff_7_3_4_K4, value); }

		/// <summary>γc and γs recommended for the persistent and transient design situations (Table 2.1N).</summary>
		private const double GammaCPersistentCode = 1.5, GammaSPersistentCode = 1.15;

		/// <summary>γc and γs recommended for the accidental design situations (Table 2.1N).</summary>
		private const double GammaCAccidentalCode = 1.2, GammaSAccidentalCode = 1.0;

		/// <summary>The national annex chosen for the setup (the code's recommended values until one is set).</summary>
		private NationalAnnexCode annexCode = NationalAnnexCode.BSP;

		/// <summary>The annex values attached to the setup's values (null: none).</summary>
		private NadStrategy nad;

		/// <summary>
		/// Gets or sets the annex values of the setup: setting them detaches the old strategy's values
		/// from the setup's values, attaches the new one's, and makes its annex the setup's.
		/// </summary>
		public NadStrategy Nad
		{
			get => this.nad;
			set
			{
				this.UpdateNadValues(value);
				this.nad = value;
				if (value != null)
				{
					this.annexCode = value.AnnexCode;
				}

				this.NotifyAllChanges();
			}
		}

		/// <summary>Gets the national annex whose values the setup holds: its annex strategy's, else the one chosen.</summary>
		public NationalAnnexCode AnnexCode => this.Nad != null ? this.Nad.AnnexCode : this.annexCode;

		/// <summary>Whether the project checks fire resistance (its project data's, as <see cref="UpdateConcreteSetup"/> takes it): the setup's fire values are used only then.</summary>
		public bool FireResistanceCheck { get; set; }

		/// <summary>Only the German annex gives the NCI to 3.1.2 (6) for high strength concrete.</summary>
		public bool? NA_3_1_2_6_NCI_HighStrengthConcrete() => AnnexCode == NationalAnnexCode.Germany;

		public double AlphaCc => this.Get(SetupValue.Coeff_7_1);

		/// <summary>Gets αct of the design tensile strength fctd = αct·fctk,0.05/γc (3.1.6 (2)), at Coeff_7_2 where 105's converter names it (NA_Alphact_92_1_1).</summary>
		public double AlphaCt => this.Get(SetupValue.Coeff_7_2);

		/// <summary>Gets the limit of the checks' check values (105's converter's "Limit check value"): a check passes up to it.</summary>
		public double LimitCheckValue => this.Get(SetupValue.LimitCheckValue);

		public double Theta { get => this.Get(SetupValue.Theta); set => this.SetValue((int)SetupValue.Theta, value); }

		public double ThetaMax => this.Get(SetupValue.ThetaMax);

		public GALVENO.Services.Concrete.IntDiagram.IntDiagCheckMethod InteractionDiagramExportType { get; set; }

		public GALVENO.Concrete.SingleCheckProject.TypeOfSLSCalculation TypeSLSCalculation { get; set; } = GALVENO.Concrete.SingleCheckProject.TypeOfSLSCalculation.ShortAndLongTerm;

		public bool VestigalResistance { get; set; }

		public TypeOfNoResistanceOfConcreteInTension1D NoResistanceOfConcreteInTension1D { get; set; } = TypeOfNoResistanceOfConcreteInTension1D.InSectionCheck;

		public TypeOfNoResistanceOfConcreteInTension1D NoResistanceOfConcreteInTension2D { get; set; } = TypeOfNoResistanceOfConcreteInTension1D.InSectionCheck;

		public double NA_6_2_3_2_ThetaMin() => this.Get(SetupValue.ThetaMin);

		/// <summary>Table 8.1N: 4φ for a bar of up to 16 mm, 7φ for a greater one.</summary>
		public double NA_8_3_2_MinDiameterOfMandrel(double diameter) => diameter <= 0.016 + 1e-9 ? 4 * diameter : 7 * diameter;

		/// <summary>The greatest of k1·φ, dg + k2 and 20 mm, with the recommended k1 = 1 and k2 = 5 mm; the bars of each layer stand above each other, so the number of layers does not change it.</summary>
		public double NA_8_2_2_MinLongReinfDist(double diameter, double stoneDiameter, int numLayers) => Math.Max(Math.Max(diameter, stoneDiameter + 0.005), 0.020);

		/// <summary>(9.6N): sl,max = 0.75·d·(1 + cot α).</summary>
		public double NA_9_2_2_6_MaxShearReinfDistBeam(double effHeight, double stirrupAngle) => 0.75 * effHeight * (1 + 1 / Math.Tan(stirrupAngle * Math.PI / 180));

		/// <summary>scl,tmax: the lesser of 20 times the least longitudinal bar's diameter and 400 mm (the section's least dimension is the caller's).</summary>
		public double NA_9_5_3_3_MaxShearReinfDistColumn(double reinfDiameter) => Math.Min(20 * reinfDiameter, 0.400);

		/// <summary>Figure 8.5 (a) and (b): a bend of at least 5φ or 50 mm, the code's unless the user gives it.</summary>
		public Setup3Values<bool, double, double> MinAnchLenShear { get; set; } = new Setup3Values<bool, double, double> { Value1 = false, Value2 = 5, Value3 = 0.050 };

		public double InteractionDiagramDivision { get => this.Get(SetupValue.InteractionDiagramDivision); set => this.SetValue((int)SetupValue.InteractionDiagramDivision, value); }

		public int InteractionDiagramCurveResolution { get => (int)this.Get(SetupValue.InteractionDiagramCurveResolution); set => this.SetValue((int)SetupValue.InteractionDiagramCurveResolution, (double)value); }

		public double InteractionDiagramSeekerGap { get => this.Get(SetupValue.InteractionDiagramSeekerGap); set => this.SetValue((int)SetupValue.InteractionDiagramSeekerGap, value); }

		public GALVENO.Services.Concrete.IntDiagram.IntDiagCheckMethod InteractionDiagramCheckType
		{
			get => (GALVENO.Services.Concrete.IntDiagram.IntDiagCheckMethod)(int)this.Get(SetupValue.InteractionDiagramCheckType);
			set => this.SetValue((int)SetupValue.InteractionDiagramCheckType, (double)(int)value);
		}

		public void GetPersistentMaterialFactors(ref bool userDefined, ref double gammaC, ref double gammaS)
		{
			gammaC = this.GammaC;
			gammaS = this.GammaS;
			userDefined = gammaC != GammaCPersistentCode || gammaS != GammaSPersistentCode;
		}

		public void GetAccidentalMaterialFactors(ref bool userDefined, ref double gammaC, ref double gammaS)
		{
			gammaC = this.Get(SetupValue.GammaC_Accidental);
			gammaS = this.Get(SetupValue.GammaS_Accidental);
			userDefined = gammaC != GammaCAccidentalCode || gammaS != GammaSAccidentalCode;
		}

		public void SetPersistentMaterialFactors(double gammaC, double gammaS)
		{
			this.GammaC = gammaC;
			this.GammaS = gammaS;
		}

		public void SetAccidentalMaterialFactors(double gammaC, double gammaS)
		{
			this.SetValue((int)SetupValue.GammaC_Accidental, gammaC);
			this.SetValue((int)SetupValue.GammaS_Accidental, gammaS);
		}

		public void SetAlphaCc(double alphaCc) => this.SetValue((int)SetupValue.Coeff_7_1, alphaCc);

		public override void RestoreValues()
		{
			this.values = null;
			this.InitValues();
			this.UpdateNadValues(this.nad);
		}

		public override void CheckValues()
		{
		}

		/// <summary>
		/// Refuses an annex that the licence does not give: where the licence's entry 1004 holds no
		/// right, a setup on another annex than the recommended values falls back to them (false).
		/// </summary>
		public override bool TestAnnexLicences()
		{
			object symbolData;
			CI.Common.DE.Instance.Data.TryGetValue(1004, out symbolData);
			if (null != symbolData && (uint)symbolData <= 0 && this.AnnexCode != NationalAnnexCode.BSP)
			{
				this.SetNationalAnnexCode(NationalAnnexCode.BSP);
				return false;
			}

			return true;
		}

		/// <summary>
		/// Takes the national annex of the project's Eurocode data (<see cref="CI.ProjectData.IProjectDataEc.AnnexCode"/>),
		/// then refuses it where the licence does not give it.
		/// </summary>
		public override void UpdateConcreteSetup(object projectData, object projectDataService)
		{
			if (projectData is CI.ProjectData.IProjectData data)
			{
				this.FireResistanceCheck = data.FireResistanceCheck;
			}

			if ((projectData as CI.ProjectData.IProjectData)?.CodeDependentData is CI.ProjectData.IProjectDataEc dataEc && dataEc.AnnexCode != this.AnnexCode)
			{
				this.SetNationalAnnexCode(dataEc.AnnexCode);
			}

			this.TestAnnexLicences();
		}

		/// <summary>The setup's values and, where it has them, its annex values.</summary>
		public override XElement WriteXElement(XmlSerializer ser)
		{
			XElement element = base.WriteXElement(ser);
			if (this.nad != null)
			{
				element.Add(this.nad.WriteXElement(ser));
			}

			return element;
		}

		/// <summary>
		/// Chooses the national annex of the setup. Annex values of another annex are detached, as
		/// they are not the chosen annex's.
		/// </summary>
		public void SetNationalAnnexCode(NationalAnnexCode code)
		{
			if (this.nad != null && this.nad.AnnexCode != code)
			{
				this.Nad = null;
			}

			this.annexCode = code;
			this.NotifyAllChanges();
		}

		/// <summary>Detaches the current strategy's annex values from the setup's values and attaches the new one's.</summary>
		private void UpdateNadValues(NadStrategy newNad)
		{
			if (this.nad != null)
			{
				foreach (NadValueBase value in this.nad.Values)
				{
					(this.values[value.Id] as SetupValueBaseEc)?.SetNadValue(null);
				}
			}

			if (newNad != null)
			{
				foreach (NadValueBase value in newNad.Values)
				{
					(this.values[value.Id] as SetupValueBaseEc)?.SetNadValue(value);
				}
			}
		}

		protected override void GetValue(int inx, out bool value) => value = Convert.ToBoolean(this.values[inx].ValueObject);

		protected override void SetValue(int inx, bool value) => this.Set(inx, value ? 1.0 : 0.0);

		protected override void GetValue(int inx, out short value) => value = Convert.ToInt16(this.values[inx].ValueObject);

		protected override void SetValue(int inx, short value) => this.Set(inx, value);

		protected override void GetValue(int inx, out int value) => value = Convert.ToInt32(this.values[inx].ValueObject);

		protected override void SetValue(int inx, int value) => this.Set(inx, value);

		protected override void GetValue(int inx, out long value) => value = Convert.ToInt64(this.values[inx].ValueObject);

		protected override void SetValue(int inx, long value) => this.Set(inx, value);

		protected override void GetValue(int inx, out float value) => value = Convert.ToSingle(this.values[inx].ValueObject);

		protected override void SetValue(int inx, float value) => this.Set(inx, value);

		protected override void GetValue(int inx, out double value) => value = Convert.ToDouble(this.values[inx].ValueObject);

		protected override void SetValue(int inx, double value) => this.Set(inx, value);

		protected override void GetValue<T>(int inx, out T value) => value = (T)Convert.ChangeType(this.values[inx].ValueObject, typeof(T));

		protected override void SetValue<T>(int inx, T value) => this.Set(inx, Convert.ToDouble(value));

		private double Get(SetupValue id)
		{
			this.GetValue((int)id, out double value);
			return value;
		}

		private void Set(int inx, double value)
		{
			((SetupValueEc<double>)this.values[inx]).Value = value;
			this.NotifyAllChanges();
		}

		private void InitValues()
		{
			if (this.values != null)
			{
				return;
			}

			this.values = new SetupValueBaseEc[(int)SetupValue.Size];
			for (int i = 0; i < this.values.Length; i++)
			{
				this.values[i] = new SetupValueEc<double>(i, 0.0);
			}

			this.values[(int)SetupValue.GammaC] = new SetupValueEc<double>((int)SetupValue.GammaC, GammaCPersistentCode);
			this.values[(int)SetupValue.GammaS] = new SetupValueEc<double>((int)SetupValue.GammaS, GammaSPersistentCode);
			this.values[(int)SetupValue.GammaC_Accidental] = new SetupValueEc<double>((int)SetupValue.GammaC_Accidental, GammaCAccidentalCode);
			this.values[(int)SetupValue.GammaS_Accidental] = new SetupValueEc<double>((int)SetupValue.GammaS_Accidental, GammaSAccidentalCode);
			this.values[(int)SetupValue.Coeff_7_1] = new SetupValueEc<double>((int)SetupValue.Coeff_7_1, 1.0);
			this.values[(int)SetupValue.Coeff_7_2] = new SetupValueEc<double>((int)SetupValue.Coeff_7_2, 1.0);
			this.values[(int)SetupValue.GammaSp] = new SetupValueEc<double>((int)SetupValue.GammaSp, 1.15);
			this.values[(int)SetupValue.CoeffEpsudByEpsuk] = new SetupValueEc<double>((int)SetupValue.CoeffEpsudByEpsuk, 0.9);
			this.values[(int)SetupValue.CoeffEpsudByEpsuk_p] = new SetupValueEc<double>((int)SetupValue.CoeffEpsudByEpsuk_p, 0.9);
			this.values[(int)SetupValue.Coeff_7_2_K1] = new SetupValueEc<double>((int)SetupValue.Coeff_7_2_K1, 0.6);
			this.values[(int)SetupValue.Coeff_7_2_K2] = new SetupValueEc<double>((int)SetupValue.Coeff_7_2_K2, 0.45);
			this.values[(int)SetupValue.Coeff_7_2_K3] = new SetupValueEc<double>((int)SetupValue.Coeff_7_2_K3, 0.8);
			this.values[(int)SetupValue.Coeff_7_2_K4] = new SetupValueEc<double>((int)SetupValue.Coeff_7_2_K4, 1.0);
			this.values[(int)SetupValue.Coeff_7_2_K5] = new SetupValueEc<double>((int)SetupValue.Coeff_7_2_K5, 0.75);
			this.values[(int)SetupValue.Coeff_7_3_4_K3] = new SetupValueEc<double>((int)SetupValue.Coeff_7_3_4_K3, 3.4);
			this.values[(int)SetupValue.Coeff_7_3_4_K4] = new SetupValueEc<double>((int)SetupValue.Coeff_7_3_4_K4, 0.425);
			this.values[(int)SetupValue.CoeffCrdc] = new SetupValueEc<double>((int)SetupValue.CoeffCrdc, 0.18);
			this.values[(int)SetupValue.CoeffK1] = new SetupValueEc<double>((int)SetupValue.CoeffK1, 0.15);
			this.values[(int)SetupValue.CoeffNi1] = new SetupValueEc<double>((int)SetupValue.CoeffNi1, 0.6);
			this.values[(int)SetupValue.Coeff_2_4_2_2_Gamma_p_fav] = new SetupValueEc<double>((int)SetupValue.Coeff_2_4_2_2_Gamma_p_fav, 1.0);
			this.values[(int)SetupValue.Coeff_2_4_2_2_Gamma_p_unfav] = new SetupValueEc<double>((int)SetupValue.Coeff_2_4_2_2_Gamma_p_unfav, 1.3);
			this.values[(int)SetupValue.Coeff5_10_9_r_sup_pre] = new SetupValueEc<double>((int)SetupValue.Coeff5_10_9_r_sup_pre, 1.05);
			this.values[(int)SetupValue.Coeff5_10_9_r_inf_pre] = new SetupValueEc<double>((int)SetupValue.Coeff5_10_9_r_inf_pre, 0.95);
			this.values[(int)SetupValue.Coeff5_10_9_r_sup_post] = new SetupValueEc<double>((int)SetupValue.Coeff5_10_9_r_sup_post, 1.1);
			this.values[(int)SetupValue.Coeff5_10_9_r_inf_post] = new SetupValueEc<double>((int)SetupValue.Coeff5_10_9_r_inf_post, 0.9);
			this.values[(int)SetupValue.Coeff5_8_6_3_GammaCe] = new SetupValueEc<double>((int)SetupValue.Coeff5_8_6_3_GammaCe, 1.2);
			this.values[(int)SetupValue.Coeff5_2_5_theta0] = new SetupValueEc<double>((int)SetupValue.Coeff5_2_5_theta0, 0.005);
			// Strut angles in radians, as their callers take their tangent: 1 <= cot θ <= 2.5 (6.7N), θ 45° unless set.
			this.values[(int)SetupValue.Theta] = new SetupValueEc<double>((int)SetupValue.Theta, Math.PI / 4);
			this.values[(int)SetupValue.ThetaMin] = new SetupValueEc<double>((int)SetupValue.ThetaMin, Math.Atan(1.0 / 2.5));
			this.values[(int)SetupValue.ThetaMax] = new SetupValueEc<double>((int)SetupValue.ThetaMax, Math.PI / 4);
			this.values[(int)SetupValue.LimitCheckValue] = new SetupValueEc<double>((int)SetupValue.LimitCheckValue, 1.0);
			this.values[(int)SetupValue.MaxDisplayCheckValue] = new SetupValueEc<double>((int)SetupValue.MaxDisplayCheckValue, 1.0);
			this.values[(int)SetupValue.IterationSteps] = new SetupValueEc<double>((int)SetupValue.IterationSteps, 100);
			this.values[(int)SetupValue.IterationPrecission] = new SetupValueEc<double>((int)SetupValue.IterationPrecission, 0.0001);
			this.values[(int)SetupValue.MinLongReinfDiamColumn] = new SetupValueEc<double>((int)SetupValue.MinLongReinfDiamColumn, 0.008);
			this.values[(int)SetupValue.MinShearReinfDiamColumn] = new SetupValueEc<double>((int)SetupValue.MinShearReinfDiamColumn, 0.006);
			this.values[(int)SetupValue.MinNoBarCircColumn] = new SetupValueEc<double>((int)SetupValue.MinNoBarCircColumn, 4);
			this.values[(int)SetupValue.MaxLongReinfPercColumn] = new SetupValueEc<double>((int)SetupValue.MaxLongReinfPercColumn, 0.04);
			this.values[(int)SetupValue.MaxLongReinfPercBeam] = new SetupValueEc<double>((int)SetupValue.MaxLongReinfPercBeam, 0.04);
			this.values[(int)SetupValue.InteractionDiagramCurveResolution] = new SetupValueEc<double>((int)SetupValue.InteractionDiagramCurveResolution, 10);
			this.values[(int)SetupValue.InteractionDiagramSeekerGap] = new SetupValueEc<double>((int)SetupValue.InteractionDiagramSeekerGap, 1.0);
		}

		/// <inheritdoc/>
		public Setup2Values<bool, GALVENO.Services.Concrete.StrutAngleMethod> StrutAngleOptimalization { get; set; } = new Setup2Values<bool, GALVENO.Services.Concrete.StrutAngleMethod>();
	}
}
