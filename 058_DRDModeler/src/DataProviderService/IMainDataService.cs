using DRDModeler.Data;
using DRDModeler.DRDPlugIn;
using SyneLin.WsBase.DataProvider;
using SyneLin.WsCommon;
using SyneLin.WsBase.Data;
using System.ServiceModel;
using System.Runtime.InteropServices;
using SyneLin.Common;
using SyneLin.WsLib;

namespace DRDModeler.DataProviderService
{
    /// <summary>
    /// Service UI service interface.
    /// </summary>
    [WsServiceInterface]
    [Guid("7A4DAC6E-F792-415A-B28C-2198F62CE765")]
    public interface IMainDataService : IWsDataProviderBase<MainDataContract>, ICloudStorage<MainDataContract>
  {
    /// <summary>
    /// Runs every calculation on the current model and returns the outcome as one
    /// CalculateAllResult.
    /// </summary>
    [WsServiceMethod]
    CalculateAllResult CalculateAll();

    /// <summary>
    /// Applies the parameters in a JSON template to the model and returns a StringParam result.
    /// </summary>
    [WsServiceMethod]
    StringParam ApplyJsonParams(StringParam template);

    /// <summary>
    /// Takes the target spreadsheet path wrapped in a StringParam and returns a StringParam result.
    /// </summary>
    [WsServiceMethod]
    StringParam SaveXlsResults(StringParam path);
        
    //
    // Summary:
    //     Returns the actual Data Contract. May contain unfinished changes.
    //
    // Returns:
    //     DRDDataContract
    DRDDataContract GetActualDataContract();

  }
}
