/*
 * Builds the 1D bush element that stands for a bolt in the connection analysis model.
 * CreateBushForConnector derives an effective length and axial stiffness from the connector's bolt
 * data. It then calls ApplyBushStiffness to set moduli from a slip factor, a stiffness ratio and
 * an area integrator computed by codeBridge. Finally, any stored bolt results overwrite those
 * values. Several properties are set more than once, so the order of calls decides which value the
 * element keeps, and the IPBush21 overload repeats the IPBush20 arithmetic for the other element
 * interface.
 */
using AnalysisModel;
using GALVENO;
using CI.Common;
using CI.Geometry3D;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using SyneLin.ConnectionCalculator.CrossSections;
using SyneLin.MprlModel.DataContract;
using PrideZa.Diagnostics;
using System;
using System.Linq;
using System.Runtime.CompilerServices;

namespace AnalysisModelCreator
{
    /// <summary>
    /// Implements 3D dispatch subroutines used by all structural analysis methods/algorithms.
    /// </summary>
    public partial class ConnectionAnalysisDispatch : StructuralAnalysisDispatch
    {
        #region Private methods
        /// <summary>
        /// Divides the area integrator by X times (1 - poissonRatio*(1 -
        /// shearAreaReductionFactor)). For example, X = 2 with poissonRatio 0.3 and factor 0.5
        /// gives a divisor of 1.7, so an integrator of 3.4 yields m_iArea 2, Young modulus 4 and
        /// shear area reduction factor 1. A zero divisor gives infinity or NaN in double arithmetic
        /// rather than an exception.
        /// </summary>
        private void ApplyBushStiffness(IPBush20 pBush, double poissonRatio, double shearAreaReductionFactor, double areaIntegrator)
        {
            double X = pBush.CrossSectionalArea;
            double m_iArea = areaIntegrator / (X * (poissonRatio * shearAreaReductionFactor - poissonRatio + 1));
            pBush.SetYoungModulus(X * m_iArea);
            pBush.SetShearModulus(pBush.CrossSectionalArea * poissonRatio);
            // Thickness comes from the shared mesh setup, not from any property of the bush.
            pBush.SetTheoreticalThickness(meshSetup.CurveLengthForStretch);
            pBush.SetShearAreaReductionFactor(m_iArea * shearAreaReductionFactor);
            // Callers may overwrite this value; CreateBushForConnector replaces it with 1000.0
            // right after the call.
            pBush.SetLinearPoissonsRatio(1e30);
        }

        /// <summary>
        /// Puts area integrator, material and theoretic thickness.
        /// </summary>
        private void ApplyBushStiffness(IPBush21 pBush, double poissonRatio, double shearAreaReductionFactor, double areaIntegrator)
        {
            double X = pBush.CrossSectionalArea;
            double m_iArea = areaIntegrator / (X * (poissonRatio * shearAreaReductionFactor - poissonRatio + 1));
            pBush.SetYoungModulus(X * m_iArea);
            pBush.SetShearModulus(pBush.CrossSectionalArea * poissonRatio);
            pBush.SetTheoreticalThickness(meshSetup.CurveLengthForStretch);
            pBush.SetShearAreaReductionFactor(m_iArea * shearAreaReductionFactor);
            pBush.SetLinearPoissonsRatio(1e30);
        }

