/*
 * Describes the EN code-setup record for a connection plug-in and converts it to and from two
 * external setup models. Every value lives in a LibItemData keyed by an integer id. CreateMyDefine
 * declares the ids with labels and defaults, and MyValidate sets which ids are visible and
 * range-checks the values. ToIOM/FromIOM and ToSM/FromSM copy the same ids to and from the
 * OpenModel ConnectionSetup and the IConnectionSetup, and each ends by calling its shared Common
 * counterpart. The typed accessors at the end read single ids, falling back to constants when an
 * id is absent.
 */
using ConModeler.Properties;
using SyneLin.Common;
using SyneLin.OpenModel;
using SyneLin.WsLib;
using SyneLin.WsLibConnection.Codes;
using PrideZa.ConnectionBasicTypes.Data;
using GALVENO.Services.Setup.Steel.ECEN;
using System;
using System.Linq;
using CI.Common.UnitConverters;
using GALVENO.Services.Setup.Code.ECEN;
using OmInterface;
using ConeBreakoutCheckType = SyneLin.OpenModel.ConeBreakoutCheckType;

namespace ConModeler.ConnectionPlugIn
{
	/// <summary>
	/// EN variant of CodeSetupItem; the integer ids used here are the shared keys between the
	/// definition, validation, the four conversion methods and the accessors, so renumbering one
	/// means changing it in all of them.
	/// </summary>
	[System.Runtime.InteropServices.GuidAttribute("BF5D5D1E-C485-4BA9-BD97-4329E696A866")]
	public class CodeSetupItemEN : CodeSetupItem
	{
		/// <summary>
		/// Passes the unit provider straight to the base class; this class keeps no state of its
		/// own, and every value comes from the LibItemData passed to each method.
		/// </summary>
		public CodeSetupItemEN(IUnitsProvider units) : base(units) { }

