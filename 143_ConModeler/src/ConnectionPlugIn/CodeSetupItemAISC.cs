/*
 * Defines, validates and converts the AISC connection code setup, a library item whose values are
 * stored by integer id in LibItemData. CreateMyDefine declares each id with its label, tooltip,
 * default and unit, and MyValidate sets which ids the editor hides and checks the ranges and
 * ordering of the check limits. ToIOM and FromIOM copy values between LibItemData and an OpenModel
 * ConnectionSetup, while ToSM and FromSM do the same for an IConnectionSetup whose steel setup
 * carries the AISC phi and omega factors. The accessors at the end read single values, and several
 * fall back to a default when an id is absent. The ids are literal numbers shared by all these
 * methods, so changing one means changing every place that reads or writes it.
 */
using CI.Common.UnitConverters;
using CI.StructuralElements;
using SyneLin.Common;
using SyneLin.ConnectionPresenter;
using SyneLin.OpenModel;
using SyneLin.WsLib;
using PrideZa.ConnectionBasicTypes.Data;
using System;
using System.Linq;
using System.Runtime.InteropServices;
using ConeBreakoutCheckType = PrideZa.ConnectionBasicTypes.Data.ConeBreakoutCheckType;


namespace ConModeler.ConnectionPlugIn
{
    /// <summary>
    /// Gives the type a fixed GUID through System.Runtime.InteropServices, so its identity does not
    /// change between builds.
    /// </summary>
    [Guid("64D0B918-C78B-4EF8-82E7-943FAC8026AF")]
    public class CodeSetupItemAISC : CodeSetupItem
    {
        /// <summary>
        /// Only forwards the units provider to the base class; all state lives in the LibItemData
        /// passed to each method.
        /// </summary>
        public CodeSetupItemAISC(IUnitsProvider units) : base(units)
        { }

        #region create

        /// <summary>
        /// Ids of the AISC resistance-factor items, kept in step with the literal ids in
        /// CreateMyDefine, where 1000 and 1001 are the LRFD and ASD group ids. From 1002 the
        /// members count up by one, so BoltTensileShear_Omega_ASD is 1003, FilletWelds_ASD is 1009
        /// and ReductionFactorShear is 1015.
        /// </summary>
        protected enum CodeSetupIdAISC
        {
            FiOmegaLRFD = 1000,
            FiOmegaASD,
            BoltTensileShear_Fi_LRFD = 1002,
            BoltTensileShear_Omega_ASD,
            BoltTensileShearCombined_Fi_LRFD,
            BoltTensileShearCombined_Omega_ASD,
            BoltBearing_Fi_LRFD,
            BoltBearing_Omega_ASD,
            FilletWelds_LRFD,
            FilletWelds_ASD,
            MaterialFy_Fi_LRFD,
            MaterialFy_Omega_ASD,
            /// <summary>
            /// Here ASD comes before LRFD, so BoltSlipRes_ASD is 1012 and BoltSlipRes_LRFD is 1013.
            /// This reverses the even-LRFD, odd-ASD pattern of 1002 to 1011, and the defaults 1.5
            /// and 1.0 in CreateMyDefine follow this order.
            /// </summary>
            BoltSlipRes_ASD,
            BoltSlipRes_LRFD,
            /// <summary>
            /// 1014 and 1015 have no ASD counterpart; the conversion methods handle them as one
            /// pair keyed on 1014.
            /// </summary>
            ReductionFactorTension,
            ReductionFactorShear,
        }

        /// <summary>
        /// Replaces the base tooltip of the check-detailing item with an AISC resource text.
        /// </summary>
        protected override string CheckDetailingToolTip()
        {
            return Properties.Resources.CheckDetailingUSTT;
        }

