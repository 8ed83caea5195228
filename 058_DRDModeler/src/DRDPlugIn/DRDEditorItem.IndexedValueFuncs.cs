namespace DRDModeler.DRDPlugIn
{
  using SyneLin.DRDesignDRModel2DClearSript;
  using System;
  using SyneLin.DRDesignCalculator.Result;

  public partial class DRDEditorItem : IScriptExecutionContext, IDRDEditorItem, IDisposable, IDRDEditorContext, IDRDesignDataRepository
  {
    #region ValueFunc
    /// <summary>
    /// Calculates value for specified index, support nodes in bars
    /// </summary>
    private delegate double ValueFuncElementNode(
                            DRDDataService developModelData,
                            ResultElement1D resultElement,
                            out int index);

    /// <summary>
    /// Calculates value for specified index
    /// </summary>
    private delegate double ValueFuncNode(ResultNode resultElement);

    /// <summary>
    /// Calculates value for specified index
    /// </summary>
    private delegate double ValueFuncPos(ResultElement2D.IResultDiagramPoint resultElement);

    /// <summary>
    /// Calculates value for specified index, UILS, ULS, SLS
    /// </summary>
    private delegate double ValueFuncData(object data);
    #endregion
  } // class DRDEditorItem
} // namespace DRDModeler.DRDPlugIn