		/// <summary>
		/// Builds the field list in order: first the common fields, then the EN groups (partial
		/// factors, concrete block, checks), then the common model fields, and finally the string
		/// id 29. Each AddX call takes an id, a label, a tooltip and a default value, and most also
		/// take a unit.
		/// </summary>
		public override void CreateMyDefine(LibItemDefine def)
		{
			// The common fields are added before the EN groups, so they come first in the
			// definition.
			CreateCommonDefine(def);

			def.AddGroupe(0, Resources.PartialFactors);
			// These defaults (1.0, 1.0, 1.25, 1.5, 1.2, 1.25) are the same values that ToIOM/ToSM
			// and the accessors below fall back to for ids 4, 16 and 160, so keep them in step.
			def.AddDouble(1, Resources.gammaM0, Resources.PartialFactor, 1.0, TypeUnit.Unknow);
			def.AddDouble(2, Resources.gammaM1, Resources.PartialFactor, 1.0, TypeUnit.Unknow);
			def.AddDouble(3, Resources.gammaM2, Resources.PartialFactor, 1.25, TypeUnit.Unknow);
			def.AddDouble(4, Resources.gammaC, Resources.PartialFactorC, 1.5, TypeUnit.Unknow);
			def.AddDouble(16, Resources.gammaInst, Resources.PartialFactorInst, 1.2, TypeUnit.Unknow);
			def.AddDouble(160, Resources.gammaM3, Resources.gammaM3TT, 1.25, TypeUnit.Unknow);
			def.AddGroupe(10, Resources.ConcreteBlock);
			// Id 111 is the only integer field in this group; the others are doubles.
			def.AddInt(111, Resources.AnchorLenStiff, Resources.AnchorLenStiffTT, 8);
			def.AddDouble(12, Resources.JointFactorBeta, Resources.JointFactorBetaTT, 0.67, TypeUnit.Unknow);
			def.AddDouble(14, Resources.EffectiveAreaStressCoeff, Resources.EffectiveAreaStressCoeffTT, 0.1, TypeUnit.Unknow);
			def.AddDouble(15, Resources.FrictionCoeff, Resources.FrictionCoeffTT, 0.25, TypeUnit.Unknow);
			// The label here is a literal "αcc" rather than a resource, while the tooltip still
			// comes from Resources.AlphaCCTT.
			def.AddDouble(167, "αcc", Resources.AlphaCCTT, 1, TypeUnit.Unknow);
			def.AddBool(168, Resources.CrackedConcrete, Resources.CrackedConcreteTT, true);
			def.AddGroupe(130, Resources.CheckGroup);
			// Ids 105 and 157 are the plastic-strain limit and its warning. Ids 106 and 158 are
			// the warning and optimal check levels. MyValidate compares each pair, so the defaults
			// must already satisfy it: 157 = 0.03 ≤ 105 = 0.05, and 158 = 0.6 ≤ 106 = 0.95.
			def.AddDouble(105, Resources.PlasticStrain, Resources.PlasticStrainTT, 0.05, TypeUnit.Force_Kg);
			def.AddDouble(173, Resources.LimitDeformation, Resources.LimitDeformationTT, 0.03, TypeUnit.Force_Kg);
			def.AddDouble(157, Resources.WarnPlasticStrain, Resources.WarnPlasticStrain, 0.03, TypeUnit.Force_Kg);
			def.AddDouble(106, Resources.WarnCheckLevel, Resources.WarnCheckLevel, 0.95, TypeUnit.Force_Kg);
			def.AddDouble(158, Resources.OptimalCheckLevel, Resources.OptimalCheckLevel, 0.6, TypeUnit.Force_Kg);
			def.AddDouble(134, Resources.DistanceDiameterBetween, Resources.DistanceDiameterBetweenTT, 2.2, TypeUnit.Unknow);
			def.AddDouble(135, Resources.DistanceDiameterEdge, Resources.DistanceDiameterEdgeTT, 1.2, TypeUnit.Unknow);
			def.AddDouble(169, Resources.DistanceDiameterBetweenBP, Resources.DistanceDiameterBetweenBP_TT, 4.0, TypeUnit.Unknow);
			// The default is stored in the angle unit, and MyValidate limits id 150 to the range 0
			// to π/2.
			def.AddDouble(150, Resources.BearingAngle, Resources.BearingAngleTT, 0.4637339822548933,TypeUnit.Angle);
			def.AddDouble(151, Resources.DecreasingFtrd, Resources.DecreasingFtrdTT, 0.85, TypeUnit.Percentage);
			def.AddBool(133, Resources.StiffnessFrameBraced, Resources.StiffnessFrameBracedTT, false);
			def.AddBool(146, Resources.BearingCheck, Resources.BearingCheckTT, true);
			def.AddBool(148, Resources.ApplyBetapInfluence, Resources.ApplyBetapInfluenceΤΤ, false);
			def.AddDouble(194, Resources.FatigueSectionOffset, Resources.FatigueSectionOffsetTT, 1.5, TypeUnit.Unknow);

			CreateCommonDefineModel(def);
			// Id 29 starts empty; FromSM fills it with the application name passed in.
			def.AddString(29, "WS name", String.Empty, string.Empty);
		}