        /// <summary>
        /// Builds the item layout in a fixed order: common items, then concrete, LRFD, ASD, check
        /// limits, braced frame, bolt spacing criteria, common model items and the WS name. The ids
        /// and defaults set here are what MyValidate checks and what the conversion and accessor
        /// methods read.
        /// </summary>
        public override void CreateMyDefine(LibItemDefine def)
        {
            // The common items are added first, so every AISC item below is appended after them.
            CreateCommonDefine(def);

            def.AddGroupe(10, Properties.Resources.ConcreteBlock, "");
            def.AddInt(111, Properties.Resources.AnchorLenStiff, Properties.Resources.AnchorLenStiffTT, 8);
            // The define default here is 0.40. The FrictionCoeff accessor returns 0.25 only when
            // id 15 is missing from the data.
            def.AddDouble(15, Properties.Resources.FrictionCoeff, Properties.Resources.FrictionCoeffTT, 0.40, TypeUnit.Null);//Friction coefficient between concrete and steel
            def.AddBool(168, Properties.Resources.CrackedConcrete, Properties.Resources.CrackedConcreteTT, true);

            // LRFD
            def.AddGroupe(1000, Properties.Resources.LRFDfactors, "");
            // LRFD phi factors use the even ids 1002 to 1010 plus 1013 to 1015. ToIOM and ToSM
            // read 1002 to 1009 as one block whenever 1002 is present.
            def.AddDouble(1002, Properties.Resources.TensileShearFactor, "", 0.75, TypeUnit.Null);
            def.AddDouble(1004, Properties.Resources.CombinedTensileShearFactor, "", 0.75, TypeUnit.Null);
            def.AddDouble(1006, Properties.Resources.BearingFactor, "", 0.75, TypeUnit.Null);
            def.AddDouble(1008, Properties.Resources.FilletWelds, "", 0.75, TypeUnit.Null);
            def.AddDouble(1010, Properties.Resources.MaterialFyFactorLRFD, Properties.Resources.MaterialFyFactorLRFDTT, 0.9, TypeUnit.Null);
            def.AddDouble(1013, Properties.Resources.BoltSlipRes, Properties.Resources.BoltSlipRes_LRFDTT, 1.0, TypeUnit.Null);
            def.AddDouble(1014, Properties.Resources.ReductionFactorTension, Properties.Resources.ReductionFactorTensionTT, 0.7, TypeUnit.Null);
            def.AddDouble(1015, Properties.Resources.ReductionFactorShear, Properties.Resources.ReductionFactorShearTT, 0.65, TypeUnit.Null);

            // ASD
            def.AddGroupe(1001, Properties.Resources.ASDfactors, "");
            // Each ASD omega factor sits at the odd id next to its LRFD pair, for example 1003
            // beside 1002 and 1011 beside 1010. Slip resistance is the exception, with ASD at 1012
            // and LRFD at 1013.
            def.AddDouble(1003, Properties.Resources.TensileShearFactor, "", 2.00, TypeUnit.Null);
            def.AddDouble(1005, Properties.Resources.CombinedTensileShearFactor, "", 2.00, TypeUnit.Null);
            def.AddDouble(1007, Properties.Resources.BearingFactor, "", 2.00, TypeUnit.Null);
            def.AddDouble(1009, Properties.Resources.FilletWelds, "", 2.00, TypeUnit.Null);
            def.AddDouble(1011, Properties.Resources.MaterialFyFactor, Properties.Resources.MaterialFyFactorAsdTT, 1.67, TypeUnit.Null);
            def.AddDouble(1012, Properties.Resources.BoltSlipRes, Properties.Resources.BoltSlipRes_ASDTT, 1.5, TypeUnit.Null);

            // Check groupe
            def.AddGroupe(130, Properties.Resources.CheckGroup, "");
            // MyValidate accepts 0 to 0.3 here and rejects a warning strain at 157 that is larger
            // than this value. The defaults 0.05 and 0.03 satisfy both rules.
            def.AddDouble(105, Properties.Resources.PlasticStrain, Properties.Resources.PlasticStrainTT, 0.05, TypeUnit.Strain);

            def.AddDouble(173, Properties.Resources.LimitDeformation, Properties.Resources.LimitDeformationTT, 0.03, TypeUnit.Strain);
            def.AddDouble(157, Properties.Resources.WarnPlasticStrain, Properties.Resources.WarnPlasticStrain, 0.03, TypeUnit.Strain);
            // Id 106 must lie in 0.5 to 1.0. Id 158 must lie in 0 to 0.90 and must not exceed 106,
            // so the defaults 0.6 and 0.95 pass.
            def.AddDouble(106, Properties.Resources.WarnCheckLevel, Properties.Resources.WarnCheckLevel, 0.95, TypeUnit.Strain);
            def.AddDouble(158, Properties.Resources.OptimalCheckLevel, Properties.Resources.OptimalCheckLevel, 0.6, TypeUnit.Strain);

            // Advanced
            def.AddBool(133, Properties.Resources.StiffnessFrameBraced, Properties.Resources.StiffnessFrameBracedTT, false);

            // CO CS Criterion
            def.AddDouble(134, Properties.Resources.DistanceDiameterBetweenAISC, Properties.Resources.DistanceDiameterBetweenAISC_TT, 2.66, TypeUnit.Null);
            def.AddDouble(135, Properties.Resources.DistanceDiameterEdgeAISC, Properties.Resources.DistanceDiameterEdgeTT, 1.25, TypeUnit.Null);
            // Id 169 is carried to DistanceDiameterBetweenBP in both directions by the IOM and SM
            // conversions.
            def.AddDouble(169, Properties.Resources.DistanceDiameterBetweenBP, Properties.Resources.DistanceDiameterBetweenBP_TT, 4.0, TypeUnit.Null);

            // The common model items come after all AISC items and before the WS name.
            CreateCommonDefineModel(def);

            // Starts empty and stays hidden in MyValidate. Only FromSM fills it, from its
            // wsAppName argument.
            def.AddString(29, "WS name", string.Empty, string.Empty);
        }

        
        #endregion
        #region validate

