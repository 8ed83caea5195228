/*
 * Declares the contract for a results action service. It takes settings, a check value and results
 * settings, runs a check, and reports failures as text through GetLastError. Its output goes into
 * 2D graph data, flow-document blocks, HTML text or 3D scene data, each written through an
 * IResultsPresentationService that callers can look up by name.
 */
using GALVENO.Graph2D;
using GALVENO.StructModel.Loading;
using System.Text;
using System.Windows.Documents;
using CI.DataModel;
using GALVENO.Services.Common;
using GALVENO.Results.Presenter;
using GALVENO.UI.StructModel.HtmlProtocol;


namespace GALVENO.Results
{

    public interface IResultsActionService
    {
        void SetSettingsData(IResultsServiceSettings resultsServiceSettings);
        void StartCheck();

        bool FillGraph2DData(IResultsPresentationService PrintService, MultipleDataGraph2DRegular dataGraph2DS,
            IResultClass resultClass);

        void FillDataForDocument(IResultsPresentationService printService, BlockCollection document,
            IResultClass resultClassSM,bool ixvolix = false);

        void FillDataForDocument(IResultsPresentationService printService, StringBuilder document, ProtocolModel Model,
            IResultClass resultClassSM, bool ixvolix = false);

        IResultsData Fill3DSceneData(IResultsPresentationService printService, IDataModel PresentationDataModel,
            IResultClass resultClass);

        void SetCheckValue(string checkValue);
        /// <summary>
        /// The presentation service comes back through a ref parameter rather than a return value,
        /// so the caller passes a variable that the implementation may assign.
        /// </summary>
        void GetPresentationService(string nameService, ref IResultsPresentationService servicePresentationObject);
        void SetResultsSettings(IResultsSettings resultsSettings);
        string GetLastError();

        /// <summary>
        /// The requested shift goes in as dx and a resulting value comes back through the ref
        /// argument retDx; the Down variant has the same shape.
        /// </summary>
        void Scene2DSectionUP(double dx, ref double retDx);
        void Scene2DSectionDown(double dx, ref double retDx);
    }
}
