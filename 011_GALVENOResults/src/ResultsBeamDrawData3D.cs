/*
 * Collects what is needed to draw one beam's results in 3D. It holds positions along the beam
 * (dx), optional start points, and, per load case, a list of value arrays whose index matches the
 * dx index. Callers register positions with AddDx or Add3DDx and values with AddPoint or
 * AddPointChDx, then read them back by dx index and load case through GetDx and GetVal. With
 * extremeInSection set, repeated dx positions collapse to one index, and AddPointChDx keeps only
 * the largest first value per index. Label flags and two ranges, one for values and one for the
 * colour graph, are stored alongside.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Data;
using System.Windows.Media;
using CI.DataModel;
using CI.Geometry3D;
using CI.Geometry3D.Extensions;
using GALVENO.Results;
using AnalysisModel;
using GALVENO.Results.Presenter;

namespace GALVENO.Results {
    public class ResultsBeamDrawData3D :ElementBase, IResultsBeamDrawData3D {

        public IModelItem Item { get; set; } 
        private ArrayList listDx = new ArrayList();
        /// <summary>
        /// Maps each distinct dx to its index in listDx; it is filled only when extremeInSection is
        /// set and uses exact double equality.
        /// </summary>
        private Dictionary<double, int> listDxD = new Dictionary<double, int>();
        private ArrayList listInitialPoint = new ArrayList();
        /// <summary>
        /// Values per load case key; each FunctionValues lists one double[] per dx index.
        /// </summary>
        private Dictionary<int, FunctionValues> listVal = new Dictionary<int, FunctionValues>();
        private double minValue;
        private double maxValue;
        /// <summary>
        /// The colour-graph range stays null until SetMinMaxForColorGraph, while minValue and
        /// maxValue stay 0 until SetMinMax.
        /// </summary>
        private double? minValueCG;
        private double? maxValueCG;

        private Dictionary<int, LabelValues> listLabel = new Dictionary<int, LabelValues>();
        private bool extremeInSection;

        public ResultsBeamDrawData3D(IModelItem item, AnalysisModel.IAnalysisModel analysisModel, GALVENO.Results.Presenter.IResultsData results, IResultsProperty property, bool extremeInSection = false) {
            Item = item;
            this.extremeInSection = extremeInSection;
            AnalysisModel = analysisModel;
            ResProperty = property;
            Results = results;

            ExLabelMinimum = true;
            ExLabelMaximum = true;
            DirectLabels = false;
            InternalForceDirection = InternalForceDirection.Local_x_yz;
            LimitValue = 0;
            DeformationDirection = DeformationDirection.Global_x;
            if (results != null && results.ResultsSettings != null) {
                TypeResult = results.ResultsSettings.TypeResults;
            } else {
                TypeResult = TypeResults.IF_NorMaxMin;
            }
        }

        /// <summary>
        /// The lists and dictionaries are shared with the source, not duplicated, so later
        /// additions through either object show in both. Item, ResProperty, the colours,
        /// ValueConverter and extremeInSection are not taken over and keep their defaults.
        /// </summary>
        public ResultsBeamDrawData3D(ResultsBeamDrawData3D resultsBeamDrawData3D) {
            listDx = resultsBeamDrawData3D.listDx;
            listDxD = resultsBeamDrawData3D.listDxD;
            listInitialPoint = resultsBeamDrawData3D.listInitialPoint;
            listVal = resultsBeamDrawData3D.listVal;
            listLabel = resultsBeamDrawData3D.listLabel;
            minValue = resultsBeamDrawData3D.minValue;
            maxValue = resultsBeamDrawData3D.maxValue;
            minValueCG = resultsBeamDrawData3D.minValueCG;
            maxValueCG = resultsBeamDrawData3D.maxValueCG;
            AnalysisModel = resultsBeamDrawData3D.AnalysisModel;
            Results = resultsBeamDrawData3D.Results;
            ExLabelMinimum = resultsBeamDrawData3D.ExLabelMinimum;
            ExLabelMaximum = resultsBeamDrawData3D.ExLabelMaximum;
            InternalForceDirection = resultsBeamDrawData3D.InternalForceDirection;
            LimitValue = resultsBeamDrawData3D.LimitValue;
            DeformationDirection = resultsBeamDrawData3D.DeformationDirection;
            TypeResult = resultsBeamDrawData3D.TypeResult;
            DirectLabels = resultsBeamDrawData3D.DirectLabels;
            PrezentOnlySingleLine = resultsBeamDrawData3D.PrezentOnlySingleLine;
        }

        public AnalysisModel.IAnalysisModel AnalysisModel { get; set; }

        public double LimitValue { get; set; }

        public bool PrezentOnlySingleLine { get; set; }

        public bool DirectLabels { get; set; }

        public Color ColorLine { get; set; }

        public Color ColorFill { get; set; }

        public Color ColorFillNoSatisfy { get; set; }


        public GALVENO.Results.Presenter.IResultsData Results { get; set; }
        public IResultsProperty ResProperty { get; set; }
        public InternalForceDirection InternalForceDirection { get; set; }
        public DeformationDirection DeformationDirection { get; set; }
        public TypeResults TypeResult { get; set; }


        public bool ExLabelMinimum { get; set; }

        public bool ExLabelMaximum { get; set; }
        
        public int NumDx() {
            // With extremeInSection set, only distinct dx from AddDx count; positions added
            // through Add3DDx are not in listDxD.
            if (extremeInSection) {
                return listDxD.Count;
            }
            return listDx.Count;
        }

        public void SetMinMaxForColorGraph(double? min, double? max) {
            this.minValueCG = min;
            this.maxValueCG = max;
        }

        public double? GetMinValueForGraphColor() {
            return minValueCG;
        }

        public double? GetMaxValueForGraphColor() {
            return maxValueCG;
        }
        
        public void SetMinMax(double min, double max) {
            minValue = min;
            maxValue = max;
        }

        public double GetMinValue() {
            return minValue;
        }

        public double GetMaxValue() {
            return maxValue;
        }

        public int NumCase() {
            return listVal.Count;
        }

        public void AddDx(double dx) {
            // Example with extremeInSection: AddDx(0.0), AddDx(0.5), AddDx(0.0) gives indices 0
            // and 1 and NumDx 2; without the flag, listDx holds three entries.
            if (extremeInSection) {
                if (!listDxD.TryGetValue(dx, out var outData)) {

                    listDxD.Add(dx, listDxD.Count);
                    listDx.Add(dx);
                }
            } else {
                listDx.Add(dx);
            }
        }

        public void Add3DDx(double dx, IPoint3D point3D) {
            listDx.Add(dx);
            listInitialPoint.Add(point3D);
        }

        /// <summary>
        /// Values are appended in call order, so the n-th call for a load case fills dx index n-1,
        /// and values must be added in the same order as positions.
        /// </summary>
        public void AddPoint(int fce, double[] Val) {
            if (!listVal.TryGetValue(fce, out var outData)) {
                outData = new FunctionValues();

                listVal.Add(fce, outData);
            }
            outData.Add(Val);
        }

        /// <summary>
        /// Stores val at the index of dx and keeps the larger first element when that index is
        /// already filled. Nothing is stored for a dx that AddDx never registered, though the load
        /// case still gets an empty list and counts in NumCase.
        /// </summary>
        public void AddPointChDx(double dx, int fce, double[] val) {
            if (!listVal.TryGetValue(fce, out var outData)) {
                outData = new FunctionValues();
                listVal.Add(fce, outData);
            }

            if (listDxD.TryGetValue(dx, out var inx)) {
                if (inx < outData.Count) {
                    var currentValues = new double[1];
                    outData.Get(inx, ref currentValues);
                    if (currentValues[0] < val[0]) {
                        outData.Set(inx, val);
                    }
                    return;
                }
                // Appending puts val at index Count, which equals inx only when positions are
                // first filled in index order. Example: dx 0.5 has index 1 and the list has one
                // entry, so [4.0] becomes entry 1, and a later [3.0] for 0.5 keeps 4.0.
                outData.Add(val);
            }
        }

        public double GetDx(int iDx) {
            // Throws ArgumentOutOfRangeException for an index outside listDx.
            return (double)listDx[iDx];
        }

        public IPoint3D Get3DInitialPoint(int iDx) {
            return (IPoint3D)listInitialPoint[iDx];
        }

        class LabelValues{
            private Dictionary<int, bool> listVal = new Dictionary<int, bool>();
            internal void Add(int dx, bool val) {
                listVal.Add(dx, val);
            }

            /// <summary>
            /// val becomes true once SetLabel has been called for the index, false otherwise.
            /// </summary>
            internal void Get(int inx, ref bool val) {
                if (!listVal.ContainsKey(inx)) {
                    val = false;
                    return;
                } else {
                    val = true;
                }
            }

            /// <summary>
            /// The first call for an index wins; later calls leave it unchanged.
            /// </summary>
            internal void SetLabel(int inx, bool val) {
                if (!listVal.ContainsKey(inx)) {
                    listVal.Add(inx, val);
                }
            }
        }

        public void GetLabel(int inxDx, int lc, ref bool val) {
            if (!listLabel.TryGetValue(lc, out var lv)) {
                val = false;
                return;
            }
            lv.Get(inxDx, ref val);
        }

        public void SetLabel(int inxDx, int lc, bool val) {
            if (!listLabel.TryGetValue(lc, out var lv)) {
                lv = new LabelValues();
                listLabel.Add(lc, lv);
            }
            lv.SetLabel(inxDx, val);
        }

        /// <summary>
        /// Changes only the first element at inxDx: mpMaxMin adds Val, mpMinMax subtracts it and
        /// any other mode does nothing; a missing load case is ignored. Example: [2.0] with Val 0.5
        /// and mpMinMax becomes [1.5].
        /// </summary>
        public void SumVal(int inxDx, int lc, double Val, TypeMupltiple typeMupltiple) {

            if (!listVal.TryGetValue(lc, out var outData)) {
                return;
            }
            outData.Sum(inxDx, Val, typeMupltiple);
        }

        [System.Diagnostics.DebuggerDisplay("{listVal[0]}")]
        class FunctionValues {

            private ArrayList listVal = new ArrayList();
            internal void Add(double[] val) {
                listVal.Add(val);
            }

            internal int Count => listVal.Count;

            /// <summary>
            /// Returns the stored array itself, so writes into it change the stored values; an
            /// index past the end gives a fresh [0] and false.
            /// </summary>
            internal bool Get(int inx, ref double[] val) {
                if (inx >= listVal.Count) {
                    val = new double[1];
                    val[0] = 0;
                    return false;
                }
                val = (double[])listVal[inx];
                return true;
            }

            internal void Sum(int inx, double val, TypeMupltiple typeMupltiple) {
                if (typeMupltiple == TypeMupltiple.mpMaxMin) {
                    // A new one-element array replaces the stored one, so arrays handed out
                    // earlier by Get keep their old values, and any further elements are dropped.
                    var actlist = (double[])listVal[inx];
                    listVal[inx] = new[] { actlist[0] + val };
                } else if (typeMupltiple == TypeMupltiple.mpMinMax) {
                    var actlist = (double[])listVal[inx];
                    listVal[inx] = new[] { actlist[0] - val };
                }
            }

            internal void Set(int inx, object val) {
                listVal[inx] = val;
            }


        }

        /// <summary>
        /// An unknown load case gives [0] and false, the same as an index past the end.
        /// </summary>
        public bool GetVal(int inxDx, int lc, ref double[] Val) {
            if (!listVal.TryGetValue(lc, out var outData)) {
                Val = new double[1];
                Val[0] = 0;
                return false;
            }
            return outData.Get(inxDx, ref Val);
        }

        public IValueConverter ValueConverter { get; set; }
    }
}