        /// <summary>
        /// Validates the AISC code setup data.
        /// </summary>
        /// <param name="initialize">If it is true, function tries to initialize the data.</param>
        /// <param name="data">Input code setup data.</param>
        /// <param name="ret">Resulting validation validateResult.</param>
        public override bool MyValidate(bool initialize, LibItemData data, ValidateResult ret)
        {
            // Any exception raised inside this try block is caught, and its message goes to
            // ret.Message with a false result. The first failing rule therefore ends validation,
            // and later checks do not run.
            try
            {
                // Runs first, so the visibility assignments below override any value it set for
                // the same ids.
                MyValidateCommon(initialize, data, ret);

                // Visible concrete and LRFD/ASD items
                ret.UnVisibility[10] = false;  // Concrete
                ret.UnVisibility[15] = false;  // FrictionCoefficient
                ret.UnVisibility[1000] = false;  // LRFD
                ret.UnVisibility[1002] = false;  // BoltTensileShear_Fi_LRFD
                ret.UnVisibility[1004] = false;  // BoltTensileShearCombined_Fi_LRFD
                ret.UnVisibility[1006] = false;  // BoltBearing_Fi_LRFD
                ret.UnVisibility[1010] = false;
                ret.UnVisibility[1008] = false;
                ret.UnVisibility[1008] = false;
                ret.UnVisibility[1001] = false;  // ASD
                ret.UnVisibility[1003] = false;  // BoltTensileShear_Omega_ASD
                ret.UnVisibility[1005] = false;  // BoltTensileShearCombined_Omega_ASD
                ret.UnVisibility[1007] = false;  // BoltBearing_Omega_ASD
                ret.UnVisibility[1011] = false;
                ret.UnVisibility[1009] = false;  // FilletWelds_ASD
                ret.UnVisibility[1012] = false;

                // Enable specific setups
                ret.UnVisibility[131] = false;// Check detailing
                // The braced-frame item 133 stays hidden, yet ToIOM, FromIOM, FromSM and ToSM
                // still convert it.
                ret.UnVisibility[133] = true;// Frame braced system
                ret.UnVisibility[134] = false;// Diameter of the bolts for CO1 criterion
                ret.UnVisibility[135] = true;// Hide Diameter of the bolts for CO1 criterion
                ret.UnVisibility[169] = false;// CO criterion
                ret.UnVisibility[186] = false;// Enable check Cone Breakout in Concrete
                ret.UnVisibility[168] = false;// Concrete is cracked in concrete    

                // Disabled Stiffness ... don't have justification
                ret.UnVisibility[160] = true;//fm0   
                ret.UnVisibility[159] = true;//Fcindex
                ret.UnVisibility[132] = true;// Asses stiffness

                // The WS name, the units id and item 155 are hidden from the editor.
                ret.UnVisibility[29] = true;// WS name
                ret.UnVisibility[26] = true;// UnitsId                
                ret.UnVisibility[155] = true;// WarnStramPl

                // Runs after the visibility table is filled and before the AISC range checks.
                MyValidateCommonValues(initialize, data, ret);

                // warnEqStress holds id 158, labelled OptimalCheckLevel, and checkLevel holds id
                // 106, labelled WarnCheckLevel. The resource names passed below follow that
                // pairing.
                var valueConverter = new CheckValueConverter();
                double plasticStrain = data.ReadDouble(105);
                double warnPlasticStrain = data.ReadDouble(157);
                double warnEqStress = data.ReadDouble(158);
                double checkLevel = data.ReadDouble(106);

                ValidateInterval(plasticStrain, 0, 0.3, Properties.Resources.PlasticStrain, valueConverter);
                ValidateInterval(warnPlasticStrain, 0, 0.90, Properties.Resources.WarnPlasticStrain, valueConverter);
                ValidateInterval(warnEqStress, 0, 0.90, Properties.Resources.OptimalCheckLevel, valueConverter);
                ValidateInterval(checkLevel, 0.5, 1.0, Properties.Resources.WarnCheckLevel, valueConverter);

                // Only a strictly greater warning strain throws. For example, warning 0.05 against
                // a limit of 0.05 passes, and 0.06 against 0.05 fails.
                if (warnPlasticStrain > plasticStrain)
                {
                    throw new Exception(string.Format(Properties.Resources.ValueLessThan, Properties.Resources.WarnPlasticStrain, Properties.Resources.PlasticStrain));
                }
                // Optimal level 0.6 against warn level 0.95 passes, while 0.8 against 0.7 throws
                // with both labels in the message.
                if (warnEqStress > checkLevel)
                {
                    throw new Exception(string.Format(Properties.Resources.ValueLessThan, Properties.Resources.OptimalCheckLevel, Properties.Resources.WarnCheckLevel));
                }
            }
            catch (Exception exc)
            {
                ret.Message = exc.Message;
                return false;
            }
            // Reached only when no step in the try block threw.
            return true;
        }

