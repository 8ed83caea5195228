/*
 * Runs the whole connection cost estimate. Plate, bolt, weld and hole-drilling estimators run in
 * that order, all filling one results object and sharing a single unit-cost service, weight
 * service and error logger. After each estimator fills its part, it adds its cost to the running
 * total, and at the end the logger's collected errors become the results' log message. Cost
 * settings come from the application settings and fall back to the code type's defaults when
 * absent.
 */
using CI.ApplicationSettings.Cost;
using CI.ProjectData;
using ConModeler.ConnectionPlugIn.DataContract;
using ConModeler.ConnectionPlugIn.DataContract.CostEstimationData;
using ConModeler.ConnectionPlugIn.Service.CostEstimation.CostCalculators;
using ConModeler.ConnectionPlugIn.Service.CostEstimation.CostCalculators.Bolts;
using ConModeler.ConnectionPlugIn.Service.CostEstimation.CostCalculators.HoleDrilling;
using ConModeler.ConnectionPlugIn.Service.CostEstimation.CostCalculators.Logger;
using ConModeler.ConnectionPlugIn.Service.CostEstimation.CostCalculators.Plates;
using ConModeler.ConnectionPlugIn.Service.CostEstimation.CostCalculators.Welds;
using SyneLin.Connections.Model;
using SyneLin.WsLibCssService;
using PrideZa.SettingsStore.SettingsFactory;
using System.Collections.Generic;

namespace ConModeler.ConnectionPlugIn.Service.CostEstimation.Services
{
  public class CostEstimationService : ICostEstimationService
  {
    private CodeType codeType;

    public CostEstimationService(IAppSettings appSettings, CodeType codeType)
    {
      this.codeType = codeType;
      this.Reset(appSettings);
    }

    public ICostSettings CostSettings { get; private set; }

    /// <summary>
    /// A null appSettings or a missing cost entry leaves CostSettings null, and EstimateCost then
    /// substitutes defaults.
    /// </summary>
    public void Reset(IAppSettings appSettings) => this.CostSettings = (ICostSettings) appSettings?.GetSettings(CI.ApplicationSettings.SettingsType.Cost);

    public CostEstimationResults EstimateCost(
      IConnectionModel connectionModel)
    {
      // The defaults are kept in CostSettings, so later estimates reuse them until Reset is called
      // again.
      if (this.CostSettings == null)
        this.CostSettings = (ICostSettings) new SettingsFactoryCreator(this.codeType).CreateSettingsFactory().CreateDefaultCostSettings();
      List<ICostEstimator> costEstimatorList = new List<ICostEstimator>()
      {
        new PlateCostEstimatorsWrapper(connectionModel),
        new BoltCostEstimatorsWrapper(connectionModel),
        new WeldCostEstimatorsWrapper(connectionModel, this.CostSettings),
        new HoleDrillingCostEstimator(this.CostSettings)
      };
      CostEstimationResults costEstimationResults = new CostEstimationResults();
      IUnitCostService unitCostService = new UnitCostService(this.CostSettings, this.codeType);
      IElementWeightService elementWeightService = new ElementWeightService();
      CostEstimationLogger costEstimationLogger = new CostEstimationLogger();
      foreach (ICostEstimator costEstimator in costEstimatorList)
      {
        costEstimator.EstimateCost(costEstimationResults, unitCostService, elementWeightService, costEstimationLogger);
        // UpdateTotalCost runs straight after each EstimateCost because it reads the lists that
        // call has just filled.
        costEstimator.UpdateTotalCost(costEstimationResults);
      }
      costEstimationResults.LogMessage = costEstimationLogger.GetErrorLog();
      return costEstimationResults;
    }
  }
}
