/*
 * Holds the data types the prestress controller uses to tie each tendon end to a check section and
 * to work out anchorage (transmission length) results there. A TendonLptMap pairs a tendon result
 * with a map item for the beginning and one for the end. Each item carries the section, bar id,
 * tendon position and member location, plus Result slots that start empty and are set by callers.
 * BeginingResult and EndResult read that Result to get the prestress stress, pick the design
 * stress by steel material, and wrap both in an EC2 or SIA TendonLptResult. That result gives Lbpd
 * and builds anchorage zone data. TendonLptPositionItem and its comparer describe tendon-end
 * positions on design members, so that the same spot is seen as one entry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SyneLin.StructModel.Libraries.ConstructionStage;
using CI.GraphicModel.Results;
using SyneLin.Controls.Message;
using SyneLin.BasicTypes.Properties;
using GALVENO.BasicResults;
using CI.GraphicModel.Scene3D;
using Prestress.Service.DeadAnchorageCheck;
using CI.DataModel;
using SyneLin.StructModel.Integration;
using CI.GraphicModel.Scene2D;
using SyneLin.BasicTypes.Geometry2D;
using SyneLin.StructModel.Libraries.CrossSection.Prestress;
using GALVENO.Services.Concrete.ServicePoint;
using GALVENO.Concrete.SingleCheckProject;
using GALVENO.StructModel.Structure;
using GALVENO.StructModel.Loading;
using SyneLin.StructModel.Structure;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Libraries.Material.ECEN;
using GALVENO.Concrete.SingleCheckProject.Builder;
using GALVENO.StructModel.Libraries.Material.SIA;
using SyneLin.ConcreteBuilder;
using GALVENO.Services.Prestress;
using CI.BasicTypes.Presentation;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.Analysis;
using GALVENO.Annotations;
using SyneLin.BasicTypes.Geometry;
using CI.BasicTypes;
using GALVENO.Results;
using GALVENO.Services.Setup;
using GALVENO.Services.Setup.Concrete.Ec2;
using GALVENO.StructModel.Libraries.Material.SIA.SIANA;

namespace GALVENO.UI.Services.Prestress
{
    internal partial class RcsController
    {
        /// <summary>
        /// Binds one end of a tendon (Beginning tells which) to the check section, bar id, tendon
        /// position, member and position along that member. Only Result and Result2 can change
        /// after construction; the constructor sets both to null.
        /// </summary>
        internal class TendonLptMapItem
        {
            GALVENO.StructModel.Structure.ITendon tendon;
            bool beginning;
            GALVENO.Services.Concrete.ServicePoint.ISingleCheckSection section;
            int barId;
            TendonPosition tendonPosition;
            /// <summary>
            /// TendonLptMap reads this as either ILongTermLosses or IPlaneDeformation. While it is
            /// null, no result is produced for this end.
            /// </summary>
            object result;
            object result2;
            GALVENO.StructModel.Structure.IMember1D member;
            double memberPosition;

            public TendonLptMapItem(GALVENO.StructModel.Structure.ITendon tendon, bool beginning, GALVENO.Services.Concrete.ServicePoint.ISingleCheckSection section, int barId, TendonPosition tendonPosition, GALVENO.StructModel.Structure.IMember1D member, double memberPosition)
            {
                this.tendon = tendon;
                this.beginning = beginning;
                this.section = section;
                this.barId = barId;
                result = null;
                result2 = null;
                this.tendonPosition = tendonPosition;
                this.member = member;
                this.memberPosition = memberPosition;
            }

            public GALVENO.StructModel.Structure.ITendon Tendon
            {
                get { return tendon; }
            }

            public bool Beginning
            {
                get { return beginning; }
            }

            public GALVENO.Services.Concrete.ServicePoint.ISingleCheckSection Section
            {
                get { return section; }
            }

            public int BarId
            {
                get { return barId; }
            }

            public TendonPosition TendonPosition
            {
                get { return tendonPosition; }
            }

            public object Result
            {
                get { return result; }
                set { result = value; }
            }

            public object Result2
            {
                get { return result2; }
                set { result2 = value; }
            }

            public GALVENO.StructModel.Structure.IMember1D Member
            {
                get { return member; }
            }

            public double MemberPosition
            {
                get { return memberPosition; }
            }
        }

        /// <summary>
        /// Describes where one tendon end sits on a design member. The design member, member and
        /// position are kept together in one DesignMemberPosition built by the constructor.
        /// </summary>
        internal class TendonLptPositionItem
        {
            GALVENO.StructModel.Structure.ITendon tendon;
            bool beginning;
            DesignMemberPosition dmPosition;

            public TendonLptPositionItem(GALVENO.StructModel.Structure.ITendon tendon, bool beginning, CI.Common.CheckMember.IDesignMember designMember, GALVENO.StructModel.Structure.IMember1D member, double position)
            {
                this.tendon = tendon;
                this.beginning = beginning;
                dmPosition = new DesignMemberPosition(designMember, member, position);
            }

            /// <summary>
            /// Builds a fresh item for another tendon at the same spot with the same Beginning
            /// flag. The stored relative member position is passed back in as the constructor's
            /// position argument.
            /// </summary>
            public TendonLptPositionItem CloneForTendon(GALVENO.StructModel.Structure.ITendon tendon)
            {
                return new TendonLptPositionItem(tendon, beginning, dmPosition.DesignMember, dmPosition.Member, dmPosition.MemberPositionRelative);
            }

            public GALVENO.StructModel.Structure.ITendon Tendon
            {
                get { return tendon; }
            }

            public bool Beginning
            {
                get { return beginning; }
            }

            public SyneLin.ConcreteBuilder.DesignMemberPosition DMPosition
            {
                get { return dmPosition; }
            }
        }

        /// <summary>
        /// Treats two position items as equal when they refer to the same design member and the
        /// same member (reference comparison on the interfaces) and their relative positions differ
        /// by at most 1e-05. Tendon and Beginning are ignored, so ends of different tendons at one
        /// spot count as duplicates.
        /// </summary>
        internal class TendonLptPositionItemComparer : IEqualityComparer<TendonLptPositionItem>
        {
            public TendonLptPositionItemComparer()
            {
            }

            public bool Equals(TendonLptPositionItem x, TendonLptPositionItem y)
            {
                if (x.DMPosition.DesignMember == y.DMPosition.DesignMember && x.DMPosition.Member == y.DMPosition.Member && GALVENO.Extension.IsEqual(x.DMPosition.MemberPositionRelative, y.DMPosition.MemberPositionRelative, 1e-05))
                    return true;
                return false;
            }

            /// <summary>
            /// Position is left out of the hash because Equals compares it with a tolerance. Values
            /// such as 0.300000 and 0.300004 are equal, so they must hash alike. A null design
            /// member or member adds 0 to the XOR.
            /// </summary>
            public int GetHashCode(TendonLptPositionItem x)
            {
                int designMemberHash = x.DMPosition.DesignMember != null ? x.DMPosition.DesignMember.GetHashCode() : 0;
                int memberHash = x.DMPosition.Member != null ? x.DMPosition.Member.GetHashCode() : 0;
                return designMemberHash ^ memberHash;
            }
        }

        /// <summary>
        /// Base for code-specific anchorage results. It wraps a transmission length together with
        /// the stress in the tendon (sigmapm), the design stress (sigmapd) and X, the distance of
        /// the checked point from the anchored tendon end. Lpt comes straight from the wrapped
        /// length.
        /// </summary>
        internal abstract class TendonLptResult
        {
            protected GALVENO.Services.Prestress.ITransmissionLength lptResult;
            double sigmapm;
            double sigmapd;
            double x;

            public double Lpt
            {
                get { return lptResult.Length; }
            }

            public double X
            {
                get { return x; }
            }

            public double Sigmapm
            {
                get { return sigmapm; }
            }

            public double Sigmapd
            {
                get { return sigmapd; }
            }

            public abstract double Lbpd
            {
                get;
            }

            /// <summary>
            /// True when the point lies within the design anchorage length measured from this end,
            /// with a 1e-10 tolerance. For example, X = 0.5 and Lbpd = 0.8 give true, while X = 0.9
            /// gives false.
            /// </summary>
            public bool IsOnLbpd
            {
                get
                {
                    return GALVENO.Extension.IsLesserOrEqual(X, Lbpd, 1e-10);
                }
            }

            public abstract GALVENO.Concrete.SingleCheckProject.AnchorageZoneData CreateData(double sigma);

            public TendonLptResult(GALVENO.Services.Prestress.ITransmissionLength lptResult, double sigmapm, double sigmapd, double x)
            {
                this.lptResult = lptResult;
                this.sigmapm = sigmapm;
                this.sigmapd = sigmapd;
                this.x = x;
            }
        }

        /// <summary>
        /// EC2 variant. Every member beyond Lpt casts the wrapped length to TransmissionLengthEc2,
        /// so it must be built with that type.
        /// </summary>
        internal class TendonLptResultEc2 : TendonLptResult
        {
            public TendonLptResultEc2(GALVENO.Services.Prestress.ITransmissionLength lptResult, double sigmapm, double sigmapd, double x)
                : base(lptResult, sigmapm, sigmapd, x)
            {
            }

            public double Lpt1
            {
                get
                { return (lptResult as GALVENO.Services.Prestress.TransmissionLengthEc2).Lpt1; }
            }

            public virtual double Lpt2
            {
                get { return (lptResult as GALVENO.Services.Prestress.TransmissionLengthEc2).Lpt2; }
            }

            public override double Lbpd
            {
                get
                {
                    GALVENO.Services.Prestress.TransmissionLengthEc2 l = lptResult as GALVENO.Services.Prestress.TransmissionLengthEc2;
                    // Lbpd = Lpt2 + Alpha2·Diameter·(Sigmapd − Sigmapm)/Fbpd. For example, Lpt2
                    // 0.6, Alpha2 0.2, Diameter 0.015, stresses 1300 and 1000 and Fbpd 3 give 0.6
                    // + 0.3 = 0.9. Lpt2 is virtual, so a subclass override changes Lbpd too.
                    return this.Lpt2 + l.Alpha2 * l.Diameter * (Sigmapd - Sigmapm) / l.Fbpd;
                }
            }

            public override GALVENO.Concrete.SingleCheckProject.AnchorageZoneData CreateData(double sigma)
            {
                GALVENO.Services.Prestress.TransmissionLengthEc2 t = lptResult as GALVENO.Services.Prestress.TransmissionLengthEc2;
                // The caller's sigma becomes Sigmapi, and the bar diameter is passed as Fi. Lpt,
                // Sigmapm and Sigmapd come from this result.
                return new GALVENO.Concrete.SingleCheckProject.AnchorageZoneDataEc2() { Lpt = Lpt, Sigmapm = Sigmapm, Sigmapd = Sigmapd, Sigmapi = sigma, Fbpd = t.Fbpd, Alpha2 = t.Alpha2, Fi = t.Diameter };
            }
        }

        /// <summary>
        /// DIN variant that can replace Lpt2 with a given length lr when the zone is cracked. With
        /// the defaults (lr NaN, not cracked) it behaves exactly like the EC2 base.
        /// </summary>
        [Obsolete]
        internal class TendonLptResultEc2_DIN : TendonLptResultEc2
        {
            double lr;
            bool cracked;

            public TendonLptResultEc2_DIN(GALVENO.Services.Prestress.ITransmissionLength lptResult, double sigmapm, double sigmapd, double x, double lr = double.NaN, bool cracked = false)
                : base(lptResult, sigmapm, sigmapd, x)
            {
                this.lr = lr;
                this.cracked = cracked;
            }

            public double Lr
            {
                get { return lr; }
            }

            public bool Cracked
            {
                get { return cracked; }
            }

            /// <summary>
            /// Lpt2 uses lr only when cracked is set and lr is a number. Because Lbpd reads
            /// this.Lpt2, the replacement also feeds into Lbpd.
            /// </summary>
            public override double Lpt2
            {
                get
                {
                    if (cracked && !double.IsNaN(lr))
                        return lr;
                    return base.Lpt2;
                }
            }
        }

        /// <summary>
        /// SIA variant. Its members cast the wrapped length to TransmissionLengthSIA, so it must be
        /// built with that type.
        /// </summary>
        internal class TendonLptResultSIA : TendonLptResult
        {
            public TendonLptResultSIA(GALVENO.Services.Prestress.ITransmissionLength lptResult, double sigmapm, double sigmapd, double x)
                : base(lptResult, sigmapm, sigmapd, x)
            {
            }

            public override double Lbpd
            {
                get
                {
                    GALVENO.Services.Prestress.TransmissionLengthSIA t = lptResult as GALVENO.Services.Prestress.TransmissionLengthSIA;
                    // Lbpd = 1.5·(Lpt + √Ap·(Sigmapd − Sigmapm)/(4·Fbd)). For example, Lpt 0.5, Ap
                    // 0.0001, stresses 1300 and 1000 and Fbd 3 give 1.5·(0.5 + 0.01·300/12) =
                    // 1.5·0.75 = 1.125.
                    return 1.5 * (this.Lpt + Math.Sqrt(t.Ap) * (Sigmapd - Sigmapm) / (4.0 * t.Fbd));
                }
            }

            public override GALVENO.Concrete.SingleCheckProject.AnchorageZoneData CreateData(double sigma)
            {
                GALVENO.Services.Prestress.TransmissionLengthSIA t = lptResult as GALVENO.Services.Prestress.TransmissionLengthSIA;
                // The SIA data stores the transmission length as Lbd0 and the caller's sigma as
                // Sigmap0.
                return new GALVENO.Concrete.SingleCheckProject.AnchorageZoneDataSIA() { Lbd0 = Lpt, Sigmapm = Sigmapm, Sigmapd = Sigmapd, Sigmap0 = sigma, Fbd = t.Fbd, Ap = t.Ap };
            }
        }

        /// <summary>
        /// Links one tendon's result to the map items at its two ends. Either end item may be null
        /// or replaced through the setters, and the matching *Result method then returns null.
        /// </summary>
        internal class TendonLptMap
        {
            GALVENO.Services.Prestress.ITendonResult tendonResult;
            TendonLptMapItem begining;
            TendonLptMapItem end;

            public TendonLptMap(GALVENO.Services.Prestress.ITendonResult tendonResult, TendonLptMapItem begining, TendonLptMapItem end)
            {
                this.tendonResult = tendonResult;
                this.begining = begining;
                this.end = end;
            }

            public GALVENO.Services.Prestress.ITendonResult TendonResult
            {
                get { return tendonResult; }
            }

            public TendonLptMapItem Begining
            {
                get { return begining; }
                set { begining = value; }
            }

            public TendonLptMapItem End
            {
                get { return end; }
                set { end = value; }
            }

            /// <summary>
            /// Returns null when there is no beginning item, its Result is unset, losses data is
            /// missing, or the material is neither ECEN nor SIA prestressing steel. Otherwise it
            /// pairs the transmission length at the tendon start with the current and design
            /// stresses, taking tndPosition directly as the distance from that start.
            /// </summary>
            public TendonLptResult BeginingResult(GALVENO.Services.Setup.ICalculationSetup concreteSetup, double tndPosition, double time)
            {
                if (begining == null || begining.Result == null)
                    return null;

                // Stays 0 when Result is neither long-term losses nor a plane deformation; a
                // result object is still returned in that case.
                double sigmapm = 0;

                if (begining.Result is GALVENO.Services.Prestress.ILongTermLosses)
                {
                    GALVENO.Services.Prestress.ILongTermLosses ltl = begining.Result as GALVENO.Services.Prestress.ILongTermLosses;
                    if (ltl.LossesAges == null)
                        return null;
                    ILongTermLossesAge la = null;
                    // Positive infinity picks the last loss age after sorting by Time. Any other
                    // time must match an age within 0.001, otherwise the method returns null.
                    if (double.IsPositiveInfinity(time))
                        la = ltl.LossesAges.OrderBy(la2 => la2.Time).LastOrDefault();
                    else
                        la = ltl.LossesAges.FirstOrDefault(la1 => GALVENO.Extension.IsEqual(la1.Time, time, 0.001));
                    if (la == null)
                        return null;
                    // The stress at that age is the stress after transfer plus the total from that
                    // loss age.
                    sigmapm = begining.TendonPosition.Losses.SigmaTransfer + la.SigmaTot;
                }
                else if (begining.Result is IPlaneDeformation)
                {
                    // With a plane deformation, the strain EpsX is used as the sigmapm value.
                    sigmapm = (begining.Result as IPlaneDeformation).EpsX;
                }

                double positionAbs = tndPosition;

                // The steel material picks the code. ECEN steel gives an EC2 result with fpd from
                // the partial factor; SIA steel gives an SIA result with its Fpd.
                if (tendonResult.Tendon.Material is GALVENO.StructModel.Libraries.Material.ECEN.IMatPrestressSteelECEN)
                {
                    GALVENO.StructModel.Libraries.Material.ECEN.IMatPrestressSteelECEN matSteel = tendonResult.Tendon.Material as GALVENO.StructModel.Libraries.Material.ECEN.IMatPrestressSteelECEN;
                    // Stays 1.0 when the setup is not an IConcSetupECEN, so fpd is then computed
                    // without a factor from the setup.
                    double gammaSP = 1.0d;
                    var concSetupECEN = concreteSetup as GALVENO.Services.Setup.Concrete.Ec2.IConcSetupECEN;
                    if (concSetupECEN != null)
                    {
                        gammaSP = concSetupECEN.NA_2_4_2_4_1_gammaSP(GALVENO.Analysis.CombinationType.LoadCoefficientPrestressImp2NoPermanent);
                    }
                    double sigmapd = matSteel.CalcFpd(gammaSP);
                    return new TendonLptResultEc2(tendonResult.TransmissionLengthBegin, sigmapm, sigmapd, positionAbs);
                }
                else if (tendonResult.Tendon.Material is GALVENO.StructModel.Libraries.Material.SIA.IMatPrestressSteelSIA)
                {
                    double sigmapd = (tendonResult.Tendon.Material as GALVENO.StructModel.Libraries.Material.SIA.IMatPrestressSteelSIA).Fpd;
                    return new TendonLptResultSIA(tendonResult.TransmissionLengthBegin, sigmapm, sigmapd, positionAbs);
                }

                return null;
            }

            /// <summary>
            /// Same steps as BeginingResult, but it reads the End item and uses the transmission
            /// length at the tendon end.
            /// </summary>
            public TendonLptResult EndResult(GALVENO.Services.Setup.ICalculationSetup concreteSetup, double tndPosition, double time)
            {
                if (end == null || end.Result == null)
                    return null;

                double sigmapm = 0;

                if (end.Result is GALVENO.Services.Prestress.ILongTermLosses)
                {
                    GALVENO.Services.Prestress.ILongTermLosses ltl = end.Result as GALVENO.Services.Prestress.ILongTermLosses;
                    if (ltl.LossesAges == null)
                        return null;
                    ILongTermLossesAge la = null;
                    if (double.IsPositiveInfinity(time))
                        la = ltl.LossesAges.OrderBy(la2 => la2.Time).LastOrDefault();
                    else
                        la = ltl.LossesAges.FirstOrDefault(la1 => GALVENO.Extension.IsEqual(la1.Time, time, 0.001));
                    if (la == null)
                        return null;
                    sigmapm = end.TendonPosition.Losses.SigmaTransfer + la.SigmaTot;
                }
                else if (end.Result is IPlaneDeformation)
                {
                    sigmapm = (end.Result as IPlaneDeformation).EpsX;
                }

                // The distance is measured back from the far end. For example, TotalLength 30 and
                // tndPosition 29.2 give X = 0.8.
                double positionAbs = tendonResult.TotalLength - tndPosition;

                if (tendonResult.Tendon.Material is GALVENO.StructModel.Libraries.Material.ECEN.IMatPrestressSteelECEN)
                {
                    GALVENO.StructModel.Libraries.Material.ECEN.IMatPrestressSteelECEN matSteel = tendonResult.Tendon.Material as GALVENO.StructModel.Libraries.Material.ECEN.IMatPrestressSteelECEN;
                    double gammaSP = 1.0d;
                    var concSetupECEN = concreteSetup as GALVENO.Services.Setup.Concrete.Ec2.IConcSetupECEN;
                    if (concSetupECEN != null)
                    {
                        gammaSP = concSetupECEN.NA_2_4_2_4_1_gammaSP(GALVENO.Analysis.CombinationType.LoadCoefficientPrestressImp2NoPermanent);
                    }
                    double sigmapd = matSteel.CalcFpd(gammaSP);
                    return new TendonLptResultEc2(tendonResult.TransmissionLengthEnd, sigmapm, sigmapd, positionAbs);
                }
                else if (tendonResult.Tendon.Material is GALVENO.StructModel.Libraries.Material.SIA.IMatPrestressSteelSIA)
                {
                    double sigmapd = (tendonResult.Tendon.Material as GALVENO.StructModel.Libraries.Material.SIA.IMatPrestressSteelSIA).Fpd;
                    return new TendonLptResultSIA(tendonResult.TransmissionLengthEnd, sigmapm, sigmapd, positionAbs);
                }

                return null;
            }
        }

        /// <summary>
        /// Holds whether a DIN transmission zone is cracked and the cracked length. Both values can
        /// be changed after construction.
        /// </summary>
        private class TransmissionZoneDIN
        {
            bool cracked;
            double crackedLength;

            public TransmissionZoneDIN(bool cracked, double crackedLength)
            {
                this.cracked = cracked;
                this.crackedLength = crackedLength;
            }

            public bool Cracked
            {
                get { return cracked; }
                set { cracked = value; }
            }

            public double CrackedLength
            {
                get { return crackedLength; }
                set { crackedLength = value; }
            }
        }

        /// <summary>
        /// Groups what belongs to one check section: bar id to tendon, tendon to a construction
        /// stage with a number, and tendon to its TendonPosition. These are public fields with no
        /// initializer, so each stays null until assigned.
        /// </summary>
        internal class SectionsTendonBars
        {
            public GALVENO.Services.Concrete.ServicePoint.ISingleCheckSection Section;
            public IDictionary<int, GALVENO.StructModel.Structure.ITendon> MapBarTendon;
            public IDictionary<GALVENO.StructModel.Structure.ITendon, Tuple<IConstructionStage, double>> MapTendonLocalAxis;
            public IDictionary<GALVENO.StructModel.Structure.ITendon, TendonPosition> MapTendonPositions;
        }
    }
}