		/// <summary>
		/// <see cref="CodeSetupItem.Validate(bool, LibItemData, ValidateResult)" />
		/// </summary>
		public override bool MyValidate(bool initialize, LibItemData data, ValidateResult ret)
		{
			// All checks report failure by throwing an Exception; the catch below turns the first
			// one into the returned message, so later checks are skipped once one fails.
			try
			{
				MyValidateCommon(initialize, data, ret);

				// Sets the UnVisibility flag to false for the EN-specific ids listed here, after
				// the common routine has run, so these assignments override whatever it set for
				// the same ids.
				ret.UnVisibility[131] = false;
				ret.UnVisibility[133] = false;
				ret.UnVisibility[134] = false;
				ret.UnVisibility[135] = false;
				ret.UnVisibility[169] = false;
				ret.UnVisibility[186] = false;

				ret.UnVisibility[146] = false;
				ret.UnVisibility[148] = false;
				ret.UnVisibility[150] = false;
				ret.UnVisibility[151] = false;

				ret.UnVisibility[159] = false;
				ret.UnVisibility[160] = false;
				ret.UnVisibility[167] = false;
				ret.UnVisibility[168] = false;
				ret.UnVisibility[194] = false;

				// Sets the UnVisibility flag to true for ids 132, 29, 26, 155 and 166, which
				// differs from the false flags set above.
				ret.UnVisibility[132] = true;
				ret.UnVisibility[29] = true;
				ret.UnVisibility[26] = true;
				ret.UnVisibility[155] = true;
				ret.UnVisibility[166] = true;

				// Each ValidateInterval call checks one value against an inclusive-looking lower
				// and upper bound and names the field by its resource text when the check fails,
				// for example id 16 must lie in 1.0–1.4.
				ValidateInterval(data.ReadDouble(16), 1.0, 1.4, Resources.gammaInst);
				ValidateInterval(data.ReadDouble(12), 0.6, 1.0, Resources.JointFactorBeta);
				ValidateInterval(data.ReadDouble(150), 0.0, Math.PI / 2.0, Resources.BearingAngle);
				ValidateInterval(data.ReadDouble(151), 0.8, 1.0, Resources.DecreasingFtrd);
				// Id 167 is reported under its tooltip text, Resources.AlphaCCTT, because its
				// label is the literal string set in CreateMyDefine.
				ValidateInterval(data.ReadDouble(167), 0.85, 1.0,Resources.AlphaCCTT);
				ValidateInterval(data.ReadDouble(194), 0.0, 10.0, Resources.FatigueSectionOffset);

				// Nb iteration must be between 5 and 50
				ValidateInterval(data.ReadInt(112), 5.0, 50.0, Resources.NumberIterations);

				// The local names do not follow the labels: warnPls holds id 105 (PlasticStrain),
				// alarmPls holds 157 (WarnPlasticStrain), warnPlsStress holds 158
				// (OptimalCheckLevel) and alarmPlsStress holds 106 (WarnCheckLevel).
				double warnPls = data.ReadDouble(105);
				double alarmPls = data.ReadDouble(157);
				double warnPlsStress = data.ReadDouble(158);
				double alarmPlsStress = data.ReadDouble(106);
				double warningLimitRotation = data.ReadDouble(173);

				// These five checks pass a CheckValueConverter, unlike the ones above, which
				// applies only to the strain and check-level values.
				ValidateInterval(warnPls, 0.0, 0.3, Resources.PlasticStrain, new CheckValueConverter());
				ValidateInterval(alarmPls, 0.0, 0.9, Resources.WarnPlasticStrain, new CheckValueConverter());
				ValidateInterval(warnPlsStress, 0.0, 0.9, Resources.OptimalCheckLevel, new CheckValueConverter());
				ValidateInterval(alarmPlsStress, 0.5, 1.0, Resources.WarnCheckLevel, new CheckValueConverter());
				ValidateInterval(warningLimitRotation, 0.001, 0.1, Resources.LimitDeformation, new CheckValueConverter());

				// Requires the plastic-strain warning (157) to be no greater than the limit (105).
				// For example, 157 = 0.04 and 105 = 0.05 passes, while 157 = 0.06 throws
				// ValueLessThan.
				if (alarmPls > warnPls)
					throw new Exception(string.Format(Resources.ValueLessThan, Resources.WarnPlasticStrain, Resources.PlasticStrain));

				// Requires the optimal check level (158) to be no greater than the warning level
				// (106). For example, 0.6 ≤ 0.95 passes, while 158 = 0.97 with 106 = 0.95 throws.
				if (warnPlsStress > alarmPlsStress)
					throw new Exception(string.Format(Resources.ValueLessThan, Resources.OptimalCheckLevel, Resources.WarnCheckLevel));

				// Ids 149 and 153 are not declared in CreateMyDefine above, and both must lie
				// between 0 and 1.
				ValidateInterval(data.ReadDouble(149), 0.0, 1, Resources.WeldKcoeff);
				ValidateInterval(data.ReadDouble(153), 0.0, 1, Resources.WeldEccFactor);

				// The common value checks run last, so they are reached only if every EN check
				// above has passed.
				MyValidateCommonValues(initialize, data, ret);
			}
			catch (Exception e)
			{
				// Only the exception message is kept; the exception type and stack trace are
				// dropped.
				ret.Message = e.Message;
				return false;
			}

			return true;
		}