        /// <summary>
        /// Throws exception when value is negative.
        /// </summary>
        /// <param name="value">Value to check.</param>
        /// <param name="name">Name of the input field.</param>
        protected void ValidateZeroPositive(double value, string name)
        {
            // Zero passes; only strictly negative values throw, with the field name inserted into
            // the NegativeValue format string.
            if (value < 0)
            {
                throw new Exception(string.Format(Properties.Resources.NegativeValue, name));
            }
        }

        #endregion

        /// <summary>
        /// Copies each item into the OpenModel setup only when its id is present, so absent ids
        /// leave the target's current values as they were. Each AISC factor block is gated on one
        /// id and then reads its partner ids without checking, so the group must be stored
        /// together. Those blocks also write into SteelSetup cast to SteelSetupAISC, which requires
        /// the setup to hold that type.
        /// </summary>
        public override void ToIOM(LibItemData libItemData, SyneLin.OpenModel.ConnectionSetup connectionSetup)
        {
            SteelSetupAISC steelSetupAISC = connectionSetup.SteelSetup as SteelSetupAISC;

            // A missing id 15 keeps the FrictionCoefficient the setup already had.
            if (libItemData.ContainsId(15))
                connectionSetup.FrictionCoefficient = libItemData.ReadDouble(15);

            if (libItemData.ContainsId(131))
                connectionSetup.CheckDetailing = libItemData.ReadBool(131);

            if (libItemData.ContainsId(133)) // 2nd -order
                connectionSetup.BracedSystem = libItemData.ReadBool(133);

            if (libItemData.ContainsId(169)) // CO1_Cv
                connectionSetup.DistanceDiameterBetweenBP = libItemData.ReadDouble(169);

            // GammaInst and AlphaCC come from ids 16 and 167, which are not declared in
            // CreateMyDefine.
            if (libItemData.ContainsId(16)) // faktor pro navrhove hodnoty zatizeni
                connectionSetup.GammaInst = libItemData.ReadDouble(16);

            if (libItemData.ContainsId(160)) // factor for safe load failure of shear loaded anchor in concrete breakout                
                connectionSetup.GammaM3 = libItemData.ReadDouble(160);

            if (libItemData.ContainsId(167)) // alpha_cc
                connectionSetup.AlphaCC = libItemData.ReadDouble(167);

            if (libItemData.ContainsId(168)) // concrete is cracked
                connectionSetup.CrackedConcrete = libItemData.ReadBool(168);

            if (libItemData.ContainsId(131))
                connectionSetup.CheckDetailing = libItemData.ReadBool(131);

            // Id 135 has no ContainsId check of its own, so it must be stored whenever 134 is.
            if (libItemData.ContainsId(134))
            {
                connectionSetup.DistanceBetweenBolts = libItemData.ReadDouble(134);
                connectionSetup.DistanceBetweenBoltsEdge = libItemData.ReadDouble(135);
            }

            // Presence of 1002 stands for the whole block of bolt and fillet-weld factors, 1002 to
            // 1009.
            if (libItemData.ContainsId((int)CodeSetupIdAISC.BoltTensileShear_Fi_LRFD))
            {
                steelSetupAISC.BoltTensileShear_Phi = libItemData.ReadDouble((int)CodeSetupIdAISC.BoltTensileShear_Fi_LRFD);
                steelSetupAISC.BoltTensileShear_Omega = libItemData.ReadDouble((int)CodeSetupIdAISC.BoltTensileShear_Omega_ASD);
                steelSetupAISC.BoltTensileShearCombined_Phi = libItemData.ReadDouble((int)CodeSetupIdAISC.BoltTensileShearCombined_Fi_LRFD);
                steelSetupAISC.BoltTensileShearCombined_Omega = libItemData.ReadDouble((int)CodeSetupIdAISC.BoltTensileShearCombined_Omega_ASD);
                steelSetupAISC.BoltBearing_Phi = libItemData.ReadDouble((int)CodeSetupIdAISC.BoltBearing_Fi_LRFD);
                steelSetupAISC.BoltBearing_Omega = libItemData.ReadDouble((int)CodeSetupIdAISC.BoltBearing_Omega_ASD);
                steelSetupAISC.FilletWelds_Phi = libItemData.ReadDouble((int)CodeSetupIdAISC.FilletWelds_LRFD);
                steelSetupAISC.FilletWelds_Omega = libItemData.ReadDouble((int)CodeSetupIdAISC.FilletWelds_ASD);
            }

            // Presence of 1010 also implies that its ASD partner 1011 is present.
            if (libItemData.ContainsId((int)CodeSetupIdAISC.MaterialFy_Fi_LRFD))// 1010
            {
                steelSetupAISC.MaterialFy_Phi = libItemData.ReadDouble((int)CodeSetupIdAISC.MaterialFy_Fi_LRFD);
                steelSetupAISC.MaterialFy_Omega = libItemData.ReadDouble((int)CodeSetupIdAISC.MaterialFy_Omega_ASD);
            }

            // The block is keyed on the ASD id 1012 because slip resistance stores ASD before
            // LRFD.
            if (libItemData.ContainsId((int)CodeSetupIdAISC.BoltSlipRes_ASD))// 1012
            {
                steelSetupAISC.BoltSlipRes_Phi = libItemData.ReadDouble((int)CodeSetupIdAISC.BoltSlipRes_LRFD);
                steelSetupAISC.BoltSlipRes_Omega = libItemData.ReadDouble((int)CodeSetupIdAISC.BoltSlipRes_ASD);
            }

            // Presence of 1014 also implies that 1015 is present.
            if (libItemData.ContainsId((int)CodeSetupIdAISC.ReductionFactorTension))// 1014
            {
                steelSetupAISC.ReductionFactorTension = libItemData.ReadDouble((int)CodeSetupIdAISC.ReductionFactorTension);
                steelSetupAISC.ReductionFactorShear = libItemData.ReadDouble((int)CodeSetupIdAISC.ReductionFactorShear);
            }

            // The common setup is applied last, so for any property that both this method and
            // ToIOMCommon set, the common value wins.
            ToIOMCommon(connectionSetup, libItemData);
        }

