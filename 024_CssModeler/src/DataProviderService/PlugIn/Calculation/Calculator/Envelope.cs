/*
 * Computes cross-section stress results and picks extreme values out of them. CalculateResults
 * meshes the cross-section components with a stiffness for each one and asks a lazily created
 * solver for section results. CalculateMatrixItem feeds those results, with factored internal
 * forces, to a stress or von Mises calculator chosen by result type. The filtering helpers scan
 * result table rows for the largest and smallest value of each stress type, and CreateDeltaTable
 * reduces rows sharing an Id to their SigmaTotal range. GetExtremeValues finds the overall range
 * of element values, and read-only properties expose the fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AnalysisModel;
using CI.Geometry2D;
using CI.Geometry3D;

using CI.GraphicModel.Mesh;
using GALVENO.Services.Common;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Primitive3D;
using GALVENO.StructModel.Resistance;
using CssModeler.Calculation.Calculator;
using CssModeler.Data;
using CssModeler.PlugIn.Calculation.Calculator;
using CssModeler.Service.Check.Calculator;
using CssModeler.Service.Check.CheckResults;
using UserQueries.Data;

namespace CssModeler.DataProviderService.PlugIn.Calculation.Calculator
{
    public class Envelope
    {
        /// <summary>
        /// Cached solver instance; GetSolver creates it on first use and returns the same object
        /// afterwards.
        /// </summary>
        private ICrossSectionSolver solver = null;
        /// <summary>
        /// Each tuple pairs a list of analysis elements with int-keyed element values;
        /// GetExtremeValues reads the first four entries of each value's Values array.
        /// </summary>
        IList<Tuple<IList<IAnalysisElemBase>, IDictionary<int, ElementValuesBase>>> componentResults;
        IDictionary<int, IPoint3D> nodes;
        CrossSectionAddData addData;
        ICrossSectionFResults results;
        IDictionary<int, double> fibreResults;
        /// <summary>
        /// Start at positive and negative infinity, the neutral starting points for a running
        /// minimum and maximum, while both element ids start at -1.
        /// </summary>
        double min = Double.PositiveInfinity;
        double max = Double.NegativeInfinity;
        int minElemId = -1;
        int maxElemId = -1;
        /// <summary>
        /// Exposed as ExtremeMatrixRowID.
        /// </summary>
        int extremeIFId;

        public Envelope()
        {
        }
        /// <summary>
        /// Returns the stored field as is; it is null until something assigns it.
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

        public IDictionary<int, double> FibreResults
        {
            get
            {
                return fibreResults;
            }
        }

        public CrossSectionAddData AddData
        {
            get
            {
                return addData;
            }
        }

        public ICrossSectionFResults Results
        {
            get
            {
                return results;
            }
        }

        public double Min
        {
            get
            {
                return min;
            }
        }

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

        public int ExtremeMatrixRowID
        {
            get
            {
                return extremeIFId;
            }
        }

        /// <summary>
        /// Builds one region and one stiffness per wall component, in component order so index i of
        /// both lists refers to the same component, then meshes them and asks the solver for
        /// section results. The caller gets the results through the out parameter, and the
        /// additional data actually used is kept in the addData field.
        /// </summary>
        public void CalculateResults(ICrossSection css, CrossSectionAddData cssAddData, out ICrossSectionFResults results)
        {
            // Set first so the caller receives null when no solver is available.
            results = null;
            ICrossSectionSolver solver = GetSolver();
            if (solver == null)
                return;
            List<IRegion2D> regions = new List<IRegion2D>(css.CrossSectWall.Componets.Length);
            List<double> stiffnesses = new List<double>(css.CrossSectWall.Componets.Length);
            // Caller data is used only when it exists and has exactly one entry per component; for
            // example, three components with two entries are ignored and rebuilt.
            bool useProvidedAddData = true;
            if (cssAddData == null)
                useProvidedAddData = false;
            else if (cssAddData.Count != css.CrossSectWall.Componets.Length)
                useProvidedAddData = false;
            if (!useProvidedAddData)
            {
                // Rebuilt data takes each component's elastic modulus as its stiffness and stores
                // it in SigmaBetonForCrackedConcrete, the same property the other branch reads, so
                // passing this data back in later reproduces these stiffnesses.
                addData = new CrossSectionAddData(css.CrossSectWall.Componets.Length);
                foreach (var comp in css.CrossSectWall.Componets)
                {
                    regions.Add(comp.Region);
                    double stiff = comp.EModulus;
                    stiffnesses.Add(stiff);
                    CssComponentAddData compAddData = new CssComponentAddData();
                    compAddData.SigmaBetonForCrackedConcrete = stiff;
                    addData.AddOrUpdate(compAddData);
                }
            }
            else
            {
                // The caller's object replaces the field, and stiffness comes from its entry at
                // the same index as the component.
                addData = cssAddData;
                for (int i = 0; i < css.CrossSectWall.Componets.Length; i++)
                {
                    var comp = css.CrossSectWall.Componets[i];
                    regions.Add(comp.Region);
                    var compAddData = addData[i];
                    stiffnesses.Add(compAddData.SigmaBetonForCrackedConcrete);
                }
            }
            // The homogeneity flag from the caller's data is passed on only when that data was
            // used; rebuilt data always yields false.
            IMesh mesh = solver.CreateMesh(regions, stiffnesses);
            //set crosssection to solver
            results = solver.GetCrossSectionFResults(css, mesh, useProvidedAddData ? cssAddData.IsHomogenous : false);


        }

        /// <summary>
        /// Groups rows by Id and, for each Id, returns one row whose Sigx_My_factor is the smallest
        /// SigmaTotal, Sigx_Mz_factor the largest and SigmaTotal their absolute difference. Lookups
        /// use Id - 1 as a list index, so Ids must start at 1 and appear in increasing order
        /// without gaps; otherwise the index falls out of range or maps to the wrong row.
        /// </summary>
        private List<ResultTableRowData> CreateDeltaTable(List<ResultTableRowData> resultTable)
        {
            List<ResultTableRowData> deltaCsigM = new List<ResultTableRowData>();
            List<ResultTableRowData> deltaCsigN = new List<ResultTableRowData>();
            List<ResultTableRowData> retResult = new List<ResultTableRowData>();

            // A row is copied into each list only when its Id exceeds the current count, so for
            // Ids 1, 1, 2 the first row of each Id seeds the slot.
            foreach (ResultTableRowData stress in resultTable)
            {
                if (deltaCsigM.Count < stress.Id)
                    deltaCsigM.Add(new ResultTableRowData(stress));
                if (deltaCsigN.Count < stress.Id)
                    deltaCsigN.Add(new ResultTableRowData(stress));

            }

            // Folds every row, including the seeding one, into the minimum (M list) and maximum (N
            // list) SigmaTotal for its Id.
            foreach (ResultTableRowData stress in resultTable)
            {
                // Csig,m
                ResultTableRowData temp1 = deltaCsigM[stress.Id - 1];
                temp1.CsigFactor.SigmaTotal = Math.Min(temp1.CsigFactor.SigmaTotal, stress.CsigFactor.SigmaTotal);

                // Csig,n
                ResultTableRowData temp2 = deltaCsigN[stress.Id - 1];
                temp2.CsigFactor.SigmaTotal = Math.Max(temp2.CsigFactor.SigmaTotal, stress.CsigFactor.SigmaTotal);
            }

            foreach (ResultTableRowData stress in deltaCsigM)
            {
                ResultTableRowData temp1 = deltaCsigN[stress.Id - 1];
                ResultTableRowData factorM = new ResultTableRowData();
                StressResult temp2 = new StressResult();
                temp2.Sigx_Mz_factor = temp1.CsigFactor.SigmaTotal;
                temp2.Sigx_My_factor = stress.CsigFactor.SigmaTotal;
                // For example SigmaTotal values 3, -2 and 5 under Id 1 give a minimum of -2, a
                // maximum of 5 and a range of 7.
                temp2.SigmaTotal = Math.Abs(stress.CsigFactor.SigmaTotal - temp1.CsigFactor.SigmaTotal);

                factorM.CsigFactor = temp2;
                factorM.Id = stress.Id;
                retResult.Add(factorM);
            }
            return retResult;
        }

        /// <summary>
        /// For each result type in the von Mises range, finds the rows with the largest and
        /// smallest value and returns them in type order. An empty table contributes nothing. A
        /// single row, or a type whose values are all equal, adds the same row as both maximum and
        /// minimum, so the returned list can hold duplicates.
        /// </summary>
        private List<ResultTableRowData> FiterExtremeForVonMises(List<ResultTableRowData> resultTable
            , Data.Extreme extreme1
            , Data.Extreme extreme2)
        {
            List<ResultTableRowData> retVal = new List<ResultTableRowData>();
            // Iterates over the enum's integer values, so it covers every member declared between
            // VonMises and VonMisesPlastic inclusive.
            for (int j = (int)CssModellerResultType.VonMises; j <= (int)CssModellerResultType.VonMisesPlastic; j++)
            {
                double maxObj = double.NegativeInfinity;
                double minObj = double.PositiveInfinity;
                ResultTableRowData maxStress = null;
                ResultTableRowData minStress = null;
                foreach (ResultTableRowData stress in resultTable)
                {
                    double value = GetStressValue((CssModellerResultType)j, stress);
                    {
                        // Strict comparisons keep the first row among equal values; a type
                        // GetStressValue maps to 0 therefore always selects the first row.
                        if (value > maxObj)
                        {

                            maxObj = value;
                            maxStress = stress;
                        }
                    }
                    if (value < minObj)
                    {
                        minObj = value;
                        minStress = stress;

                    }
                }
                // A Max/Min pair in either order returns both rows, maximum first; otherwise only
                // extreme1 decides, and any other value of extreme1 adds nothing.
                if ((extreme1 == Data.Extreme.Max && extreme2 == Data.Extreme.Min) ||
                    (extreme1 == Data.Extreme.Min && extreme2 == Data.Extreme.Max))
                {

                    if (maxStress != null)
                        retVal.Add(maxStress);
                    if (minStress != null)
                        retVal.Add(minStress);
                }
                else if (extreme1 == Data.Extreme.Max)
                {
                    if (maxStress != null)
                        retVal.Add(maxStress);
                }
                else if (extreme1 == Data.Extreme.Min)
                {
                    if (minStress != null)
                        retVal.Add(minStress);
                }
            }
            return retVal;
        }

        /// <summary>
        /// Same selection as the von Mises filter, applied to every result type from Sigx_N through
        /// Sigmaxz.
        /// </summary>
        private List<ResultTableRowData> FiterExtremeForLowLevelStress(List<ResultTableRowData> resultTable
           , Data.Extreme extreme1
           , Data.Extreme extreme2)
        {
            List<ResultTableRowData> retVal = new List<ResultTableRowData>();
            for (int j = (int)CssModellerResultType.Sigx_N; j <= (int)CssModellerResultType.Sigmaxz; j++)
            {
                double maxObj = double.NegativeInfinity;
                double minObj = double.PositiveInfinity;
                ResultTableRowData maxStress = null;
                ResultTableRowData minStress = null;
                foreach (ResultTableRowData stress in resultTable)
                {
                    double value = GetStressValue((CssModellerResultType)j, stress);
                    {
                        if (value > maxObj)
                        {

                            maxObj = value;
                            maxStress = stress;
                        }
                    }
                    if (value < minObj)
                    {
                        minObj = value;
                        minStress = stress;

                    }
                }
                if ((extreme1 == Data.Extreme.Max && extreme2 == Data.Extreme.Min) ||
                    (extreme1 == Data.Extreme.Min && extreme2 == Data.Extreme.Max))
                {

                    if (maxStress != null)
                        retVal.Add(maxStress);
                    if (minStress != null)
                        retVal.Add(minStress);
                }
                else if (extreme1 == Data.Extreme.Max)
                {
                    if (maxStress != null)
                        retVal.Add(maxStress);
                }
                else if (extreme1 == Data.Extreme.Min)
                {
                    if (minStress != null)
                        retVal.Add(minStress);
                }
            }
            return retVal;
        }

        /// <summary>
        /// Maps a result type to the matching stress component of the row's CsigFactor.
        /// </summary>
        private double GetStressValue(CssModellerResultType type, ResultTableRowData stress)
        {
            switch (type)
            {
                case CssModellerResultType.Sig1:
                    return stress.CsigFactor.Sig1;
                case CssModellerResultType.SigmaTotal:
                    return stress.CsigFactor.SigmaTotal;
                case CssModellerResultType.Sigx_B:
                    return stress.CsigFactor.Sigx_B;
                case CssModellerResultType.Sigx_My:
                    return stress.CsigFactor.Sigx_My;
                case CssModellerResultType.Sigx_Mz:
                    return stress.CsigFactor.Sigx_Mz;
                case CssModellerResultType.Sigx_N:
                    return stress.CsigFactor.Sigx_N;
                case CssModellerResultType.Tau_Fy:
                    return stress.CsigFactor.Tau_Fy;
                case CssModellerResultType.Tau_Fz:
                    return stress.CsigFactor.Tau_Fz;
                case CssModellerResultType.Tau_t:
                    return stress.CsigFactor.Tau_t;
                case CssModellerResultType.Tau_ts:
                    return stress.CsigFactor.Tau_ts;
                case CssModellerResultType.TauTotal:
                    return stress.CsigFactor.TauTotal;
                case CssModellerResultType.VonMises:
                    return stress.CsigFactor.VonMises;
                // Types without a case, including any in the scanned ranges that are not listed
                // here, read as 0 for every row.
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Returns the minimum in slot 0 and the maximum in slot 1 over the first four values of
        /// every element in every tuple. With no elements the result is positive infinity and
        /// negative infinity, and each Values array must hold at least four entries.
        /// </summary>
        private double[] GetExtremeValues(IList<Tuple<IList<IAnalysisElemBase>, IDictionary<int, ElementValuesBase>>> cr)
        {

            double[] extrem = new double[2]; // extrem[0] = min and extrem[1] = max
            double max = double.NegativeInfinity;
            double min = double.PositiveInfinity;

            for (int i = 0; i < cr.Count; i++)
            {
                foreach (var element in cr[i].Item2)
                {
                    max = Math.Max(max, element.Value.Values[0]);
                    max = Math.Max(max, element.Value.Values[1]);
                    max = Math.Max(max, element.Value.Values[2]);
                    max = Math.Max(max, element.Value.Values[3]);
                    min = Math.Min(min, element.Value.Values[0]);
                    min = Math.Min(min, element.Value.Values[1]);
                    min = Math.Min(min, element.Value.Values[2]);
                    min = Math.Min(min, element.Value.Values[3]);
                }
            }
            extrem[0] = min;
            extrem[1] = max;

            return extrem;

        }
        /// <summary>
        /// Chooses a calculator by result type range and passes it the internal forces multiplied
        /// by their design factors together with previously computed section results, then hands
        /// back its mesh nodes, component results and fibre results. Types outside both ranges set
        /// all three outputs to null.
        /// </summary>
        private void CalculateMatrixItem(Data.DesignData designData, ICrossSection css, CssModellerResultType resType
            , Data.InternalForces iforces, ICrossSectionFResults results
            , out IList<Tuple<IList<IAnalysisElemBase>, IDictionary<int, ElementValuesBase>>> compResults
            , out IDictionary<int, IPoint3D> meshNodes
            , out IDictionary<int, double> fibresResults)
        {

            // check wich calculation type we want to create
            if (resType >= CssModellerResultType.Sigx_N && resType <= CssModellerResultType.Sigmaxz)
            {
                StressCalculator calculator = new StressCalculator();
                // Each force is scaled by its own factor; for example FactorN 1.35 with N 100
                // passes 135. Mt is scaled by FactorML, and the two trailing zeros are passed as
                // given.
                calculator.Calculate(css, resType, designData.FactorN * iforces.N
                    , designData.FactorMy * iforces.My, designData.FactorMz * iforces.Mz
                    , designData.FactorVy * iforces.Vy, designData.FactorVz * iforces.Vz
                    , designData.FactorML * iforces.Mt
                    , 0, 0, results);
                // Outputs are read from the calculator only after Calculate has run on it.
                meshNodes = calculator.MeshNodes;
                compResults = calculator.ComponentResults;
                fibresResults = calculator.FibresResults;
                return;
            }
            if (resType >= CssModellerResultType.VonMises && resType <= CssModellerResultType.VonMisesPlastic)
            {
                VonMisesStressCalculator calculator = new VonMisesStressCalculator();
                calculator.Calculate(css, resType, designData.FactorN * iforces.N
            , designData.FactorMy * iforces.My, designData.FactorMz * iforces.Mz
            , designData.FactorVy * iforces.Vy, designData.FactorVz * iforces.Vz
            , designData.FactorML * iforces.Mt
            , 0, 0, results);
                meshNodes = calculator.MeshNodes;
                compResults = calculator.ComponentResults;
                fibresResults = calculator.FibresResults;
                return;
            }
            // Out parameters must be assigned on every path, so unmatched types get null.
            meshNodes = null;
            compResults = null;
            fibresResults = null;
        }

        /// <summary>
        /// Creates the solver on the first call and reuses it on later calls.
        /// </summary>
        private ICrossSectionSolver GetSolver()
        {
            if (solver == null)
            {
                solver = new Check.Calculator.CrossSectionSolver();
            }
            return solver;
        }
    }
}
