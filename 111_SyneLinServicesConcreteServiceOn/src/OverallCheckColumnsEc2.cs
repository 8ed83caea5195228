/*
 * Supplies the Eurocode 2 steps of an overall column check: it gives the Eurocode model creator
 * factory and the ColumnsEc2Overall calculator, copies the concrete and design setups onto this
 * instance, and reads that calculator's section results by the calculator type's GUID.
 * FindExtremeE2 picks, among the extremes of one combination, those with the largest second-order
 * moments about Y and Z. GetResults turns the result at an extreme into imperfection and
 * second-order forces, chosen by combination type, and merges the non-conformities it meets.
 * RecalculateResultByFirstOrder reshapes those moments into one or two result sets, depending on
 * which first-order moments vanish and whether the two slendernesses agree.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using CI.Common;
using GALVENO.Concrete.SingleCheckProject;
using GALVENO.Concrete.SingleCheckProject.Builder;
using GALVENO.Concrete.SingleCheckProject.Builder.Column;
using GALVENO.Concrete.SingleCheckProject.Results;
using CI.DataModel;
using GALVENO.Results.Checks;
using GALVENO.Services.Concrete;
using GALVENO.Services.Concrete.ServicePoint.Calculations.Ec2;
using GALVENO.Services.Concrete.ServicePoint.Results.Ec2;
using GALVENO.Services.Concrete.SectionModel;
using GALVENO.Services.MemberData.Concrete;
using GALVENO.Services.MemberData.Concrete.Ec2;
using GALVENO.Services.NonConformity;
using GALVENO.Services.Setup;
using GALVENO.Services.Setup.Concrete.Ec2;
using GALVENO.StructModel.Loading;
using GALVENO.StructModel.Structure;
using SyneLin.ConcreteDesign;

#endregion

namespace SyneLin.Services.Concrete.ServiceOne
{
    class OverallCheckColumnsEc2 : OverallCheckColumnsBase
    {
        internal OverallCheckColumnsEc2(GALVENO.Services.Common.IServiceInputParam serviceInputParam)
            : base(serviceInputParam)
        {
        }

        /// <summary>
        /// Key for looking up this calculator's output in a section result. It is the GUID of the
        /// same type that GetCalculationControllerColumns creates, so FindExtremeE2 and GetResults
        /// read that calculator's results.
        /// </summary>
        private static readonly Guid ColumnCalculatorGuid = typeof(ColumnsEc2Overall).GUID;

        protected override IModelCreatorFactory GetModelCreatorFactory(ICalculationSetup calculationSetup)
        {
            return new GALVENO.ConcCalculationsEc2.DmModelCreatorFactoryEc2(calculationSetup);
        }

        protected override IConcSectionCalcService GetCalculationControllerColumns()
        {
            return new ColumnsEc2Overall();
        }

        protected override void SetParamsFromSetup(ICalculationSetup setup)
        {
            // Only a setup that implements IConcSetupECEN is used. Any other setup leaves both
            // holders untouched.
            IConcSetupECEN ecConcSetup = setup as IConcSetupECEN;
            if (ecConcSetup != null)
            {
                ConcSetupEc2 memberService = ecConcSetup.GetConcSetup();
                // The concrete setup and the design setup are each registered against this
                // instance through their own holder class.
                HolderConcSetupEurocode.SetConcSetup(this, memberService);

                SetupCalculationEc2 designSetup = ecConcSetup.GetDesignSetup();
                HolderDesignSetupEurocode.SetDesignSetup(this, designSetup);
            }
        }

        /// <summary>
        /// Visits every cross zone of every generated column. For each one it looks up the
        /// combination attributes stored under the zone's loading id and reads the Eurocode
        /// second-order moment type from the concrete member data of the first item.
        /// </summary>
        protected override void PostBuildStep(SingleCheckProject rcsProject, IList<ColumnDG> generatedColumnData)
        {
                foreach (ColumnDG columnDG in generatedColumnData)
                {
                    foreach (ColumnDM columnCrossZone in columnDG.Geometry)
                    {
                        var combiAndConditions = this.structModel.GetItems(ModelItemType.COMBIATTRIBUTES,
                            columnCrossZone.LoadingId);
                        if (combiAndConditions != null)
                        {
                            IConcreteMemberDataEc2 memberData =
                                (combiAndConditions.FirstOrDefault() as ICompoundCheckMember1D).GetAttribute<IConcreteMemberData>()
                                    as IConcreteMemberDataEc2;

                            if (memberData != null)
                            {
                                SecondOrderMomentTypeEc2 secondOrderMomentType = memberData.SecondOrderMomentTypeEurocode;
                            }
                        }
                    }
                }
        }

        protected override void FindExtremeE2(ICollection<ColumnExtreme> extremes,
            SingleCheckProjectResults results, IModelItem combi, out ColumnExtreme ey, out ColumnExtreme ez)
        {
            // Both outputs start null, so an empty extremes collection returns null for ey and for
            // ez.
            ColumnExtreme tmp = null;
            ez = null;
            ey = tmp;

            using (var enumerator = extremes.GetEnumerator())
            {
                if (enumerator.MoveNext())
                {
                    ColumnExtreme colExtr = enumerator.Current;
                    // The first extreme seeds both outputs. It is returned for both when the
                    // combination is SLS or when it has no overall or second-order result, because
                    // the search loop below is then never entered.
                    ey = ez = colExtr;

                    // Only combinations that IsCombiItemUls treats as ULS are searched past the
                    // first extreme.
                    if (IsCombiItemUls(combi))
                    {
                        IResColumnsEc2Overall resNew = results.GetResultInSection(colExtr.GetSectionExtreme(),
                            false).GetResult(ColumnCalculatorGuid) as IResColumnsEc2Overall;
                        if (resNew != null && resNew.SecondOrderEffectEc2 != null)
                        {
                            // The starting maxima are the first extreme's absolute second-order
                            // moments, whatever its extreme type.
                            double maxVal = Math.Abs(resNew.SecondOrderEffectEc2.CompressiveForce.MomentY);
                            double maxVal2 = Math.Abs(resNew.SecondOrderEffectEc2.CompressiveForce.MomentZ);
                            while (enumerator.MoveNext())
                            {
                                colExtr = enumerator.Current;
                                resNew = results.GetResultInSection(colExtr.GetSectionExtreme(),
                                    false).GetResult(ColumnCalculatorGuid) as IResColumnsEc2Overall;
                                // Extremes without an overall result, or without a second-order
                                // part, are skipped and cannot replace the current picks.
                                if (resNew != null &&
                                    resNew.SecondOrderEffectEc2 !=
                                    null)
                                {
                                    var found = false;
                                    // A My extreme competes only for ey, and a Mz extreme only for
                                    // ez. The strict greater-than keeps the earlier extreme when
                                    // two values tie.
                                    if (colExtr.ExtremeType == ExtremeType1D.MomentYMaxPositive ||
                                        colExtr.ExtremeType ==
                                        ExtremeType1D.MomentYMaxNegative)
                                    {
                                        found = true;
                                        double val = Math.Abs(resNew.SecondOrderEffectEc2.CompressiveForce.MomentY);
                                        if (val > maxVal)
                                        {
                                            maxVal = val;
                                            ey = colExtr;
                                        }
                                    }

                                    if (colExtr.ExtremeType ==
                                        ExtremeType1D.MomentZMaxPositive 
                                        ||
                                        colExtr.ExtremeType ==
                                        ExtremeType1D.MomentZMaxNegative)
                                    {
                                        found = true;
                                        double val = Math.Abs(resNew.SecondOrderEffectEc2.CompressiveForce.MomentZ);
                                        if (val > maxVal2)
                                        {
                                            maxVal2 = val;
                                            ez = colExtr;
                                        }
                                    }

                                    // Extremes of any other type compete for both outputs.
                                    // Example: the seed has |My|=10 and |Mz|=5; a
                                    // MomentYMaxPositive extreme with |My|=12 becomes ey; a later
                                    // extreme of another type with |My|=8 and |Mz|=7 becomes ez
                                    // only.
                                    if (!found)
                                    {
                                        var val = Math.Abs(resNew.SecondOrderEffectEc2.CompressiveForce.MomentY);
                                        var val2 = Math.Abs(resNew.SecondOrderEffectEc2.CompressiveForce.MomentZ);
                                        if (val > maxVal)
                                        {
                                            maxVal = val;
                                            ey = colExtr;
                                        }
                                        if (val2 > maxVal2)
                                        {
                                            maxVal2 = val2;
                                            ez = colExtr;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        protected override void GetResults(ColumnExtreme extreme, SingleCheckProjectResults results, IModelItem combi,
            out InternalForce imperfections, out InternalForce secondOrder, out INonConformityInSection nonConformity,
            out IResultCheckBase res)
        {
            // When there is no overall result at this section, both forces stay as the fresh
            // InternalForce objects created below, while res and nonConformity are null.
            var resultInSec = results.GetResultInSection(extreme.GetSectionExtreme(), false);
            IResultCheckBase result = resultInSec.GetResult(ColumnCalculatorGuid);

            IResColumnsEc2Overall resOverall = result as IResColumnsEc2Overall;

            imperfections = new InternalForce();
            secondOrder = new InternalForce();
            res = null;

            if (resOverall == null)
            {
                nonConformity = null;
                return;
            }

            // The search starts from the overall non-conformity. Each branch below merges in the
            // non-conformity of the sub-result it uses.
            nonConformity = resOverall.NonConformity;
            switch (GetCombiType(combi))
            {
                // The three ULS cases read a geometric imperfection result: the plain one for STR,
                // the accidental one, or GetResGeomImperfection for EQU. They leave secondOrder
                // untouched. Each imperfection moment is the moment with imperfection minus the
                // moment without it, so only the increment is reported; 52 with and 40 without
                // gives 12.
                case TypeOfCombi_EC.ULS_STR:
                    IResGeomImperfectionEc2 resGeomImperfectionEc2 = resOverall.ResGeomImperfectionEc2;
                    if (resGeomImperfectionEc2 != null)
                    {
                        IResGeomImperfectionEc2 resGeomImperfectionEc21 = resOverall.ResGeomImperfectionEc2;
                        res = resGeomImperfectionEc21;
                        imperfections.AxialForce =
                            resGeomImperfectionEc21.MomentsEffectInForce.AxialForce;
                        imperfections.MomentZ =
                            resGeomImperfectionEc21.ResGeomImperfectionEc2OneDirZ.MomentsEffectImperfectInForce -
                            resGeomImperfectionEc21.ResGeomImperfectionEc2OneDirZ.MomentsEffectInForce;
                        imperfections.MomentY =
                            resGeomImperfectionEc21.ResGeomImperfectionEc2OneDirY.MomentsEffectImperfectInForce -
                            resGeomImperfectionEc21.ResGeomImperfectionEc2OneDirY.MomentsEffectInForce;
                        INonConformityInSection nonConformityInSection1 = resGeomImperfectionEc21.NonConformity;
                        MergeNonconformities(ref nonConformity, nonConformityInSection1);
                        break;
                    }

                    break;
                case TypeOfCombi_EC.ULS_Accidental:
                    IResGeomImperfectionEc2 resGeomImperfectionEc22 = resOverall.ResGeomImperfectionAccidentalEc2;
                    if (resGeomImperfectionEc22 != null)
                    {
                        IResGeomImperfectionEc2 resGeomImperfectionEc23 = resOverall.ResGeomImperfectionAccidentalEc2;
                        res = resGeomImperfectionEc23;
                        imperfections.AxialForce =
                            resGeomImperfectionEc23.MomentsEffectInForce.AxialForce;
                        imperfections.MomentZ =
                            resGeomImperfectionEc23.ResGeomImperfectionEc2OneDirZ.MomentsEffectImperfectInForce -
                            resGeomImperfectionEc23.ResGeomImperfectionEc2OneDirZ.MomentsEffectInForce;
                        imperfections.MomentY =
                            resGeomImperfectionEc23.ResGeomImperfectionEc2OneDirY.MomentsEffectImperfectInForce -
                            resGeomImperfectionEc23.ResGeomImperfectionEc2OneDirY.MomentsEffectInForce;
                        INonConformityInSection nonConformityInSection2 = resGeomImperfectionEc23.NonConformity;
                        MergeNonconformities(ref nonConformity, nonConformityInSection2);
                        break;
                    }

                    break;
                case TypeOfCombi_EC.ULS_EQU:
                    if (resOverall.GetResGeomImperfection() != null)
                    {
                        IResGeomImperfectionEc2 resGeomImperfectionEc24 = resOverall.GetResGeomImperfection();
                        res = resGeomImperfectionEc24;
                        imperfections.AxialForce =
                            resGeomImperfectionEc24.MomentsEffectInForce.AxialForce;
                        imperfections.MomentZ =
                            resGeomImperfectionEc24.ResGeomImperfectionEc2OneDirZ.MomentsEffectImperfectInForce -
                            resGeomImperfectionEc24.ResGeomImperfectionEc2OneDirZ.MomentsEffectInForce;
                        imperfections.MomentY =
                            resGeomImperfectionEc24.ResGeomImperfectionEc2OneDirY.MomentsEffectImperfectInForce -
                            resGeomImperfectionEc24.ResGeomImperfectionEc2OneDirY.MomentsEffectInForce;
                        INonConformityInSection nonConformityInSection4 = resGeomImperfectionEc24.NonConformity;
                        MergeNonconformities(ref nonConformity, nonConformityInSection4);
                    }

                    break;
                // Every other type takes this branch, including the DesignValue that GetCombiType
                // returns for non-Eurocode items. It reads the second-order effect result and
                // copies its compressive axial force into both outputs.
                default:
                    IResSecondOrderEffectEc2 resSecondOrderEc2 = resOverall.SecondOrderEffectEc2;
                    if (resSecondOrderEc2 != null)
                    {
                        IResSecondOrderEffectEc2 resSecondOrderEffect1 = resOverall.SecondOrderEffectEc2;
                        res = resSecondOrderEffect1;
                        double axialForce = resSecondOrderEffect1.CompressiveForce.AxialForce;
                        secondOrder.AxialForce = axialForce;
                        imperfections.AxialForce = axialForce;
                        INonConformityInSection nonConformityInSection3 = resSecondOrderEffect1.NonConformity;
                        MergeNonconformities(ref nonConformity,
                            nonConformityInSection3);
                        // A biaxial bending result takes priority. Imperfection moments are the
                        // imperfect minus the first-order moments, and second-order moments are
                        // taken as stored. The method then returns at once, so the one-direction
                        // results are not read.
                        IResBiaxialBendingEc2 resBiaxialBendingEc2 = resSecondOrderEffect1.ResBiaxialBendingEc2;
                        if (resBiaxialBendingEc2 != null)
                        {
                            imperfections.MomentZ =
                                resSecondOrderEffect1.ResBiaxialBendingEc2.MomentImperfectZ -
                                resSecondOrderEffect1.ResBiaxialBendingEc2.MomentFirstOrderZ;
                            imperfections.MomentY =
                                resSecondOrderEffect1.ResBiaxialBendingEc2.MomentImperfectY -
                                resSecondOrderEffect1.ResBiaxialBendingEc2.MomentFirstOrderY;
                            secondOrder.MomentZ =
                                resSecondOrderEffect1.ResBiaxialBendingEc2.MomentSecondOrderZ;
                            secondOrder.MomentY =
                                resSecondOrderEffect1.ResBiaxialBendingEc2.MomentSecondOrderY;
                            return;
                        }


                        // Without biaxial bending, both one-direction results must exist. Each
                        // imperfection moment is the imperfection eccentricity times the negated
                        // normal force; eccentricity 0.02 with normal force -500 gives 10. Only
                        // the non-conformity of the Z direction is merged.
                        IResSecondOrderEffectOneDirEc2 resSecondOrderEffectOneDirEc2 =
                            resSecondOrderEffect1.ResSecondOrderEffectOneDirZ;
                        if (resSecondOrderEffectOneDirEc2 != null &&
                            resSecondOrderEffect1.ResSecondOrderEffectOneDirY != null)
                        {
                            imperfections.MomentZ =
                                (resSecondOrderEffect1.ResSecondOrderEffectOneDirZ as
                                    IResGeomImperfectionEc2OneDir).ImperfectionEccentricity *
                                -resSecondOrderEffect1.ResSecondOrderEffectOneDirZ.NormalForce;
                            secondOrder.MomentZ =
                                resSecondOrderEffect1.ResSecondOrderEffectOneDirZ.SecondOrderMoment;
                            imperfections.MomentY =
                                (resSecondOrderEffect1.ResSecondOrderEffectOneDirY as
                                    IResGeomImperfectionEc2OneDir).ImperfectionEccentricity *
                                -resSecondOrderEffect1.ResSecondOrderEffectOneDirY.NormalForce;
                            secondOrder.MomentY =
                                resSecondOrderEffect1.ResSecondOrderEffectOneDirY.SecondOrderMoment;
                            INonConformityInSection nonConformityInSection =
                                resSecondOrderEffect1.ResSecondOrderEffectOneDirZ.NonConformity;
                            MergeNonconformities(ref nonConformity, nonConformityInSection);
                        }

                        break;
                    }

                    break;
            }
        }


        /// <summary>
        /// Redistributes the imperfection moments of a result, and in one path also its
        /// second-order moments, according to the first-order internal force. It returns the result
        /// itself and, in some cases, a clone that keeps a different direction, so the caller gets
        /// one or two parameter sets. Most paths modify the passed result. If the second-order
        /// result or either one-direction part is missing, the result comes back unchanged.
        /// </summary>
        protected override IEnumerable<OverallCheckColumnsParams> RecalculateResultByFirstOrder(
            OverallCheckColumnsParams result, InternalForce internalForce)
        {
            List<OverallCheckColumnsParams> resColl = new List<OverallCheckColumnsParams>();
            // Both casts read the same property, so the Z and Y parts come from one object.
            ResSecondOrderEffectEc2 resSecondOrderEc21 =
                result.ResSecondOrderEffectEc2 as ResSecondOrderEffectEc2;
            ResSecondOrderEffectEc2 resSecondOrderEc22 = result.ResSecondOrderEffectEc2 as ResSecondOrderEffectEc2;
            if (resSecondOrderEc21 == null ||
                resSecondOrderEc21.ResSecondOrderEffectOneDirZ == null ||
                resSecondOrderEc22 == null ||
                resSecondOrderEc22.ResSecondOrderEffectOneDirY == null)
            {
                resColl.Add(result);
                return resColl;
            }

            // The first path needs a load factor that is not zero within 1e-9 and both initial
            // one-direction results. Otherwise control drops through to the second-order path
            // further down.
            if (!CI.Math.DoubleUtil.IsZero(resSecondOrderEc21.LoadFactor, 1E-09))
            {
                if (resSecondOrderEc21.InitialOneDirZ != null &&
                    resSecondOrderEc22.InitialOneDirY != null)
                {
                    double initialEccZ = resSecondOrderEc21.InitialOneDirZ.Eccentricity;
                    double initialEccY = resSecondOrderEc22.InitialOneDirY.Eccentricity;
                    // If both initial eccentricities are within 1e-5 of zero, there is nothing to
                    // redistribute and the result is returned as it is.
                    if (CI.Math.DoubleUtil.IsZero(initialEccZ, 1E-05)
                        &&
                        CI.Math.DoubleUtil.IsZero(initialEccY, 1E-05))
                    {
                        resColl.Add((result));
                        return resColl;
                    }

                    double slendernessZ = resSecondOrderEc21.InitialOneDirZ.Slenderness;
                    double slendernessY = resSecondOrderEc22.InitialOneDirY.Slenderness;
                    // scaledForce and imperf are both scaled by the negated load factor. cyPos
                    // flags a scaled My within 0.001 of zero, and cyNeg flags the same for Mz.
                    var scaledForce = internalForce * -resSecondOrderEc21.LoadFactor;
                    var cyPos = CI.Math.DoubleUtil.IsZero(scaledForce.MomentY, 0.001);
                    var cyNeg = CI.Math.DoubleUtil.IsZero(scaledForce.MomentZ, 0.001);
                    var imperf = result.ImperfectionMoments * -resSecondOrderEc21.LoadFactor;
                    // With neither first-order moment present, one result keeps a single
                    // direction: Z when the slendernesses agree within 0.001, and Y otherwise.
                    if (cyPos && cyNeg)
                    {
                        if (CI.Math.DoubleUtil.AreEqual(slendernessZ, slendernessY, 0.001))
                        {
                            imperf.MomentY = 0.0;
                        }
                        else
                        {
                            imperf.MomentZ = 0.0;
                        }

                        result.ImperfectionMoments = imperf * resSecondOrderEc21.LoadFactor;
                        resColl.Add(result);
                    }
                    else if (cyPos)
                    {
                        // My vanishes here. Equal slenderness gives one result that keeps only the
                        // Y imperfection. Otherwise the result keeps Y and a clone keeps Z, so two
                        // results are returned.
                        if (CI.Math.DoubleUtil.AreEqual(slendernessY, slendernessZ, 0.001))
                        {
                            imperf.MomentZ = 0.0;
                            result.ImperfectionMoments = imperf * resSecondOrderEc21.LoadFactor;
                            resColl.Add(result);
                        }
                        else
                        {
                            var newResult1 = result.Clone() as
                                OverallCheckColumnsParams;
                            // cloneImp is copied from imperf before Z is cleared, so the clone can
                            // still carry the Z moment.
                            var cloneImp = new InternalForce(imperf);
                            imperf.MomentZ = 0.0;
                            result.ImperfectionMoments = imperf * resSecondOrderEc21.LoadFactor;
                            resColl.Add(result);
                            cloneImp.MomentY = 0.0;
                            newResult1.ImperfectionMoments = cloneImp * resSecondOrderEc21.LoadFactor;
                            resColl.Add(newResult1);
                        }
                    }
                    else if (cyNeg)
                    {
                        // Mz vanishes here, the mirror of the case above. Equal slenderness keeps
                        // only Z. Otherwise the result keeps Z and a clone keeps Y.
                        if (CI.Math.DoubleUtil.AreEqual(slendernessZ, slendernessY, 0.001))
                        {
                            imperf.MomentY = 0.0;
                            result.ImperfectionMoments = imperf * resSecondOrderEc21.LoadFactor;
                            resColl.Add(result);
                        }
                        else
                        {
                            var newResult1 = result.Clone() as
                                OverallCheckColumnsParams;
                            var cloneImp = new InternalForce(imperf);
                            imperf.MomentY = 0.0;
                            result.ImperfectionMoments = imperf * resSecondOrderEc21.LoadFactor;
                            resColl.Add(result);
                            cloneImp.MomentZ = 0.0;
                            newResult1.ImperfectionMoments = cloneImp * resSecondOrderEc21.LoadFactor;
                            resColl.Add(newResult1);
                        }
                    }
                    else
                    {
                        // With both moments present, the clone and cloneImp are taken before the
                        // projection below changes imperf.
                        var newResult1 = result.Clone() as
                            OverallCheckColumnsParams;
                        var cloneImp = new InternalForce(imperf);
                        double absEccY = Math.Abs(initialEccY);
                        double absEccZ = Math.Abs(initialEccZ);
                        // The vector (|Mz|, |My|) lies in the first quadrant, so its angle to the
                        // x axis is between 0 and 90 degrees. AngleBetween returns degrees, hence
                        // the conversion to radians. The Y eccentricity is scaled by the cosine
                        // and the Z eccentricity by the sine, keeping their signs. Example:
                        // |Mz|=30 and |My|=40 give 53.13 degrees, so cos 0.6 and sin 0.8;
                        // eccentricities 0.02 for Y and -0.01 for Z become 0.012 and -0.008.
                        Vector forceDir = new Vector(Math.Abs(scaledForce.MomentZ), Math.Abs(scaledForce.MomentY));
                        double angle = CI.Math.MathUtils.DegreesToRadians(
                            Math.Abs(Vector.AngleBetween(new Vector(1.0, 0.0), forceDir)));
                        var xx = Math.Abs(absEccY * Math.Cos(angle));
                        var yy = Math.Abs(absEccZ * Math.Sin(angle));
                        double eccY = xx * Math.Sign(initialEccY);
                        double eccZ = yy * Math.Sign(initialEccZ);
                        // These projected moments are written to imperf, from which the stored
                        // imperfection is taken.
                        imperf.MomentY = eccY * -resSecondOrderEc22.ResSecondOrderEffectOneDirY.NormalForce;
                        imperf.MomentZ = eccZ * -resSecondOrderEc21.ResSecondOrderEffectOneDirZ.NormalForce;

                        result.ImperfectionMoments = imperf * resSecondOrderEc21.LoadFactor;
                        resColl.Add(result);

                        // The clone keeps a single direction, Z when the slendernesses agree
                        // within 0.001 and Y otherwise. The result and the clone together give two
                        // results.
                        if (CI.Math.DoubleUtil.AreEqual(slendernessZ, slendernessY, 0.001))
                        {
                            cloneImp.MomentY = 0.0;
                            newResult1.ImperfectionMoments = cloneImp * resSecondOrderEc21.LoadFactor;
                            resColl.Add(newResult1);
                        }
                        else
                        {
                            cloneImp.MomentZ = 0.0;
                            newResult1.ImperfectionMoments = cloneImp * resSecondOrderEc21.LoadFactor;
                            resColl.Add(newResult1);
                        }
                    }

                    return resColl;
                }
            }

            // The second path is reached when the load factor is zero or an initial one-direction
            // result is missing. splitSecondOrder holds only when second-order effects are
            // considered and the absolute second-order eccentricities of Z and Y agree within
            // 1e-4. Only then are second-order moments cleared or projected together with the
            // imperfections.
            var splitSecondOrder = resSecondOrderEc21.ConsiderSecondOrder && CI.Math.DoubleUtil.AreEqual(
                Math.Abs(resSecondOrderEc21.ResSecondOrderEffectOneDirZ.SecondOrderEccentricity),
                Math.Abs(resSecondOrderEc22.ResSecondOrderEffectOneDirY.SecondOrderEccentricity), 0.0001);
            double secondOrderEccZ = resSecondOrderEc21.ResSecondOrderEffectOneDirZ.Eccentricity;
            double secondOrderEccY = resSecondOrderEc22.ResSecondOrderEffectOneDirY.Eccentricity;
            // If the eccentricities of both one-direction second-order results are within 1e-5 of
            // zero, the result is returned unchanged.
            if (CI.Math.DoubleUtil.IsZero(secondOrderEccZ, 1E-05) && CI.Math.DoubleUtil.IsZero(secondOrderEccY, 1E-05))
            {
                resColl.Add(result);
                return resColl;
            }

            double secondOrderSlendernessZ = resSecondOrderEc21.ResSecondOrderEffectOneDirZ.Slenderness;
            double secondOrderSlendernessY = resSecondOrderEc22.ResSecondOrderEffectOneDirY.Slenderness;
            // In this path the unscaled first-order moments decide the case. Moments are cleared
            // by writing into the result's existing force objects.
            var noMomentY = CI.Math.DoubleUtil.IsZero(internalForce.MomentY, 0.001);
            var noMomentZ = CI.Math.DoubleUtil.IsZero(internalForce.MomentZ, 0.001);
            // With both moments vanishing, one result keeps Z when the slendernesses agree within
            // 0.001 and Y otherwise.
            if (noMomentY && noMomentZ)
            {
                if (CI.Math.DoubleUtil.AreEqual(secondOrderSlendernessZ, secondOrderSlendernessY, 0.001))
                {
                    result.ImperfectionMoments.MomentY = 0.0;
                    if (splitSecondOrder)
                    {
                        result.SecondOrderInternalForce.MomentY = 0.0;
                    }
                }
                else
                {
                    result.ImperfectionMoments.MomentZ = 0.0;
                    if (splitSecondOrder)
                    {
                        result.SecondOrderInternalForce.MomentZ = 0.0;
                    }
                }

                resColl.Add(result);
                return resColl;
            }

            // My vanishes here. Equal slenderness keeps only Y. Otherwise the result keeps Y and a
            // clone keeps Z, and second-order moments are cleared the same way when
            // splitSecondOrder holds.
            if (noMomentY)
            {
                if (CI.Math.DoubleUtil.AreEqual(secondOrderSlendernessY, secondOrderSlendernessZ, 0.001))
                {
                    result.ImperfectionMoments.MomentZ = 0.0;
                    if (splitSecondOrder)
                    {
                        result.SecondOrderInternalForce.MomentZ = 0.0;
                    }

                    resColl.Add(result);
                    return resColl;
                }
                else
                {
                    OverallCheckColumnsParams newResult2 = result.Clone() as OverallCheckColumnsParams;
                    result.ImperfectionMoments.MomentZ = 0.0;
                    if (splitSecondOrder)
                    {
                        result.SecondOrderInternalForce.MomentZ = 0.0;
                    }

                    resColl.Add(result);
                    newResult2.ImperfectionMoments.MomentY = 0.0;
                    if (splitSecondOrder)
                    {
                        newResult2.SecondOrderInternalForce.MomentY = 0.0;
                    }

                    resColl.Add(newResult2);
                    return resColl;
                }
            }

            // Mz vanishes here, the mirror of the case above. Equal slenderness keeps only Z.
            // Otherwise the result keeps Z and a clone keeps Y.
            if (noMomentZ)
            {
                if (CI.Math.DoubleUtil.AreEqual(secondOrderSlendernessZ, secondOrderSlendernessY, 0.001))
                {
                    result.ImperfectionMoments.MomentY = 0.0;
                    if (splitSecondOrder)
                    {
                        result.SecondOrderInternalForce.MomentY = 0.0;
                    }

                    resColl.Add(result);
                    return resColl;
                }
                else
                {
                    OverallCheckColumnsParams newResult3 = result.Clone() as OverallCheckColumnsParams;
                    result.ImperfectionMoments.MomentY = 0.0;
                    if (splitSecondOrder)
                    {
                        result.SecondOrderInternalForce.MomentY = 0.0;
                    }

                    resColl.Add(result);
                    newResult3.ImperfectionMoments.MomentZ = 0.0;
                    if (splitSecondOrder)
                    {
                        newResult3.SecondOrderInternalForce.MomentZ = 0.0;
                    }

                    resColl.Add(newResult3);
                    return resColl;
                }
            }

            // With both moments present, this uses the same angle projection as the first path,
            // but on the unscaled force and on the eccentricities of the one-direction
            // second-order results. Each imperfection moment is the projected eccentricity times
            // that axis's negated normal force. At |Mz| = |My| the angle is 45 degrees, so
            // eccentricity 0.01 with normal force -200 gives about 0.01 × 0.7071 × 200 = 1.41.
            OverallCheckColumnsParams newResult4 = result.Clone() as OverallCheckColumnsParams;
            double absSecondOrderEccY = Math.Abs(secondOrderEccY);
            double absSecondOrderEccZ = Math.Abs(secondOrderEccZ);
            Vector forceDir2 = new Vector(Math.Abs(internalForce.MomentZ), Math.Abs(internalForce.MomentY));
            double angle2 = CI.Math.MathUtils.DegreesToRadians(
                Math.Abs(Vector.AngleBetween(new Vector(1.0, 0.0), forceDir2)));
            double xx2 = Math.Abs(absSecondOrderEccY * Math.Cos(angle2));
            double yy2 = Math.Abs(absSecondOrderEccZ * Math.Sin(angle2));
            double eccY2 = xx2 * Math.Sign(secondOrderEccY);
            double eccZ2 = yy2 * Math.Sign(secondOrderEccZ);
            result.ImperfectionMoments.MomentY = eccY2 * -resSecondOrderEc22.ResSecondOrderEffectOneDirY.NormalForce;
            result.ImperfectionMoments.MomentZ = eccZ2 * -resSecondOrderEc21.ResSecondOrderEffectOneDirZ.NormalForce;
            // The second-order moments are projected on the same angle only when splitSecondOrder holds.
            if (splitSecondOrder)
            {
                double secondEccZ = resSecondOrderEc21.ResSecondOrderEffectOneDirZ.SecondOrderEccentricity;
                double secondEccY = resSecondOrderEc22.ResSecondOrderEffectOneDirY.SecondOrderEccentricity;
                double absSecondEccY = Math.Abs(secondEccY);
                double absSecondEccZ = Math.Abs(secondEccZ);
                double secondY = Math.Abs(absSecondEccY * Math.Cos(angle2));
                double secondZ = Math.Abs(absSecondEccZ * Math.Sin(angle2));
                double signedSecondY = secondY * Math.Sign(secondEccY);
                double signedSecondZ = secondZ * Math.Sign(secondEccZ);
                result.SecondOrderInternalForce.MomentY =
                    signedSecondY * -resSecondOrderEc22.ResSecondOrderEffectOneDirY.NormalForce;
                result.SecondOrderInternalForce.MomentZ =
                    signedSecondZ * -resSecondOrderEc21.ResSecondOrderEffectOneDirZ.NormalForce;
            }

            resColl.Add(result);

            // The one-direction clone is added only when second-order moments were not projected.
            // When splitSecondOrder holds, a single projected result is returned.
            if (!splitSecondOrder)
            {
                // The clone keeps Z when the slendernesses agree within 0.001 and Y otherwise.
                if (CI.Math.DoubleUtil.AreEqual(secondOrderSlendernessZ, secondOrderSlendernessY, 0.001))
                {
                    newResult4.ImperfectionMoments.MomentY = 0.0;
                    resColl.Add(newResult4);
                }
                else
                {
                    newResult4.ImperfectionMoments.MomentZ = 0.0;
                    resColl.Add(newResult4);
                }
            }

            return resColl;
        }

        /// <summary>
        /// Folds an optional non-conformity into the accumulated one. A null addition changes
        /// nothing, and a null accumulator simply takes the addition. Otherwise Merge's return
        /// value replaces the accumulator.
        /// </summary>
        private static void MergeNonconformities(ref INonConformityInSection nonConformity,
            INonConformityInSection iNonConformityInSection)
        {
            if (iNonConformityInSection != null)
                if (nonConformity == null)
                    nonConformity = iNonConformityInSection;
                else
                    nonConformity = nonConformity.Merge(iNonConformityInSection);
        }

        /// <summary>
        /// Items that are not ICombiInput count as ULS. Only combinations typed SLS return false.
        /// </summary>
        private static bool IsCombiItemUls(IModelItem mi)
        {
            if (mi is ICombiInput combiCrit)
                return combiCrit.TypeOfCombi != TypeOfCombi.SLS;
            return true;
        }

        /// <summary>
        /// Returns the Eurocode combination type only for a CombiDescription with Eurocode input.
        /// Anything else yields DesignValue, which GetResults sends to its default second-order
        /// branch.
        /// </summary>
        private static TypeOfCombi_EC GetCombiType(IModelItem mi)
        {
            if (mi is CombiDescription combiDescription && combiDescription.CombinationInput is ICombiInputEC input)
                return input.TypeOfCombi_EC;

            return TypeOfCombi_EC.DesignValue;
        }
    }
}
