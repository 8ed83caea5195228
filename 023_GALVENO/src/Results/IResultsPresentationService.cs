/*
 * Declares the presentation side of results, extending IResultsComparer with a settable
 * results-settings object, setup against a structural model and per-item availability. It also
 * covers output into flow-document blocks, HTML table headers and column definitions, and values
 * and dangerous-combination setups for 3D and report views. Check state and multiples are set and
 * read per structural model, settings and command action string, so the same three arguments
 * identify one toggle across IsChecked, SetChecked and SetMultiple.
 */
using CI.DataModel;
using GALVENO.Services.Common;
using GALVENO.StructModel;
using GALVENO.StructModel.Loading;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Documents;
using GALVENO.UI.Common.HtmlProtocol;
using GALVENO.UI.StructModel;
using System.Text;

namespace GALVENO.Results
{
    public interface IResultsPresentationService:IResultsComparer
    {
        IResultsSettings ResultsSettings
        {
            get;set;
        }
        /// <summary>
        /// Takes the concrete ResultsSettings type, while the ResultsSettings property is typed as
        /// the IResultsSettings interface.
        /// </summary>
        void UpdateSettings(IStructuralModel structModel, ResultsSettings idaResultsSetings, object obj);
        bool IsItemAvailable(IModelItem item);

        void PreparePrintObjectForDocument(ExtremeSelectionList extremeSelectionList, IServiceInputParam serviceInputParam,
            BlockCollection document, IResultClass resultClassSA);

        void InitService();
        /// <summary>
        /// The bool is the direct result; the value and dx come back through ref float parameters.
        /// </summary>
        bool GetValFor3DPresenter(IResultsProperty iDAResultsProp, object sectionresult, ref float val, ref float dx);
        bool IsChecked(IStructuralModel structModel, ResultsSettings resultsSettings, string commandAction);
        void SetChecked(IStructuralModel structModel, ResultsSettings resultsSettings, string commandAction);
        void SetMultiple(IStructuralModel structModel, ResultsSettings resultsSettings, string commandAction, double multiple);
        TypeResultsClass GetTypeClass(IResultClassProviderCore resClasspr);
        void FillDangerousCombiSetup3D(IResultsProperty resultsProperty, IDangerousCombiSetup setup);
        void FillDangerousCombiSetupReport(IResultsSettings resultsSettings, IDangerousCombiSetup setup);
        IEnumerable<TableColumnDefinition> GetBriefColumnDefinition(CultureInfo cultureInfo, bool p);
        void GetHeaderTableHtml(StringBuilder sb, IServiceInputParam serviceInputParam, CultureInfo cultureInfo,
            IResultsSettings resultsSettings, IResultClass resultClassSA, ExtremeSelectionList extremeSelectionList);
    }
}