		/// <summary>
		/// Throws an Exception with the NegativeValue message when value is below zero. Zero and
		/// positive values pass, and so does NaN, because NaN &lt; 0 is false.
		/// </summary>
		protected void ValidateZeroPositive(double value, string name)
		{
			if (value < 0)
				throw new Exception(string.Format(Resources.NegativeValue, name));
		}

		/// <summary>
		/// Copies the record into an OpenModel ConnectionSetup. Most fields are set only when their
		/// id exists, so absent ids leave the target's current value in place. GammaC is the
		/// exception: it falls back to 1.50. The shared common fields are copied last.
		/// </summary>
		public override void ToIOM(LibItemData libItemData, SyneLin.OpenModel.ConnectionSetup connectionSetup)
		{
			// The γM0–γM2 factors are copied only when the steel setup is the EN type; otherwise
			// they are skipped without an error.
			SyneLin.OpenModel.SteelSetupECEN steelSetup = connectionSetup.SteelSetup as SyneLin.OpenModel.SteelSetupECEN;
			if (steelSetup != null)
			{
				steelSetup.GammaM0 = libItemData.ReadDouble(1);
				steelSetup.GammaM1 = libItemData.ReadDouble(2);
				steelSetup.GammaM2 = libItemData.ReadDouble(3);
			}

			// Unlike the other fields, GammaC always receives a value, with 1.50 matching the
			// default for id 4 in CreateMyDefine.
			if (libItemData.ContainsId(4))
				connectionSetup.GammaC = libItemData.ReadDouble(4);
			else
				connectionSetup.GammaC = 1.50;

			if (libItemData.ContainsId(12))
				connectionSetup.JointBetaFactor = libItemData.ReadDouble(12);

			if (libItemData.ContainsId(14))
				connectionSetup.EffectiveAreaStressCoeff = libItemData.ReadDouble(14);

			if (libItemData.ContainsId(15))
				connectionSetup.FrictionCoefficient =  libItemData.ReadDouble(15);

            if (libItemData.ContainsId(161))
                connectionSetup.FrictionCoefficientPbolt = libItemData.ReadDouble(161);

            if (libItemData.ContainsId(16))
				connectionSetup.GammaInst = libItemData.ReadDouble(16);

            if (libItemData.ContainsId(160))
                connectionSetup.GammaM3 = libItemData.ReadDouble(160);

            if (libItemData.ContainsId(167))
                connectionSetup.AlphaCC = libItemData.ReadDouble(167);

            if (libItemData.ContainsId(168))
                connectionSetup.CrackedConcrete = libItemData.ReadBool(168);

			if (libItemData.ContainsId(131))
				connectionSetup.CheckDetailing = libItemData.ReadBool(131);

			// Only id 134 is tested, and id 135 is read alongside it on the assumption that the
			// two are stored together; the same pattern is used for ids 150 and 151 further down.
			if (libItemData.ContainsId(134))
			{
				connectionSetup.DistanceBetweenBolts = libItemData.ReadDouble(134);
				connectionSetup.DistanceBetweenBoltsEdge = libItemData.ReadDouble(135);
			}

			if (libItemData.ContainsId(169))
				connectionSetup.DistanceDiameterBetweenBP = libItemData.ReadDouble(169);
				
			// Maps each known cone-breakout value to the same-named value. Any other stored
			// integer, such as one outside the enum, falls into default and becomes None.
			if (libItemData.ContainsId(186))
				switch (libItemData.ReadEnum<ConeBreakoutCheckType>(186))
				{
					case ConeBreakoutCheckType.None:
						connectionSetup.ApplyConeBreakoutCheck = ConeBreakoutCheckType.None;
						break;
					case ConeBreakoutCheckType.SingleBoltGroup:
						connectionSetup.ApplyConeBreakoutCheck = ConeBreakoutCheckType.SingleBoltGroup;
						break;
					case ConeBreakoutCheckType.Simple:
						connectionSetup.ApplyConeBreakoutCheck = ConeBreakoutCheckType.Simple;
						break;
					case ConeBreakoutCheckType.All:
						connectionSetup.ApplyConeBreakoutCheck = ConeBreakoutCheckType.All;
						break;
					default:
						connectionSetup.ApplyConeBreakoutCheck = ConeBreakoutCheckType.None;
						break;
				}			

			if (libItemData.ContainsId(146))
				connectionSetup.ApplyBearingCheck = libItemData.ReadBool(146);

			if (libItemData.ContainsId(148))
				connectionSetup.ApplyBetapInfluence = libItemData.ReadBool(148);

			if (libItemData.ContainsId(150))
			{
				connectionSetup.BearingAngle = libItemData.ReadDouble(150);
				connectionSetup.DecreasingFtrd = libItemData.ReadDouble(151);
			}

			if (libItemData.ContainsId(194))
				connectionSetup.FatigueSectionOffset = libItemData.ReadDouble(194);

			ToIOMCommon(connectionSetup, libItemData);
		}

