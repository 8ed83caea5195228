/*
 * Turns a cross-section's unit stress results into one chosen stress quantity for a given set of
 * internal forces. Calculate first indexes the result mesh nodes by ID. It then groups the
 * section's components by material type and thickness, fetches six unit face-result sets for each
 * group, and evaluates the chosen quantity at the four nodes of every face while tracking an
 * overall minimum and maximum. Finally it evaluates the same quantity once for each fibre of the
 * section. The four quantity helpers all pass their inputs through Common.CalculateStresses and
 * differ only in which part of the result they return.
 */
using CI.Geometry3D;
using CI.GraphicModel.Mesh;
using GALVENO.Services.Common;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Libraries.CrossSection.Fibres;
using System;
using System.Collections.Generic;
using System.Linq;
using CssModeler.Service.Check.CheckResults;
using CssModeler.Data;
using AnalysisModel;

namespace CssModeler.Service.Check.Calculator
{
    /// <summary>
    /// Every field is rebuilt or reset by each Calculate call, so the properties reflect only the
    /// latest call, and concurrent calls on one instance would overwrite each other's state.
    /// </summary>
    public class VonMisesStressCalculator
    {
        /// <summary>
        /// One entry per component group: the mesh faces of that group, paired with the computed
        /// four-node values keyed by the same keys as the group's SXX face results.
        /// </summary>
        private IList<Tuple<IList<IAnalysisElemBase>, IDictionary<int, ElementValuesBase>>> componentResults;
        /// <summary>
        /// Result mesh nodes keyed by node ID; rebuilt from the results object at the start of each
        /// Calculate call.
        /// </summary>
        private IDictionary<int, IPoint3D> nodes;
        /// <summary>
        /// One value per section fibre, keyed by the fibre's 1-based position in the section's
        /// fibre list.
        /// </summary>
        private IDictionary<int, double> fibreResults;

        /// <summary>
        /// Start at the opposite infinities so that the first real value compared replaces each
        /// bound.
        /// </summary>
        private double min = double.PositiveInfinity;
        private double max = double.NegativeInfinity;
        /// <summary>
        /// -1 marks that no element has been recorded yet for the bound.
        /// </summary>
        private int minElemId = -1;
        private int maxElemId = -1;

        public VonMisesStressCalculator()
        {
        }

        /// <summary>
        /// Null until Calculate has run at least once.
        /// </summary>
        public IList<Tuple<IList<IAnalysisElemBase>, IDictionary<int, ElementValuesBase>>> ComponentResults
        {
            get
            {
                return componentResults;
            }
        }

        public IDictionary<int, IPoint3D> Nodes
        {
            get
            {
                return nodes;
            }
        }

        /// <summary>
        /// Positive infinity, and MinElemID -1, until a Calculate call records a value.
        /// </summary>
        public double Min
        {
            get
            {
                return min;
            }
        }

        /// <summary>
        /// Negative infinity, and MaxElemID -1, until a Calculate call records a value.
        /// </summary>
        public double Max
        {
            get
            {
                return max;
            }
        }

        public int MinElemID
        {
            get
            {
                return minElemId;
            }
        }

        public int MaxElemID
        {
            get
            {
                return maxElemId;
            }
        }

        /// <summary>
        /// Empty after a Calculate call on a section whose fibre list is null; null before any
        /// call.
        /// </summary>
        public IDictionary<int, double> FibreResults
        {
            get
            {
                return fibreResults;
            }
        }

