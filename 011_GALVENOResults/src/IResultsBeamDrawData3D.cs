/*
 * Contract for 3D drawing data of one item's results: the analysis model, the results, the item
 * and its colours, plus values read per station index through GetVal, which fills the caller's
 * array by reference and reports success. NumDx and NumCase give the counts to loop over and GetDx
 * the value for a station index. The nullable colour-range getters and SetMinMax set the bounds of
 * the colour scale.
 */
using AnalysisModel;
using CI.DataModel;
using GALVENO.Results.Presenter;
using System.Windows.Data;
using System.Windows.Media;

namespace GALVENO.Results
{
  public interface IResultsBeamDrawData3D
  {
    IAnalysisModel AnalysisModel { get; set; }

    IResultsData Results { get; set; }

    IModelItem Item { get; set; }

    Color ColorLine { get; set; }

    Color ColorFill { get; set; }

    Color ColorFillNoSatisfy { get; set; }

    bool GetVal(int inxDx, int fce, ref double[] Val);

    void SumVal(int inxDx, int fce, double Val, TypeMupltiple typeMupltiple);

    double GetDx(int iDx);

    int NumCase();

    int NumDx();

    double? GetMinValueForGraphColor();

    double? GetMaxValueForGraphColor();

    double GetMinValue();

    double GetMaxValue();

    bool ExLabelMinimum { get; set; }

    bool ExLabelMaximum { get; set; }

    IResultsProperty ResProperty { get; set; }

    void SetMinMax(double min, double max);

    InternalForceDirection InternalForceDirection { get; set; }

    double LimitValue { get; set; }

    IValueConverter ValueConverter { get; set; }

    DeformationDirection DeformationDirection { get; set; }

    TypeResults TypeResult { get; set; }

    bool DirectLabels { get; set; }

    void GetLabel(int inxDx, int lc, ref bool val);

    bool PrezentOnlySingleLine { get; set; }
  }
}