        /// <summary>
        /// Writes each listed id without a condition, so these ids exist in libData afterwards
        /// whatever it held before. The AISC factors are written only when SteelSetup is a
        /// SteelSetupAISC; otherwise ids 1002 to 1015 keep their earlier contents.
        /// </summary>
        public override void FromIOM(LibItemData libData, SyneLin.OpenModel.ConnectionSetup codeSetup)
        {
            libData.WriteDouble(15, codeSetup.FrictionCoefficient);
            libData.WriteBool(131, codeSetup.CheckDetailing);

            // The enum is written from ApplyConeBreakoutCheck; ToSM later reads it through
            // ReadEnum after the string-to-enum conversion.
            libData.WriteEnum(186, codeSetup.ApplyConeBreakoutCheck); // Cone breakout
            libData.WriteBool(133, codeSetup.BracedSystem); // Frame braced
            // Only 134 is written here; this method does not write 135.
            libData.WriteDouble(134, codeSetup.DistanceBetweenBolts); // Diameter of the BOLTS
            libData.WriteBool(168, codeSetup.CrackedConcrete); // Code setup 'concrete is cracked' from OpenModel to libData
            libData.WriteDouble(169, codeSetup.DistanceDiameterBetweenBP);

            // The null test on the as-cast is the only type check on the AISC factors in either
            // IOM method.
            if (codeSetup.SteelSetup as SteelSetupAISC != null)
            {
                SteelSetupAISC SteelSetupAISC = codeSetup.SteelSetup as SteelSetupAISC;
                libData.WriteDouble((int)CodeSetupIdAISC.BoltTensileShear_Fi_LRFD, SteelSetupAISC.BoltTensileShear_Phi);
                libData.WriteDouble((int)CodeSetupIdAISC.BoltTensileShear_Omega_ASD, SteelSetupAISC.BoltTensileShear_Omega);
                libData.WriteDouble((int)CodeSetupIdAISC.BoltTensileShearCombined_Fi_LRFD, SteelSetupAISC.BoltTensileShearCombined_Phi);
                libData.WriteDouble((int)CodeSetupIdAISC.BoltTensileShearCombined_Omega_ASD, SteelSetupAISC.BoltTensileShearCombined_Omega);
                libData.WriteDouble((int)CodeSetupIdAISC.BoltBearing_Fi_LRFD, SteelSetupAISC.BoltBearing_Phi);
                libData.WriteDouble((int)CodeSetupIdAISC.BoltBearing_Omega_ASD, SteelSetupAISC.BoltBearing_Omega);
                libData.WriteDouble((int)CodeSetupIdAISC.FilletWelds_LRFD, SteelSetupAISC.FilletWelds_Phi);
                libData.WriteDouble((int)CodeSetupIdAISC.FilletWelds_ASD, SteelSetupAISC.FilletWelds_Omega);

                libData.WriteDouble((int)CodeSetupIdAISC.MaterialFy_Fi_LRFD, SteelSetupAISC.MaterialFy_Phi);
                libData.WriteDouble((int)CodeSetupIdAISC.MaterialFy_Omega_ASD, SteelSetupAISC.MaterialFy_Omega);

                libData.WriteDouble((int)CodeSetupIdAISC.BoltSlipRes_LRFD, SteelSetupAISC.BoltSlipRes_Phi);
                libData.WriteDouble((int)CodeSetupIdAISC.BoltSlipRes_ASD, SteelSetupAISC.BoltSlipRes_Omega);

                libData.WriteDouble((int)CodeSetupIdAISC.ReductionFactorTension, SteelSetupAISC.ReductionFactorTension);
                libData.WriteDouble((int)CodeSetupIdAISC.ReductionFactorShear, SteelSetupAISC.ReductionFactorShear);
            }

            // The common fields are written after the AISC ones, so any id that both write ends
            // with the common value.
            FromIOMCommon(codeSetup, libData);
        }