        /// <summary>
        /// The nine force arguments are applied unchanged to every face node and every fibre. Only
        /// resType decides which quantity is stored. Both the face values and the fibre values are
        /// computed from the same unit stresses and the same forces.
        /// </summary>
        public void Calculate(ICrossSection css, CssModellerResultType resType, double N, double Mu, double Mv, double Mx, double Vu, double Vv, double Bw, double Tw, ICrossSectionFResults results)
        {
            // ToDictionary throws if two nodes share an ID, so the results object must supply
            // unique node IDs.
            nodes = results.GetNodes().ToDictionary(i => i.ID, i => i);

            IDictionary<int, ElementValuesBase> resIXX, resIXY, resIYY, resTXZ, resTYZ;
            // Reset the bounds so that values from an earlier call cannot leak into this one.
            this.min = double.PositiveInfinity;
            this.max = double.NegativeInfinity;
            this.minElemId = -1;
            this.maxElemId = -1;
            // Capacity is the component count, an upper bound, since grouping can only merge
            // components.
            componentResults = new List<Tuple<IList<IAnalysisElemBase>, IDictionary<int, ElementValuesBase>>>(css.GetComponents().Count);
            // The group key is the material TypeID followed by the thickness text, e.g. TypeID 1
            // and thickness 0.01 give "10.01". Components share a group, and therefore a single
            // request for faces and results, only when these strings match.
            foreach (var pi in css.GetComponents().GroupBy(c => { var ci = c.GetMaterial().TypeID; var cti = c.GetThickness(); return ci + cti.ToString(); }))
            {
                var regions = pi.Select(c => c.GetShape());
                // Each of the following requests uses the same shape set, so the returned
                // dictionaries are expected to share their keys.
                IList<IAnalysisElemBase> faces = results.GetComponentFaces(regions);
                // The SXX set drives the loop below; its keys decide which faces receive values.
                IDictionary<int, ElementValuesBase> resNx = results.GetFaceResults(regions, StressResultType.SXX, 0d);
                resIXX = results.GetFaceResults(regions, StressResultType.IXX, 0d);
                resIXY = results.GetFaceResults(regions, StressResultType.IXY, 0d);
                resIYY = results.GetFaceResults(regions, StressResultType.IYY, 0d);
                resTXZ = results.GetFaceResults(regions, StressResultType.TXZ, 0d);
                resTYZ = results.GetFaceResults(regions, StressResultType.TYZ, 0d);
                IDictionary<int, ElementValuesBase> res = new Dictionary<int, ElementValuesBase>(resNx.Count);
                // The other five dictionaries are read with the indexer, so a key present in the
                // SXX set but missing from any of them throws KeyNotFoundException.
                foreach (var itNx in resNx)
                {
                    ElementValuesBase noResNx = itNx.Value;
                    ElementValuesBase noResIXX = resIXX[itNx.Key];
                    ElementValuesBase noResIXY = resIXY[itNx.Key];
                    ElementValuesBase noResIYY = resIYY[itNx.Key];
                    ElementValuesBase noResTXZ = resTXZ[itNx.Key];
                    ElementValuesBase noResTYZ = resTYZ[itNx.Key];
                    // The four node slots are first filled with the raw SXX values. A resType that
                    // matches none of the branches below keeps these values as the result.
                    ElementValues noResS = new ElementValues();
                    noResS[(int)FaceNodeIndexes.NodeA] = noResNx.GetNodalValue((int)FaceNodeIndexes.NodeA);
                    noResS[(int)FaceNodeIndexes.NodeB] = noResNx.GetNodalValue((int)FaceNodeIndexes.NodeB);
                    noResS[(int)FaceNodeIndexes.NodeC] = noResNx.GetNodalValue((int)FaceNodeIndexes.NodeC);
                    noResS[(int)FaceNodeIndexes.NodeD] = noResNx.GetNodalValue((int)FaceNodeIndexes.NodeD);
                    // In each branch, the six unit values of one node are passed in order as the
                    // helpers' six stress parameters. Node A takes SXX, IXX, IXY, IYY, TXZ and TYZ
                    // into sN, sMu, sMv, tT, tVu and tVv, and nodes B, C and D follow the same
                    // pattern.
                    if (resType == CssModellerResultType.VonMises)
                    {
                        noResS[(int)FaceNodeIndexes.NodeA] = this.CalculateSigmaR((double)noResNx.GetNodalValue((int)FaceNodeIndexes.NodeA), (double)noResIXX.GetNodalValue((int)FaceNodeIndexes.NodeA), (double)noResIXY.GetNodalValue((int)FaceNodeIndexes.NodeA), (double)noResIYY.GetNodalValue((int)FaceNodeIndexes.NodeA), (double)noResTXZ.GetNodalValue((int)FaceNodeIndexes.NodeA), (double)noResTYZ.GetNodalValue((int)FaceNodeIndexes.NodeA), N, Mu, Mv, Mx, Vu, Vv, Bw, Tw);
                        noResS[(int)FaceNodeIndexes.NodeB] = this.CalculateSigmaR((double)noResNx.GetNodalValue((int)FaceNodeIndexes.NodeB), (double)noResIXX.GetNodalValue((int)FaceNodeIndexes.NodeB), (double)noResIXY.GetNodalValue((int)FaceNodeIndexes.NodeB), (double)noResIYY.GetNodalValue((int)FaceNodeIndexes.NodeB), (double)noResTXZ.GetNodalValue((int)FaceNodeIndexes.NodeB), (double)noResTYZ.GetNodalValue((int)FaceNodeIndexes.NodeB), N, Mu, Mv, Mx, Vu, Vv, Bw, Tw);
                        noResS[(int)FaceNodeIndexes.NodeC] = this.CalculateSigmaR((double)noResNx.GetNodalValue((int)FaceNodeIndexes.NodeC), (double)noResIXX.GetNodalValue((int)FaceNodeIndexes.NodeC), (double)noResIXY.GetNodalValue((int)FaceNodeIndexes.NodeC), (double)noResIYY.GetNodalValue((int)FaceNodeIndexes.NodeC), (double)noResTXZ.GetNodalValue((int)FaceNodeIndexes.NodeC), (double)noResTYZ.GetNodalValue((int)FaceNodeIndexes.NodeC), N, Mu, Mv, Mx, Vu, Vv, Bw, Tw);
                        noResS[(int)FaceNodeIndexes.NodeD] = this.CalculateSigmaR((double)noResNx.GetNodalValue((int)FaceNodeIndexes.NodeD), (double)noResIXX.GetNodalValue((int)FaceNodeIndexes.NodeD), (double)noResIXY.GetNodalValue((int)FaceNodeIndexes.NodeD), (double)noResIYY.GetNodalValue((int)FaceNodeIndexes.NodeD), (double)noResTXZ.GetNodalValue((int)FaceNodeIndexes.NodeD), (double)noResTYZ.GetNodalValue((int)FaceNodeIndexes.NodeD), N, Mu, Mv, Mx, Vu, Vv, Bw, Tw);
                    }
                    else if (resType == CssModellerResultType.Sig1)
                    {
                        noResS[(int)FaceNodeIndexes.NodeA] = this.CalculateSigma1((double)noResNx.GetNodalValue((int)FaceNodeIndexes.NodeA), (double)noResIXX.GetNodalValue((int)FaceNodeIndexes.NodeA), (double)noResIXY.GetNodalValue((int)FaceNodeIndexes.NodeA), (double)noResIYY.GetNodalValue((int)FaceNodeIndexes.NodeA), (double)noResTXZ.GetNodalValue((int)FaceNodeIndexes.NodeA), (double)noResTYZ.GetNodalValue((int)FaceNodeIndexes.NodeA), N, Mu, Mv, Mx, Vu, Vv, Bw, Tw);
                        noResS[(int)FaceNodeIndexes.NodeB] = this.CalculateSigma1((double)noResNx.GetNodalValue((int)FaceNodeIndexes.NodeB), (double)noResIXX.GetNodalValue((int)FaceNodeIndexes.NodeB), (double)noResIXY.GetNodalValue((int)FaceNodeIndexes.NodeB), (double)noResIYY.GetNodalValue((int)FaceNodeIndexes.NodeB), (double)noResTXZ.GetNodalValue((int)FaceNodeIndexes.NodeB), (double)noResTYZ.GetNodalValue((int)FaceNodeIndexes.NodeB), N, Mu, Mv, Mx, Vu, Vv, Bw, Tw);
                        noResS[(int)FaceNodeIndexes.NodeC] = this.CalculateSigma1((double)noResNx.GetNodalValue((int)FaceNodeIndexes.NodeC), (double)noResIXX.GetNodalValue((int)FaceNodeIndexes.NodeC), (double)noResIXY.GetNodalValue((int)FaceNodeIndexes.NodeC), (double)noResIYY.GetNodalValue((int)FaceNodeIndexes.NodeC), (double)noResTXZ.GetNodalValue((int)FaceNodeIndexes.NodeC), (double)noResTYZ.GetNodalValue((int)FaceNodeIndexes.NodeC), N, Mu, Mv, Mx, Vu, Vv, Bw, Tw);
                        noResS[(int)FaceNodeIndexes.NodeD] = this.CalculateSigma1((double)noResNx.GetNodalValue((int)FaceNodeIndexes.NodeD), (double)noResIXX.GetNodalValue((int)FaceNodeIndexes.NodeD), (double)noResIXY.GetNodalValue((int)FaceNodeIndexes.NodeD), (double)noResIYY.GetNodalValue((int)FaceNodeIndexes.NodeD), (double)noResTXZ.GetNodalValue((int)FaceNodeIndexes.NodeD), (double)noResTYZ.GetNodalValue((int)FaceNodeIndexes.NodeD), N, Mu, Mv, Mx, Vu, Vv, Bw, Tw);
                    }
                    else if (resType == CssModellerResultType.SigmaTotal)
                    {
                        noResS[(int)FaceNodeIndexes.NodeA] = this.CalculateSigmaTotal((double)noResNx.GetNodalValue((int)FaceNodeIndexes.NodeA), (double)noResIXX.GetNodalValue((int)FaceNodeIndexes.NodeA), (double)noResIXY.GetNodalValue((int)FaceNodeIndexes.NodeA), (double)noResIYY.GetNodalValue((int)FaceNodeIndexes.NodeA), (double)noResTXZ.GetNodalValue((int)FaceNodeIndexes.NodeA), (double)noResTYZ.GetNodalValue((int)FaceNodeIndexes.NodeA), N, Mu, Mv, Mx, Vu, Vv, Bw, Tw);
                        noResS[(int)FaceNodeIndexes.NodeB] = this.CalculateSigmaTotal((double)noResNx.GetNodalValue((int)FaceNodeIndexes.NodeB), (double)noResIXX.GetNodalValue((int)FaceNodeIndexes.NodeB), (double)noResIXY.GetNodalValue((int)FaceNodeIndexes.NodeB), (double)noResIYY.GetNodalValue((int)FaceNodeIndexes.NodeB), (double)noResTXZ.GetNodalValue((int)FaceNodeIndexes.NodeB), (double)noResTYZ.GetNodalValue((int)FaceNodeIndexes.NodeB), N, Mu, Mv, Mx, Vu, Vv, Bw, Tw);
                        noResS[(int)FaceNodeIndexes.NodeC] = this.CalculateSigmaTotal((double)noResNx.GetNodalValue((int)FaceNodeIndexes.NodeC), (double)noResIXX.GetNodalValue((int)FaceNodeIndexes.NodeC), (double)noResIXY.GetNodalValue((int)FaceNodeIndexes.NodeC), (double)noResIYY.GetNodalValue((int)FaceNodeIndexes.NodeC), (double)noResTXZ.GetNodalValue((int)FaceNodeIndexes.NodeC), (double)noResTYZ.GetNodalValue((int)FaceNodeIndexes.NodeC), N, Mu, Mv, Mx, Vu, Vv, Bw, Tw);
                        noResS[(int)FaceNodeIndexes.NodeD] = this.CalculateSigmaTotal((double)noResNx.GetNodalValue((int)FaceNodeIndexes.NodeD), (double)noResIXX.GetNodalValue((int)FaceNodeIndexes.NodeD), (double)noResIXY.GetNodalValue((int)FaceNodeIndexes.NodeD), (double)noResIYY.GetNodalValue((int)FaceNodeIndexes.NodeD), (double)noResTXZ.GetNodalValue((int)FaceNodeIndexes.NodeD), (double)noResTYZ.GetNodalValue((int)FaceNodeIndexes.NodeD), N, Mu, Mv, Mx, Vu, Vv, Bw, Tw);
                    }
                    else if (resType == CssModellerResultType.TauTotal)
                    {
                        noResS[(int)FaceNodeIndexes.NodeA] = this.CalculateTauTotal((double)noResNx.GetNodalValue((int)FaceNodeIndexes.NodeA), (double)noResIXX.GetNodalValue((int)FaceNodeIndexes.NodeA), (double)noResIXY.GetNodalValue((int)FaceNodeIndexes.NodeA), (double)noResIYY.GetNodalValue((int)FaceNodeIndexes.NodeA), (double)noResTXZ.GetNodalValue((int)FaceNodeIndexes.NodeA), (double)noResTYZ.GetNodalValue((int)FaceNodeIndexes.NodeA), N, Mu, Mv, Mx, Vu, Vv, Bw, Tw);
                        noResS[(int)FaceNodeIndexes.NodeB] = this.CalculateTauTotal((double)noResNx.GetNodalValue((int)FaceNodeIndexes.NodeB), (double)noResIXX.GetNodalValue((int)FaceNodeIndexes.NodeB), (double)noResIXY.GetNodalValue((int)FaceNodeIndexes.NodeB), (double)noResIYY.GetNodalValue((int)FaceNodeIndexes.NodeB), (double)noResTXZ.GetNodalValue((int)FaceNodeIndexes.NodeB), (double)noResTYZ.GetNodalValue((int)FaceNodeIndexes.NodeB), N, Mu, Mv, Mx, Vu, Vv, Bw, Tw);
                        noResS[(int)FaceNodeIndexes.NodeC] = this.CalculateTauTotal((double)noResNx.GetNodalValue((int)FaceNodeIndexes.NodeC), (double)noResIXX.GetNodalValue((int)FaceNodeIndexes.NodeC), (double)noResIXY.GetNodalValue((int)FaceNodeIndexes.NodeC), (double)noResIYY.GetNodalValue((int)FaceNodeIndexes.NodeC), (double)noResTXZ.GetNodalValue((int)FaceNodeIndexes.NodeC), (double)noResTYZ.GetNodalValue((int)FaceNodeIndexes.NodeC), N, Mu, Mv, Mx, Vu, Vv, Bw, Tw);
                        noResS[(int)FaceNodeIndexes.NodeD] = this.CalculateTauTotal((double)noResNx.GetNodalValue((int)FaceNodeIndexes.NodeD), (double)noResIXX.GetNodalValue((int)FaceNodeIndexes.NodeD), (double)noResIXY.GetNodalValue((int)FaceNodeIndexes.NodeD), (double)noResIYY.GetNodalValue((int)FaceNodeIndexes.NodeD), (double)noResTXZ.GetNodalValue((int)FaceNodeIndexes.NodeD), (double)noResTYZ.GetNodalValue((int)FaceNodeIndexes.NodeD), N, Mu, Mv, Mx, Vu, Vv, Bw, Tw);
                    }
                    // Add throws on a duplicate key, but keys come from one dictionary, so each
                    // face is added once per group.
                    res.Add(itNx.Key, noResS);
                } // END res

                // The bounds are passed by reference, so each group's values are merged into the
                // running minimum and maximum kept across all groups of this call.
                StressResultWriterExtensions.UpdateMinMax(res, res.Count * 2, ref minElemId, ref min, ref maxElemId, ref max);

                // The tuple keeps the faces beside their values so consumers can map each value
                // set back onto the mesh.
                componentResults.Add(Tuple.Create(faces, res));
            } // END pi

            // Created even when there are no fibres, so FibreResults is never null after a call.
            fibreResults = new Dictionary<int, double>();
            if (css.GetFibres() != null)
            {
                // The count is read once, while each fibre is fetched again through GetFibres on
                // every pass.
                for (int i = 0, count = css.GetFibres().Count; i < count; i++)
                {
                    ICssFibre cssFibre = css.GetFibres()[i];
                    // Stays 0 when resType matches none of the four branches.
                    double noResS = 0d;
                    if (resType == CssModellerResultType.VonMises)
                    {
                        // Fibres supply their own unit stresses from the getters, in the same
                        // parameter order the face branches use.
                        noResS = this.CalculateSigmaR(cssFibre.getSigma_N(), cssFibre.getSigma_Mu(), cssFibre.getSigma_Mv(), cssFibre.getTau_T(), cssFibre.getTau_Vu(), cssFibre.getTau_Vv(), N, Mu, Mv, Mx, Vu, Vv, Bw, Tw);
                    }
                    else if (resType == CssModellerResultType.Sig1)
                    {
                        noResS = this.CalculateSigma1(cssFibre.getSigma_N(), cssFibre.getSigma_Mu(), cssFibre.getSigma_Mv(), cssFibre.getTau_T(), cssFibre.getTau_Vu(), cssFibre.getTau_Vv(), N, Mu, Mv, Mx, Vu, Vv, Bw, Tw);
                    }
                    else if (resType == CssModellerResultType.SigmaTotal)
                    {
                        noResS = this.CalculateSigmaTotal(cssFibre.getSigma_N(), cssFibre.getSigma_Mu(), cssFibre.getSigma_Mv(), cssFibre.getTau_T(), cssFibre.getTau_Vu(), cssFibre.getTau_Vv(), N, Mu, Mv, Mx, Vu, Vv, Bw, Tw);
                    }
                    else if (resType == CssModellerResultType.TauTotal)
                    {
                        noResS = this.CalculateTauTotal(cssFibre.getSigma_N(), cssFibre.getSigma_Mu(), cssFibre.getSigma_Mv(), cssFibre.getTau_T(), cssFibre.getTau_Vu(), cssFibre.getTau_Vv(), N, Mu, Mv, Mx, Vu, Vv, Bw, Tw);
                    }
                    // Key is i + 1, e.g. the first fibre in the list is stored under 1.
                    fibreResults.Add(i + 1, noResS);
                } // END css.GetFibres()
            }
        } // END Calculate

