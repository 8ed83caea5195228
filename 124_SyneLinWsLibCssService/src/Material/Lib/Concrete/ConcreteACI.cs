/*
 * Defines an ACI concrete library material, validates its input and copies values between library
 * data and an IMatConcreteACI material. Value 2 is not kept as entered: CalcEcm derives it from
 * value 1 and Fcc (101). Both MyValidate and UpdateIMaterial rewrite value 2 before the effective
 * points are refreshed. CreateMprlElementData builds its material through that same
 * UpdateIMaterial path.
 */
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Libraries.Material.American;
using SyneLin.Common;
using SyneLin.MprlModel;
using SyneLin.MprlModel.DataContract;
using SyneLin.OneD_Model.Helpers.Common;
using SyneLin.WsLib;
using System;
using System.Runtime.Serialization;
using WsLibCssService.Material;

namespace SyneLin.WsLibCssService.Material.Lib.Concrete
{
	class ConcreteACI : Mat.MaterialItemBase
	{
		public static Guid ID = Mat.MaterialItem_GUID.ConcreteACI;

		enum Param
		{
			gACI = 100,
			Fcc = 101,
		}
		protected override void CreateMyDefine(LibItemDefine def)
		{
			def.SetNameMprl(0, "ConcreteACI", null);

			def.AddNumericValue(1, Localization.Text(MatNames.FCK), "Fck_", 0, TypeUnit.Density);
			def.AddNumericValue(3, Localization.Text(MatNames.FYK), "Gamm_", 0, TypeUnit.NoUnit);
			def.AddNumericValue(5, Localization.Text(MatNames.MATCONCRETE_PEAK_STRAIN), "strainfcm_", 0, TypeUnit.ShapeComponent);
			def.AddNumericValue(6, Localization.Text(MatNames.MATCONCRETE_ULTIMATE_STRAIN), "Epscu_", 0, TypeUnit.Slope);
			def.AddNumericValue(7, Localization.Text(MatNames.CrushingStrainAnalytical), "Epscu_", 0, TypeUnit.Strain);


			def.SetNameMprl(100, "gACI", "gACI");
			def.AddNumericValue(2, Localization.Text(MatNames.GAMMAC), "Gamm_", 0, TypeUnit.Stress);
			def.AddNumericValue(4, Localization.Text(MatNames.ES_MIN), "Gamm_", 0, TypeUnit.Stress);
			def.AddNumericValue(101, Localization.Text(MatNames.FC), "Gamm", 0, TypeUnit.Stress);
		}


		protected override bool MyValidate(LibItemData data, ValidateResult ret)
		{

			if (!base.MyValidate(data, ret))
				return false;
			try
			{
				// If this check throws, the catch reports the message and returns false, so value
				// 2 is not recomputed.
				CheckPositiveValue(data.GetDouble((int)Param.Fcc), Localization.Text(MatNames.FC));
				bool valid = true;
				if (valid)
				{
					// Value 2 is recomputed from the current Fcc and value 1 before the refresh
					// runs.
					data.SetDouble(2, CalcEcm(data));
					data.StateMatRefresh_EffPoints();
				}



				// A null entry leaves the field unmarked, while false would mark it invalid.
				ret.Results[2] = valid ? (bool?)null : false;
				ret.Results[4] = valid ? (bool?)null : false;
				ret.Results[(int)Param.Fcc] = valid ? (bool?)null : false;
			}
			catch (Exception ex)
			{
				ret.SetErrorMessage(ex.Message);
				return false;
			}
			return true;
		}



		protected override void UpdateLibItemData(LibItemData data, IMaterial imat)
		{
			base.UpdateLibItemData(data, imat);
			var aci = imat as IMatConcreteACI;
			data.SetDouble((int)Param.Fcc, aci.Fcc);
		}
		protected override void UpdateIMaterial(IMaterial imat, LibItemData data)
		{
			// This recompute runs before the base copy, so the material receives the current value
			// 2.
			data.SetDouble(2, CalcEcm(data));
			data.StateMatRefresh_EffPoints();

			base.UpdateIMaterial(imat, data);
			(imat as IMatConcreteACI).Fcc = data.GetDouble(101);
		}



		public override SyneLin.MprlModel.DataContract.MprlElementData CreateMprlElementData(LibItemData data)
		{
			// A new material is filled from the data, and its reduction-factor flag comes from
			// this item's setting.
			IMaterial cs = LibMaterialHelper.CreateMaterial(null, null)[0];
			UpdateIMaterial(cs, data);
			cs.IgnoreReductionFactorsVal = ConvertMprlMaterialHelper.AnalysisToMprlIgnoreReduction(this.LibIgnoreReductionFactors);

			return ConvertMprlMaterialHelper.GetMprlMaterial(cs);
		}


		double CalcEcm(LibItemData data)
		{
			// Example: Fcc = 4000 × 6894.75729 and value 1 = 145 × 16.018 give fcm = 4000 and bcm
			// = 33 × 145^1.5 ≈ 57,620. The result is then about 57,620 × 63.25 × 6894.76 ≈
			// 2.51e10.
			double fcm = data.GetDouble(101) / 6894.75729; ;
			double bcm = Math.Pow(data.GetDouble(1) / 16.018, 1.5) * 33;
			double ec = bcm * Math.Sqrt(fcm) * 6894.75729;
			return ec;
		}
	}
}