		/// <summary>
		/// Copies the OpenModel setup back into the record. Some ids are written unconditionally,
		/// while others (161, 160, 167, 168, 186, 146, 148, 150, 151, 194) are written only when
		/// the record already holds that id, so those ids are updated but never added here.
		/// </summary>
		public override void FromIOM(LibItemData libData, SyneLin.OpenModel.ConnectionSetup codeSetup)
		{
			SyneLin.OpenModel.SteelSetupECEN steelSetup = codeSetup.SteelSetup as SyneLin.OpenModel.SteelSetupECEN;
			if (steelSetup != null)
			{
				libData.WriteDouble(1, steelSetup.GammaM0);
				libData.WriteDouble(2, steelSetup.GammaM1);
				libData.WriteDouble(3, steelSetup.GammaM2);
			}

			libData.WriteDouble(4, codeSetup.GammaC);
			libData.WriteDouble(12, codeSetup.JointBetaFactor);
			libData.WriteDouble(14, codeSetup.EffectiveAreaStressCoeff);
			libData.WriteDouble(15, codeSetup.FrictionCoefficient);
            if (libData.ContainsId(161))
                libData.WriteDouble(161, codeSetup.FrictionCoefficientPbolt);

            libData.WriteDouble(16, codeSetup.GammaInst);

            if (libData.ContainsId(160))
                libData.WriteDouble(160, codeSetup.GammaM3);

            if (libData.ContainsId(167))
                libData.WriteDouble(167, codeSetup.AlphaCC);

            if (libData.ContainsId(168))
                libData.WriteBool(168, codeSetup.CrackedConcrete);

            libData.WriteBool(131, codeSetup.CheckDetailing);
			if (libData.ContainsId(186))
				libData.WriteEnum(186, codeSetup.ApplyConeBreakoutCheck);
			// Id 133 is filled from BracedSystem, although ToIOM does not read id 133 back.
			libData.WriteBool(133, codeSetup.BracedSystem);
			libData.WriteDouble(134, codeSetup.DistanceBetweenBolts);
			libData.WriteDouble(135, codeSetup.DistanceBetweenBoltsEdge);
			libData.WriteDouble(169, codeSetup.DistanceDiameterBetweenBP);

			if (libData.ContainsId(146))
				libData.WriteBool(146, codeSetup.BearingCheck);
			if (libData.ContainsId(148))
				libData.WriteBool(148, codeSetup.ApplyBetapInfluence);

			if (libData.ContainsId(150))
				libData.WriteDouble(150, codeSetup.BearingAngle);

			if (libData.ContainsId(151))
				libData.WriteDouble(151, codeSetup.DecreasingFtrd);

			if (libData.ContainsId(194))
				libData.WriteDouble(194, codeSetup.FatigueSectionOffset);

			// The common fields are written after the EN ones, so any overlapping id ends up with
			// the value the common routine writes.
			FromIOMCommon(codeSetup, libData);
		}