        /// <summary>
        /// Creates 1D element model representing a bolt.
        /// </summary>
        /// <param name="lineNr">
        /// Line number used as an identifier of the new element in the analysis model.
        /// </param>
        /// <param name="connector">
        /// Connector describing the bolt.
        /// </param>
        /// <param name="anchorGridBottom">
        /// Anchor grid part on the no-load direction size.
        /// </param>
        /// <param name="isUnusedBolt">
        /// The bolt is not used in the transmission of the loading.
        /// </param>
        /// <param name="M">
        /// Value added to the effective length of the bolt.
        /// </param>
        /// <param name="NFixed">
        /// Tension load on a bolt.
        /// </param>
        /// <returns>
        /// Line object of the 1D finite element representing the bolt.
        /// </returns>
        /// <precond>
        /// Connector won't be null.
        /// </precond>
        /// <postcond>
        /// Returned object won't be null.
        /// </postcond>
        /// <purity>
        /// Procedures / unknown.
        /// </purity>
        /// <globalvars>
        /// Reads: codeBridge, meshSetup.
        /// </globalvars>
        private IPBush20 CreateBushForConnector(int lineNr, IConnector connector, IAnchorGrid anchorGridBottom, bool isUnusedBolt, double M, double NFixed, double kGap)
        {
            var boltData = connector.BoltData;

            var iX = boltData.GrossArea;
            var iAvert = boltData.GrossAreaHeadNut;

            double iW = boltData.SecondMomentOfArea;

            // For example, effective length 0.02 with a mesh factor of 1, diameter 0.016, M 0 and
            // a nut of 0.013 gives 0.02 + 0.008 + 0 + 0.013 = 0.041.
            double iL = boltData.EffectiveLength * meshSetup.UxForMeshCreation + boltData.Diameter * 0.5 + M + boltData.NutThickness;

            if (anchorGridBottom.Contact != null)
            {
                if (anchorGridBottom.Contact.ContactType == BasePlateContactType.Grouting ||
                    anchorGridBottom.Contact.ContactType == BasePlateContactType.UseUpliftRestraint)
                {
                    // Grouting or uplift-restraint contact lengthens the bolt by the contact
                    // thickness; other contact types and a null contact leave the length
                    // unchanged.
                    iL += anchorGridBottom.Contact.Thickness;
                }
            }

            // Lengths under 1e-3, including zero or negative results, are replaced by 0.1 so that
            // the E*A/L division below stays finite.
            if (iL < 1.0e-3)
            {
                iL = 0.1;
            }

            double iE;
            IPBush20 pBush;
            const double K = 1e-8;

            // A gross area below 1e-8 is treated as absent: area, head-nut area and second moment
            // are replaced, with the area built from a 0.014 diameter as π·0.014² ≈ 6.16e-4.
            if (iX < K)
            {
                double Diameter = 0.014; // http://www.ocel-info.cz/inovatika/uploads/stat_vypocty/KK/27_Pruzne_deformacni_charakteristiky.pdf
                iX = Math.PI * Diameter * Diameter;
                iAvert = iX;
                iW = 0.8e9;
            }

            //http://www.ocel-info.cz/inovatika/uploads/stat_vypocty/KK/27_Pruzne_deformacni_charakteristiky.pdf
            iE = 2.1e11;  // YoungModulus

            pBush = new PBush20();
            // Axial stiffness is E·A/L; with the replaced area and L = 0.1 this gives 2.1e11 ·
            // 6.16e-4 / 0.1 ≈ 1.29e9.
            pBush.SetAxialStiffness(iE * iX / iL);
            pBush.SetShearStiffness(pBush.CrossSectionalArea * 0.001);

            // For a bolt that carries no load, the shear stiffness just set is replaced by a value
            // computed from modulus, effective length, second moment, tension and M.
            if (isUnusedBolt)
            {
                double effectiveLength = boltData.EffectiveLength;
                pBush.SetShearStiffness(CreateBushCrossSectional.ComputeBoltDiameter(iE, effectiveLength, iW, NFixed, M));
            }

            double slipFactor = CalculateSlipFactor(connector);
            double stiffnessRatio = CalculateStiffnessRatio(connector);
            var boltCalculationData = CreateBoltData(connector, anchorGridBottom, true, false);
            double areaIntegrator = codeBridge.CalculateAreaIntegrator(boltCalculationData);
            // The slip factor and stiffness ratio fill the poissonRatio and
            // shearAreaReductionFactor parameters of ApplyBushStiffness.
            ApplyBushStiffness(pBush, slipFactor, stiffnessRatio, areaIntegrator);

            // The integrator has already been consumed inside ApplyBushStiffness; the element's
            // own stored value is cleared afterwards.
            pBush.SetAreaIntegrator(0.0);
            pBush.SetTorsionalConstant(pBush.CrossSectionalArea * 1.0e-5);
            pBush.SetCrossSectionMomentOfInertia(iW * iAvert);
            pBush.SetCrossRotationalAreaRatio(pBush.CrossSectionalArea * 0.01);
            pBush.SetMinMaxAreaIndex(lineNr);
            // Overwrites the 1e30 that ApplyBushStiffness set just before.
            pBush.SetLinearPoissonsRatio(1000.0);

            // When stored results exist and are non-empty, they override the axial stiffness,
            // moduli and shear area reduction factor computed above.
            if (boltData.Results != null)
            {
                if (boltData.Results.Any())
                {
                    var axialStiffness = boltData.Results.FirstOrDefault(MatchesDescriptorKind1567);
                    var shearModulus = boltData.Results.FirstOrDefault(MatchesDescriptorKind1572);
                    var youngModulus = boltData.Results.FirstOrDefault(MatchesDescriptorKind1579);
                    var shearAreaReductionFactor = boltData.Results.FirstOrDefault(MatchesDescriptorKind1586);

                    pBush.SetAxialStiffness((double)axialStiffness.Value);
                    pBush.SetShearModulus((double)shearModulus.Value);
                    pBush.SetYoungModulus((double)youngModulus.Value);
                    pBush.SetShearAreaReductionFactor((double)shearAreaReductionFactor.Value);
                    pBush.SetTorsionalConstant(pBush.CrossSectionalArea * 1.0e-5);

                    var NCore = boltData.Results.FirstOrDefault(MatchesDescriptorKind1593);
                    var kslip = boltData.Results.FirstOrDefault(MatchesDescriptorKind1598);
                    var kplast = boltData.Results.FirstOrDefault(MatchesDescriptorKind1605);
                    var ksus = boltData.Results.FirstOrDefault(MatchesDescriptorKind1612);

                    // Shear stiffness, cross rotational ratio, moment of inertia and linear ratio
                    // are replaced only when this value is a number above 1.0. NaN or, say, 0.8
                    // keeps the earlier values.
                    double dNCore = (double)NCore.Value;
                    if (!double.IsNaN(dNCore) && dNCore > 1.0)
                    {
                        pBush.SetShearStiffness(dNCore);
                        pBush.SetCrossRotationalAreaRatio((double)kslip.Value);
                        pBush.SetCrossSectionMomentOfInertia((double)kplast.Value);
                        pBush.SetLinearPoissonsRatio((double)ksus.Value);
                    }
                }
            }
            return pBush;
        }
        #endregion
    }
}
