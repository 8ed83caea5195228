using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Documents;
using CI.BasicTypes.StandardWindows;
using CI.ControlLibraryWpf;
using CI.DataModel;
using CI.SceneDrw2D;
using GALVENO.Graph2D;
using GALVENO.StructModel;
using GALVENO.StructModel.Loading;
using GALVENO.UI.StructModel.HtmlProtocol;

namespace GALVENO.Results
{
    /// <summary>
    /// Joins a results action service (the one a derived provider makes for a service name) with
    /// the presentation service it hands back, and keeps the results settings both work on.
    /// The callers (125's steel check, 112's tendon designer, 010's 2D provider) call InitData
    /// first, then SetSelection, then the check, document or scene members.
    /// </summary>
    public abstract class ServiceProviderBase
    {
        protected IResultsActionService serviceAction;

        protected IResultsPresentationService servicePresentationObject;

        protected ResultsSettings resultsSettings;

        protected IResultsServiceSettings resultsServiceSettings;

        protected IResultClassProvider resultClassProvider;

        /// <summary>
        /// The service name the action service was made for: the part of the command before
        /// its first dot ("Member1DInternalForces.N" gives "Member1DInternalForces").
        /// </summary>
        protected string nameService;

        /// <summary>
        /// Makes serviceAction for the name and fills servicePresentationObject from it.
        /// </summary>
        protected abstract void InitServiceImpl(string nameService);

        /// <summary>
        /// Makes the services for the command's service name (again only when the name changes),
        /// and hands them the settings: the global results settings go into the service's own
        /// ResultsSettings, which the service settings then carry.
        /// </summary>
        public void InitData(ResultsSettingsGlobal resultsSettingsGlobal, string command, IResultsServiceSettings settings)
        {
            string name = GetServiceName(command);
            if (serviceAction == null || name != nameService)
            {
                nameService = name;
                InitServiceImpl(name);
                // The presentation service's own settings hold the result properties and type its
                // InitService registered (N, Vy, ... of the internal forces), which the checks read.
                resultsSettings = servicePresentationObject?.ResultsSettings as ResultsSettings;
            }

            resultsServiceSettings = settings;
            resultsSettings = settings.ResultsSettings ?? resultsSettings ?? new ResultsSettings();
            resultsSettings.ResultsSettingsGlobal = resultsSettingsGlobal;
            settings.ResultsSettings = resultsSettings;

            if (servicePresentationObject != null)
            {
                servicePresentationObject.ResultsSettings = resultsSettings;
            }
            serviceAction.SetSettingsData(settings);
            serviceAction.SetResultsSettings(resultsSettings);
        }

        /// <summary>
        /// The items the results are read for replace the previous selection.
        /// </summary>
        /// <remarks>The third argument is null at every caller that compiles against this version.</remarks>
        public void SetSelection(IResultClassProvider resultClassProvider, IList<IModelItem> selection, object checkMember = null)
        {
            this.resultClassProvider = resultClassProvider;
            SelectionItemList list = resultsSettings.SelectionItemList;
            list.ClearUI(true);
            if (selection == null)
            {
                return;
            }
            foreach (IModelItem item in selection)
            {
                list.AddItemToSelectionUI(item);
            }
        }

        public bool IsChecked(IStructuralModel structModel, string commandAction)
        {
            return servicePresentationObject != null && servicePresentationObject.IsChecked(structModel, resultsSettings, commandAction);
        }

        public void SetChecked(IStructuralModel structModel, string commandAction)
        {
            servicePresentationObject?.SetChecked(structModel, resultsSettings, commandAction);
        }

        public void SetMultiple(IStructuralModel structModel, string commandAction, double multiple)
        {
            servicePresentationObject?.SetMultiple(structModel, resultsSettings, commandAction, multiple);
        }

        public void UpdateResultsSettings(IStructuralModel structModel, string commandAction)
        {
            servicePresentationObject?.UpdateSettings(structModel, resultsSettings, commandAction);
        }

        public void StartCheck()
        {
            serviceAction.StartCheck();
        }

        /// <summary>
        /// Writes the results of the class (the class the service finds for itself when null) into
        /// the document's blocks.
        /// </summary>
        public void PrezentPreview(BlockCollection document, IResultClass resultClass, bool ixvolix)
        {
            serviceAction.FillDataForDocument(servicePresentationObject, document, resultClass, ixvolix);
        }

        /// <summary>
        /// Writes the results as HTML text for the protocol model.
        /// </summary>
        public void PrezentPreview(StringBuilder document, ProtocolModel model, IResultClass resultClass, bool ixvolix = false)
        {
            serviceAction.FillDataForDocument(servicePresentationObject, document, model, resultClass, ixvolix);
        }

        /// <summary>
        /// Fills the graphs of the class with the given graph settings (the graph's own when null)
        /// and draws them into the control's scene, sized like the control. Nothing is drawn when
        /// the service fills no graph.
        /// </summary>
        public bool Prezent2DScene(SceneControl2D sceneControl2D, IResultClass resultClass, SettingsMultipleGraph2D settings)
        {
            MultipleDataGraph2DRegular dataGraph = settings == null ? new MultipleDataGraph2DRegular() : new MultipleDataGraph2DRegular(settings);
            if (!serviceAction.FillGraph2DData(servicePresentationObject, dataGraph, resultClass))
            {
                return false;
            }
            GraphPresenter10000 graphPresenter = new GraphPresenter10000(sceneControl2D.Height, sceneControl2D.Width);
            Scene2D scene = new Scene2D();
            graphPresenter.Prezent(dataGraph, scene);
            sceneControl2D.UpdateScene(scene);
            return true;
        }

        private static string GetServiceName(string command)
        {
            if (command == null)
            {
                return string.Empty;
            }
            string[] parts = command.Split(new char[] { '.' }, StringSplitOptions.RemoveEmptyEntries);
            return parts.Length > 0 ? parts[0] : string.Empty;
        }
    }
}