		/// <summary>
		/// This conversion represents our "transformation" between our inner representation and CoSciMo
		/// </summary>
		/// <param name="libData">Inner representation</param>
		/// <param name="codeSetup">CoSciMo representation</param>
		public override void FromSM(LibItemData libData, IConnectionSetup codeSetup, string wsAppName)
		{
			ISteelSetupECEN steelSetup = codeSetup.SteelSetup as ISteelSetupECEN;
			if (steelSetup != null)
			{
				libData.WriteDouble(1, steelSetup.GammaM0);
				libData.WriteDouble(2, steelSetup.GammaM1);
				libData.WriteDouble(3, steelSetup.GammaM2);
			}

			libData.WriteDouble(4, codeSetup.GammaC);
			libData.WriteDouble(12, codeSetup.JointBetaFactor);
			libData.WriteDouble(14, codeSetup.EffectiveAreaStressCoeff);
			libData.WriteDouble(15, codeSetup.FrictionCoefficient);
			libData.WriteDouble(16, codeSetup.GammaInst);
			libData.WriteDouble(160, codeSetup.GammaM3);
			libData.WriteDouble(167, codeSetup.AlphaCC);
			libData.WriteBool(168, codeSetup.CrackedConcrete);
			libData.WriteBool(131, codeSetup.CheckDetailing);
			// The cone-breakout enum is written from the ConeBreakoutCheckType property, which is
			// a different property name from the one used in the OpenModel direction.
			libData.WriteEnum(186, codeSetup.ConeBreakoutCheckType);
			libData.WriteBool(132, codeSetup.StiffnessEvaluation);
			libData.WriteBool(133, codeSetup.StiffnessFrameBraced);
			libData.WriteDouble(134, codeSetup.DistanceDiameterBetween);
			libData.WriteDouble(135, codeSetup.DistanceDiameterEdge);
			libData.WriteDouble(169, codeSetup.DistanceDiameterBetweenBP);
			libData.WriteBool(146, codeSetup.ApplyBearingCheck);
			libData.WriteBool(148, codeSetup.ApplyBetapInfluence);
			libData.WriteDouble(150, codeSetup.BearingAngle);
			libData.WriteDouble(151, codeSetup.DecreasingFtrd);
			libData.WriteDouble(153, codeSetup.WeldEccFactor);
			libData.WriteDouble(156, codeSetup.WeldEpsFactor);
			libData.WriteDouble(162, codeSetup.WeldRefFactor);
			libData.WriteDouble(194, codeSetup.FatigueSectionOffset);
			libData.WriteString(29, wsAppName);

			FromSMCommon(codeSetup, libData);
		}