        /// <summary>
        /// Fills libData from an IConnectionSetup, the reverse of ToSM. It also writes the
        /// stiffness item 132 and stores wsAppName under 29. Unlike FromIOM it uses the AISC steel
        /// setup without a null test, so SteelSetup must implement ISteelSetupAISC.
        /// </summary>
        public override void FromSM(LibItemData libData, IConnectionSetup codeSetup, string wsAppName)
        {
            var steelSetupAISC = codeSetup.SteelSetup as GALVENO.Services.Setup.Steel.American.ISteelSetupAISC;
            libData.WriteDouble(15, codeSetup.FrictionCoefficient);
            libData.WriteBool(131, codeSetup.CheckDetailing);

            libData.WriteEnum(186, codeSetup.ConeBreakoutCheckType); // Cone breakout
            libData.WriteBool(132, codeSetup.StiffnessEvaluation); // Asses Stiffness
            libData.WriteBool(133, codeSetup.StiffnessFrameBraced); // Frame braced
            // DistanceDiameterBetween is written to 134, the same id ToSM reads it from.
            libData.WriteDouble(134, codeSetup.DistanceDiameterBetween);
            libData.WriteBool(168, codeSetup.CrackedConcrete); // Code setup 'concrete is cracked' from SectionManager to libData
            libData.WriteDouble(169, codeSetup.DistanceDiameterBetweenBP);

            libData.WriteDouble((int)CodeSetupIdAISC.BoltTensileShear_Fi_LRFD, steelSetupAISC.BoltTensileShear_Phi);
            libData.WriteDouble((int)CodeSetupIdAISC.BoltTensileShear_Omega_ASD, steelSetupAISC.BoltTensileShear_Omega);
            libData.WriteDouble((int)CodeSetupIdAISC.BoltTensileShearCombined_Fi_LRFD, steelSetupAISC.BoltTensileShearCombined_Phi);
            libData.WriteDouble((int)CodeSetupIdAISC.BoltTensileShearCombined_Omega_ASD, steelSetupAISC.BoltTensileShearCombined_Omega);
            libData.WriteDouble((int)CodeSetupIdAISC.BoltBearing_Fi_LRFD, steelSetupAISC.BoltBearing_Phi);
            libData.WriteDouble((int)CodeSetupIdAISC.BoltBearing_Omega_ASD, steelSetupAISC.BoltBearing_Omega);
            libData.WriteDouble((int)CodeSetupIdAISC.FilletWelds_LRFD, steelSetupAISC.FilletWelds_Phi);
            libData.WriteDouble((int)CodeSetupIdAISC.FilletWelds_ASD, steelSetupAISC.FilletWelds_Omega);

            libData.WriteDouble((int)CodeSetupIdAISC.MaterialFy_Fi_LRFD, steelSetupAISC.MaterialFy_Phi);
            libData.WriteDouble((int)CodeSetupIdAISC.MaterialFy_Omega_ASD, steelSetupAISC.MaterialFy_Omega);

            libData.WriteDouble((int)CodeSetupIdAISC.BoltSlipRes_LRFD, steelSetupAISC.BoltSlipRes_Phi);
            libData.WriteDouble((int)CodeSetupIdAISC.BoltSlipRes_ASD, steelSetupAISC.BoltSlipRes_Omega);

            libData.WriteDouble((int)CodeSetupIdAISC.ReductionFactorTension, steelSetupAISC.ReductionFactorTension);
            libData.WriteDouble((int)CodeSetupIdAISC.ReductionFactorShear, steelSetupAISC.ReductionFactorShear);

            // The application name passed in goes to 29, the hidden WS name item.
            libData.WriteString(29, wsAppName);

            FromSMCommon(codeSetup, libData);
        }

