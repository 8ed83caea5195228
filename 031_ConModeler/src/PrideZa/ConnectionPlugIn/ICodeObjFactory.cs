/*
 * One factory supplies code-dependent helpers: a FormulasGenerator chosen by ConnOutputType, an
 * ICodeDependentReport for check results, a detailing reference string per ConnectorType, a
 * concrete-block support-area calculator and a ResourceManager.
 */
using PrideZa.ConnectionBasicTypes.Check.Formulas;
using PrideZa.ConnectionBasicTypes.Data;
using ConModeler.Report.HtmlReport;
using SyneLin.ConnectionCalculator.CrtBlockSupportAreas;
using System.Resources;

namespace PrideZa.ConnectionPlugIn
{
    public interface ICodeObjFactory
    {
        FormulasGenerator GetFormulasGenerator(ConnOutputType connType);

        ICodeDependentReport CreateCheckResultsReport();

        /// <summary>
        /// Constructs detailing code reference with respect to connectorType
        /// </summary>
        /// <returns>String of reference</returns>
        string GetDetailingCodeReference(ConnectorType connectorType);

        ISupportingAreaCalculator GetCrtBlockSupportAreaCalculator();

        ResourceManager GetResourceManager();
    }
}