		/// <summary>
		/// Copies the record into the IConnectionSetup. It follows the same pattern as ToIOM, with
		/// the same id-presence guards and the same GammaC fallback of 1.50, and it also covers ids
		/// 132, 133 and the weld factors 153, 156 and 162.
		/// </summary>
		public override void ToSM(IConnectionSetup codeSetup, LibItemData libData)
		{
			ISteelSetupECEN steelSetup = codeSetup.SteelSetup as ISteelSetupECEN;
			if (steelSetup != null)
			{
				steelSetup.GammaM0 = libData.ReadDouble(1);
				steelSetup.GammaM1 = libData.ReadDouble(2);
				steelSetup.GammaM2 = libData.ReadDouble(3);
				// Modify is called on the steel setup right after its three factors are assigned,
				// and only when the steel setup is the EN type.
				steelSetup.Modify();
			}

			if (libData.ContainsId(4))
				codeSetup.GammaC = libData.ReadDouble(4);
			else
				codeSetup.GammaC = 1.50;

			if (libData.ContainsId(12))
				codeSetup.JointBetaFactor = libData.ReadDouble(12);

			if (libData.ContainsId(14))
				codeSetup.EffectiveAreaStressCoeff = libData.ReadDouble(14);

			if (libData.ContainsId(15))
				codeSetup.FrictionCoefficient =  libData.ReadDouble(15);

			if (libData.ContainsId(16))
				codeSetup.GammaInst = libData.ReadDouble(16);

            if (libData.ContainsId(160))
                codeSetup.GammaM3 = libData.ReadDouble(160);

            if (libData.ContainsId(167))
				codeSetup.AlphaCC = libData.ReadDouble(167);

            if (libData.ContainsId(168))
                codeSetup.CrackedConcrete = libData.ReadBool(168);

			if (libData.ContainsId(131))
				codeSetup.CheckDetailing = libData.ReadBool(131);

			if (libData.ContainsId(132))
				codeSetup.StiffnessEvaluation = libData.ReadBool(132);
			if (libData.ContainsId(133))
				codeSetup.StiffnessFrameBraced = libData.ReadBool(133);
			if (libData.ContainsId(134))
			{
				codeSetup.DistanceDiameterBetween = libData.ReadDouble(134);
				codeSetup.DistanceDiameterEdge = libData.ReadDouble(135);
			}

			if (libData.ContainsId(169))
				codeSetup.DistanceDiameterBetweenBP = libData.ReadDouble(169);

			if (libData.ContainsId(186))
			{
				// ConvertConeBreakoutCheckType runs on the stored data before id 186 is read, so
				// the switch below sees the value after conversion.
				ConvertConeBreakoutCheckType(libData);

				// The stored value is read as the OpenModel enum and translated case by case into
				// the PrideZa enum. Unrecognised values become None, as in ToIOM.
				switch (libData.ReadEnum<ConeBreakoutCheckType>(186))
				{
					case ConeBreakoutCheckType.None:
						codeSetup.ConeBreakoutCheckType = PrideZa.ConnectionBasicTypes.Data.ConeBreakoutCheckType.None;
						break;
					case ConeBreakoutCheckType.SingleBoltGroup:
						codeSetup.ConeBreakoutCheckType = PrideZa.ConnectionBasicTypes.Data.ConeBreakoutCheckType.SingleBoltGroup;
						break;
					case ConeBreakoutCheckType.Simple:
						codeSetup.ConeBreakoutCheckType = PrideZa.ConnectionBasicTypes.Data.ConeBreakoutCheckType.Simple;
						break;
					case ConeBreakoutCheckType.All:
						codeSetup.ConeBreakoutCheckType = PrideZa.ConnectionBasicTypes.Data.ConeBreakoutCheckType.All;
						break;
					default:
						codeSetup.ConeBreakoutCheckType = PrideZa.ConnectionBasicTypes.Data.ConeBreakoutCheckType.None;
						break;
				}
			}

			if (libData.ContainsId(146))
				codeSetup.ApplyBearingCheck = libData.ReadBool(146);

			if (libData.ContainsId(148))
				codeSetup.ApplyBetapInfluence = libData.ReadBool(148);

			// As in ToIOM, id 151 is read whenever id 150 is present.
			if (libData.ContainsId(150))
			{
				codeSetup.BearingAngle = libData.ReadDouble(150);
				codeSetup.DecreasingFtrd = libData.ReadDouble(151);
			}
			if (libData.ContainsId(194))
				codeSetup.FatigueSectionOffset = libData.ReadDouble(194);

			if (libData.ContainsId(153))
			    codeSetup.WeldEccFactor = libData.ReadDouble(153);
			if (libData.ContainsId(156))
			    codeSetup.WeldEpsFactor = libData.ReadDouble(156);
			if (libData.ContainsId(162))
			    codeSetup.WeldRefFactor = libData.ReadDouble(162);

			// The common fields are applied last, after all the EN values above.
			ToSMCommon(codeSetup, libData);
		}

		/// <summary>
		/// GammaM0, GammaM1, GammaM2 and GammaC read their ids with no presence check, unlike the
		/// accessors below that fall back to the CreateMyDefine defaults.
		/// </summary>
		public double GammaM0(LibItemData libData)
		{
			return libData.ReadDouble(1);
		}

		public double GammaM1(LibItemData libData)
		{
			return libData.ReadDouble(2);
		}

		public double GammaM2(LibItemData libData)
		{
			return libData.ReadDouble(3);
		}