        /// <summary>
        /// Mirror of FromSM. Each value is taken only when its id is present, and each AISC factor
        /// group is gated on a single id, as in ToIOM. The cone-breakout enum is normalized before
        /// it is read.
        /// </summary>
        public override void ToSM(IConnectionSetup codeSetup, LibItemData libData)
        {
            GALVENO.Services.Setup.Steel.American.ISteelSetupAISC steelSetupAISC = codeSetup.SteelSetup as GALVENO.Services.Setup.Steel.American.ISteelSetupAISC;

            if (libData.ContainsId(15))
                codeSetup.FrictionCoefficient = libData.ReadDouble(15);

            if (libData.ContainsId(131))
                codeSetup.CheckDetailing = libData.ReadBool(131);

            if (libData.ContainsId(132))
                codeSetup.StiffnessEvaluation = libData.ReadBool(132);

            if (libData.ContainsId(133)) // Stiffness evaluation for braced frames
                codeSetup.StiffnessFrameBraced = libData.ReadBool(133);

            if (libData.ContainsId(134))
                codeSetup.DistanceDiameterBetween = libData.ReadDouble(134);



            // Nothing is assigned when 186 is absent, so the setup keeps its current cone-breakout
            // type.
            if (libData.ContainsId(186))
            {
                // Convert from "string" to "enum" type (some data stored in library were in 'string' format)
                ConvertConeBreakoutCheckType(libData);

                // The four known values pass through unchanged, and any other stored value becomes
                // CheckAndBasePlateOnly. That is the same default ApplyConeBreakoutCheck uses when
                // 186 is absent.
                switch (libData.ReadEnum<ConeBreakoutCheckType>(186))
                {
                    case ConeBreakoutCheckType.CheckAndBasePlateOnly:
                        codeSetup.ConeBreakoutCheckType = ConeBreakoutCheckType.CheckAndBasePlateOnly;
                        break;
                    case ConeBreakoutCheckType.CheckOnly:
                        codeSetup.ConeBreakoutCheckType = ConeBreakoutCheckType.CheckOnly;
                        break;
                    case ConeBreakoutCheckType.BasePlateOnly:
                        codeSetup.ConeBreakoutCheckType = ConeBreakoutCheckType.BasePlateOnly;
                        break;
                    case ConeBreakoutCheckType.DoNotCheck:
                        codeSetup.ConeBreakoutCheckType = ConeBreakoutCheckType.DoNotCheck;
                        break;
                    default:
                        codeSetup.ConeBreakoutCheckType = ConeBreakoutCheckType.CheckAndBasePlateOnly;
                        break;
                }
            }


            if (libData.ContainsId(168))
                codeSetup.CrackedConcrete = libData.ReadBool(168);

            // As in ToIOM, 1002 gates reads of 1003 to 1009 and 1010, 1012 and 1014 gate their
            // partners. Each block writes into the ISteelSetupAISC cast, which must not be null.
            if (libData.ContainsId((int)CodeSetupIdAISC.BoltTensileShear_Fi_LRFD))
            {
                steelSetupAISC.BoltTensileShear_Phi = libData.ReadDouble((int)CodeSetupIdAISC.BoltTensileShear_Fi_LRFD);
                steelSetupAISC.BoltTensileShear_Omega = libData.ReadDouble((int)CodeSetupIdAISC.BoltTensileShear_Omega_ASD);
                steelSetupAISC.BoltTensileShearCombined_Phi = libData.ReadDouble((int)CodeSetupIdAISC.BoltTensileShearCombined_Fi_LRFD);
                steelSetupAISC.BoltTensileShearCombined_Omega = libData.ReadDouble((int)CodeSetupIdAISC.BoltTensileShearCombined_Omega_ASD);
                steelSetupAISC.BoltBearing_Phi = libData.ReadDouble((int)CodeSetupIdAISC.BoltBearing_Fi_LRFD);
                steelSetupAISC.BoltBearing_Omega = libData.ReadDouble((int)CodeSetupIdAISC.BoltBearing_Omega_ASD);
                steelSetupAISC.FilletWelds_Phi = libData.ReadDouble((int)CodeSetupIdAISC.FilletWelds_LRFD);
                steelSetupAISC.FilletWelds_Omega = libData.ReadDouble((int)CodeSetupIdAISC.FilletWelds_ASD);
            }

            if (libData.ContainsId((int)CodeSetupIdAISC.MaterialFy_Fi_LRFD))// 1010
            {
                steelSetupAISC.MaterialFy_Phi = libData.ReadDouble((int)CodeSetupIdAISC.MaterialFy_Fi_LRFD);
                steelSetupAISC.MaterialFy_Omega = libData.ReadDouble((int)CodeSetupIdAISC.MaterialFy_Omega_ASD);
            }

            if (libData.ContainsId((int)CodeSetupIdAISC.BoltSlipRes_ASD))// 1012
            {
                steelSetupAISC.BoltSlipRes_Phi = libData.ReadDouble((int)CodeSetupIdAISC.BoltSlipRes_LRFD);
                steelSetupAISC.BoltSlipRes_Omega = libData.ReadDouble((int)CodeSetupIdAISC.BoltSlipRes_ASD);
            }

            if (libData.ContainsId((int)CodeSetupIdAISC.ReductionFactorTension))// 1014
            {
                steelSetupAISC.ReductionFactorTension = libData.ReadDouble((int)CodeSetupIdAISC.ReductionFactorTension);
                steelSetupAISC.ReductionFactorShear = libData.ReadDouble((int)CodeSetupIdAISC.ReductionFactorShear);
            }

            // DistanceDiameterBetweenBP is set after the factor blocks and before ToSMCommon,
            // which runs last.
            if (libData.ContainsId(169)) // CO1_Cv
                codeSetup.DistanceDiameterBetweenBP = libData.ReadDouble(169);
            ToSMCommon(codeSetup, libData);
        }