        /// <summary>
        /// Returns the von Mises combination sqrt(σ² + 3τ²) of the total normal and shear stresses.
        /// For example, σ = 100 and τ = 50 give sqrt(10000 + 7500) ≈ 132.29.
        /// </summary>
        private double CalculateSigmaR(double sN, double sMu, double sMv, double tT, double tVu, double tVv, double N, double Mu, double Mv, double Mx, double Vu, double Vv, double Bw, double Tw)
        {
            // The forces come first, then the unit stresses. Zero is passed for the extra normal
            // term after sMv and for the extra shear term after tVv. All four helpers use this
            // identical call.
            StressResult noResSt = Common.CalculateStresses(N, Mu, Mv, Mx, Vu, Vv, Bw, Tw, sN, sMu, sMv, 0d, tT, tVu, tVv, 0d);
            return Math.Sqrt((Math.Pow(noResSt.SigmaTotal, 2) + 3 * Math.Pow(noResSt.TauTotal, 2)));
        }

        /// <summary>
        /// Returns the Sig1 component of the same stress result the other helpers compute.
        /// </summary>
        private double CalculateSigma1(double sN, double sMu, double sMv, double tT, double tVu, double tVv, double N, double Mu, double Mv, double Mx, double Vu, double Vv, double Bw, double Tw)
        {
            StressResult noResSt = Common.CalculateStresses(N, Mu, Mv, Mx, Vu, Vv, Bw, Tw, sN, sMu, sMv, 0d, tT, tVu, tVv, 0d);
            return noResSt.Sig1;
        }

        /// <summary>
        /// Returns the total normal stress, which is also the σ term in the von Mises helper.
        /// </summary>
        private double CalculateSigmaTotal(double sN, double sMu, double sMv, double tT, double tVu, double tVv, double N, double Mu, double Mv, double Mx, double Vu, double Vv, double Bw, double Tw)
        {
            StressResult noResSt = Common.CalculateStresses(N, Mu, Mv, Mx, Vu, Vv, Bw, Tw, sN, sMu, sMv, 0d, tT, tVu, tVv, 0d);
            return noResSt.SigmaTotal;
        }

        /// <summary>
        /// Returns the total shear stress, which is also the τ term in the von Mises helper.
        /// </summary>
        private double CalculateTauTotal(double sN, double sMu, double sMv, double tT, double tVu, double tVv, double N, double Mu, double Mv, double Mx, double Vu, double Vv, double Bw, double Tw)
        {
            StressResult noResSt = Common.CalculateStresses(N, Mu, Mv, Mx, Vu, Vv, Bw, Tw, sN, sMu, sMv, 0d, tT, tVu, tVv, 0d);
            return noResSt.TauTotal;
        }
    }
}