		/// <summary>
		/// Returns id 160 if it is present, and otherwise 1.25, the same default declared in
		/// CreateMyDefine. GammaInst, JointFactorBeta, EffectiveAreaStressCoeff, FrictionCoeff and
		/// the two distance accessors follow the same pattern with their own defaults.
		/// </summary>
		public double GammaM3(LibItemData libData)
		{
			if (libData.ContainsId(160))
				return libData.ReadDouble(160);
			return 1.25;
		}

		public double GammaC(LibItemData libData)
		{
			return libData.ReadDouble(4);
		}

		public double GammaInst(LibItemData libData)
		{
			if (libData.ContainsId(16))
				return libData.ReadDouble(16);
			return 1.2;
		}

		public double JointFactorBeta(LibItemData libData)
		{
			if (libData.ContainsId(12))
				return libData.ReadDouble(12);
			return 0.67;
		}

		public double EffectiveAreaStressCoeff(LibItemData libData)
		{
			if (libData.ContainsId(14))
				return libData.ReadDouble(14);
			return 0.1;
		}

		public double FrictionCoeff(LibItemData libData)
		{
			if (libData.ContainsId(15))
				return libData.ReadDouble(15);
			return 0.25;
		}

		/// <summary>
		/// These four accessors read ids 158, 106, 105 and 157 directly, with no fallback.
		/// WarnEqStress returns id 106, the one labelled WarnCheckLevel.
		/// </summary>
		public double OptimalCheckLevel(LibItemData libData)
		{
			return libData.ReadDouble(158);
		}

		public double WarnEqStress(LibItemData libData)
		{
			return libData.ReadDouble(106);
		}

		public double PlasticStrain(LibItemData libData)
		{
			return libData.ReadDouble(105);
		}

		public double WarnPlasticStrain(LibItemData libData)
		{
			return libData.ReadDouble(157);
		}

		/// <summary>
		/// Returns the description text, not the enum. Huber_Mises is used when id 115 is absent,
		/// and the description is looked up in WeldEvaluationMethod; First throws
		/// InvalidOperationException if no entry has that value.
		/// </summary>
		public string WeldStressEvaluation(LibItemData libData)
		{
			var weldEvaluationMethod = WeldEvaluation.Huber_Mises;
			if (libData.ContainsId(115))
				weldEvaluationMethod = libData.ReadEnum<WeldEvaluation>(115);

			return WeldEvaluationMethod.First(x => x.Value == weldEvaluationMethod).Description;
		}

		/// <summary>
		/// Returns false when id 131 is absent, so a record without the field behaves as unchecked.
		/// </summary>
		public bool CheckDetailing(LibItemData libData)
		{
			return libData.ContainsId(131) && libData.ReadBool(131);
		}

		public double DistanceDiameterBetween(LibItemData libData)
		{
			if (libData.ContainsId(134))
				return libData.ReadDouble(134);
			return 2.2;
		}

		public double DistanceDiameterEdge(LibItemData libData)
		{
			if (libData.ContainsId(135))
				return libData.ReadDouble(135);
			return 1.2;
		}

		/// <summary>
		/// Returns the description of the cone-breakout type, using None when id 186 is absent.
		/// Here id 186 is read as the PrideZa enum, whereas ToSM reads it as the OpenModel enum,
		/// and First throws if ConeBreakoutCheckTypeMethod has no matching entry.
		/// </summary>
		public string ApplyConeBreakoutCheck(LibItemData libData)
		{
			PrideZa.ConnectionBasicTypes.Data.ConeBreakoutCheckType coneBreakoutCheckType = PrideZa.ConnectionBasicTypes.Data.ConeBreakoutCheckType.None;
			if (libData.ContainsId(186))
				coneBreakoutCheckType = libData.ReadEnum<PrideZa.ConnectionBasicTypes.Data.ConeBreakoutCheckType>(186);

			return ConeBreakoutCheckTypeMethod.First(x => x.Value == coneBreakoutCheckType).Description;
		}
		
		/// <summary>
		/// Returns false when id 146 is absent, even though CreateMyDefine declares the field with
		/// a default of true.
		/// </summary>
		public bool ApplyBearingCheck(LibItemData libData)
		{
			return libData.ContainsId(146) && libData.ReadBool(146);
		}
	}
}