        #region  table

        /// <summary>
        /// Returns the stored value of id 14, or 0.1 when the id is absent.
        /// </summary>
        public double EffectiveAreaStressCoeff(LibItemData libData)
        {
            if (libData.ContainsId(14))
            {
                return libData.ReadDouble(14);
            }
            return 0.1; // defaultni hodnota
        }

        /// <summary>
        /// Returns the stored id 15, or 0.25 when it is missing.
        /// </summary>
        public double FrictionCoeff(LibItemData libData)
        {
            if (libData.ContainsId(15))
            {
                return libData.ReadDouble(15);
            }
            return 0.25; // defaultni hodnota

        }

        /// <summary>
        /// These four read their ids without a ContainsId check, so they rely on the ids being
        /// present as CreateMyDefine declares them.
        /// </summary>
        public double OptimalCheckLevel(LibItemData libData)
        {
            return libData.ReadDouble(158);
        }

        /// <summary>
        /// Returns id 106, the item labelled WarnCheckLevel; OptimalCheckLevel above returns id
        /// 158.
        /// </summary>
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
        /// Uses WeldEvaluation.Direction when 115 is absent. First throws InvalidOperationException
        /// if WeldEvaluationMethod has no entry for the value.
        /// </summary>
        public string WeldStressEvaluation(LibItemData libData)
        {
            WeldEvaluation weldEval = WeldEvaluation.Direction;
            if (libData.ContainsId(115))
            {
                weldEval = libData.ReadEnum<WeldEvaluation>(115);
            }
            return WeldEvaluationMethod.First(x => x.Value == weldEval).Description;
        }


        /// <summary>
        /// An absent id 131 reads as false rather than throwing.
        /// </summary>
        public bool CheckDetailing(LibItemData libData)
        {
            return libData.ContainsId(131) && libData.ReadBool(131);
        }

        /// <summary>
        /// Returns 2.2 only when 134 is missing; the define default for a declared item is 2.66.
        /// </summary>
        public double DistanceDiameterBetween(LibItemData libData)
        {
            if (libData.ContainsId(134))
            {
                return libData.ReadDouble(134);
            }
            else
            {
                return 2.2;
            }
        }

        /// <summary>
        /// Returns 1.2 only when 135 is missing; the define default is 1.25.
        /// </summary>
        public double DistanceDiameterEdge(LibItemData libData)
        {
            if (libData.ContainsId(135))
            {
                return libData.ReadDouble(135);
            }
            else
            {
                return 1.2;
            }
        }

        /// <summary>
        /// Defaults to CheckAndBasePlateOnly when 186 is absent. Unlike WeldStressEvaluation it
        /// uses FirstOrDefault, so a value with no description returns an empty string instead of
        /// throwing.
        /// </summary>
        public string ApplyConeBreakoutCheck(LibItemData libData)
        {
            ConeBreakoutCheckType coneBreakoutCheckType = ConeBreakoutCheckType.CheckAndBasePlateOnly;

            if (libData.ContainsId(186))
                coneBreakoutCheckType = libData.ReadEnum<ConeBreakoutCheckType>(186);
            var checkItem = ConeBreakoutCheckTypeMethod.FirstOrDefault(x => x.Value == coneBreakoutCheckType);

            if (checkItem != null)
                return checkItem.Description;
            return "";
        }

        /// <summary>
        /// An absent id 166 reads as false.
        /// </summary>
        public bool BaseMetalCapacity(LibItemData libData)
        {
            return libData.ContainsId(166) && libData.ReadBool(166);
        }
        #endregion
    }
}
