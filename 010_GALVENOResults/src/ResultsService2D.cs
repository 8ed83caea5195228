/*
 * Runs a results check for 2D members and turns the results into a document or 3D scene data.
 * GetPresentationService picks a presentation service by name and remembers it. StartCheck updates
 * the global result class from that service and loads results through a provider taken from the
 * first solver result manager. FillDataForDocument then builds governing combinations into the
 * shared extreme list, prints the grid and adds a combination table; Fill3DSceneData builds
 * per-element drawing data instead. SetSettingsData and GetPresentationService must run before
 * StartCheck, and StartCheck before either fill method, because those paths dereference the
 * settings, the remembered service and the provider.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using CI.DataModel;
using GALVENO.StructModel;
using GALVENO.StructModel.Structure;
using CI.Common.Tools;
using GALVENO.StructModel.Loading;
using GALVENO.Services.Common;
using GALVENO.UI.StructModel.HtmlProtocol;
using GALVENO.Graph2D;
using System.Windows.Documents;
using GALVENO.Results.Presenter;
using GALVENO.ServiceTypes;
using GALVENO.ServiceTypes.Names;
 using GALVENO.Services;
namespace GALVENO.Results
{
    class ResultsService2D :  IResultsActionService
    {
        /// <summary>
        /// Created at most once by ReadResults and reused on every later check. It stays null until
        /// a structural model is present in ServiceInputParam, yet PreparePrintObject and
        /// Fill3DSceneData dereference it.
        /// </summary>
        private IFemResultsProvider reader = null; // only for read reuslts from Structural Model
        /// <summary>
        /// Filled by PreparePrintObject and read by the presentation service when it prints the
        /// grid. It is cleared at the start of PreparePrintObject and again at the end of
        /// FillDataForDocument.
        /// </summary>
        private ExtremeSelectionList extremeSelectionList = new ExtremeSelectionList(true, true);
        /// <summary>
        /// The service chosen by the last GetPresentationService call. Its GetTypeClass decides the
        /// result class in StartCheck, Fill3DSceneData and PreparePrintObject, even when a
        /// different printService is passed to those methods.
        /// </summary>
        private IResultsPresentationService servicePresentationObjectL;
        private IResultsServiceSettings resultsServiceSettings = null;

        public ResultsService2D()
        {
           
        }

        #region IResultsActionService Members

        public void SetSettingsData(IResultsServiceSettings resultsServiceSettings)
        {
            this.resultsServiceSettings = resultsServiceSettings;
        }

        public void SetCheckValue(string name)
        {
        }

        /// <summary>
        /// Maps a service name to a new presentation service instance, for example "View2DReaction"
        /// to IDAReactionInNodes. Any unknown name falls back to the internal forces service, so
        /// the ref parameter is assigned on every call.
        /// </summary>
        public void GetPresentationService(string nameService, ref IResultsPresentationService servicePresentationObject)
        {
            if (nameService == "Member2DInternalForces")
            {
                IDAMacro2DInternalForcesPrint printService = new IDAMacro2DInternalForcesPrint();
                servicePresentationObject = printService;
            }
            else if (nameService == "Member2DDeformation")
            {
                IDANodeDeformationPrint printService = new IDANodeDeformationPrint();
                servicePresentationObject = printService;
            }   
            else if (nameService == "View2DReaction")
            {
                IDAReactionInNodes printService = new IDAReactionInNodes(); 
                servicePresentationObject = printService;
            }
            else if (nameService == "View2DStress2D")
            {
                IDAMacro2DStress printService = new IDAMacro2DStress();
                servicePresentationObject = printService;
            }
            else
            {
                IDAMacro2DInternalForcesPrint printService = new IDAMacro2DInternalForcesPrint();
                servicePresentationObject = printService;
            }
            servicePresentationObjectL = servicePresentationObject;
        }
        public void SetResultsSettings(IResultsSettings resultsSettings)
        {
        }
        


        /// <summary>
        /// When the settings or their global part are null, the result class update is skipped but
        /// results are still read. resultsServiceSettings itself must already have been set through
        /// SetSettingsData.
        /// </summary>
        public void StartCheck()
        {
            if (resultsServiceSettings.ResultsSettings != null && resultsServiceSettings.ResultsSettings.ResultsSettingsGlobal != null)
                resultsServiceSettings.ResultsSettings.ResultsSettingsGlobal.UpdateResultClass(servicePresentationObjectL.GetTypeClass(resultsServiceSettings.ResultsSettings.ResultsSettingsGlobal.ResultClassProvider));
            ReadResults();


        }

        public void FillDataForDocument(IResultsPresentationService printService, StringBuilder document, ProtocolModel model, IResultClass resultClassSM, bool ixvolix = false)
        { 
        }

        /// <summary>
        /// The order matters: PreparePrintObject fills extremeSelectionList, the grid is printed
        /// from that list, then the combination table is added and the list is cleared.
        /// printService must also implement IResultsComparer, because PreparePrintObject casts it.
        /// </summary>
        public void FillDataForDocument(IResultsPresentationService printService, BlockCollection document, IResultClass resultClassSA, bool ixvolix = false)
        {
            IDictionary<int, GALVENO.StructModel.Loading.CombiDescription> dictionaryCombin = null;
            dictionaryCombin = PreparePrintObject(printService,resultClassSA);
            PreparePrintObjectForGrid(printService, document, resultClassSA);
            // When ixvolix is true, the table of governing combinations is left out of the document.
            if (ixvolix == false)
            {
                // Null when ResultsSettings is null or the provider returned no dangerous
                // combinations; in either case only the grid is added.
                if (dictionaryCombin != null)
                {
                    // Each governing combination appears once, because the dictionary is keyed by
                    // combination id.
                    IList<GALVENO.StructModel.Loading.CombiDescription> listCombi = dictionaryCombin.Values.ToList<GALVENO.StructModel.Loading.CombiDescription>();     
                    DangerousCombiListPresenter presenter = new DangerousCombiListPresenter(listCombi);   
                    presenter.DataContext = listCombi;
                    document.Add(presenter);
                }
            } 
            // Clearing here keeps extremes from this document out of the next call.
            extremeSelectionList.Clear();
        }

        private void PreparePrintObjectForGrid(IResultsPresentationService printService, BlockCollection document, IResultClass resultClassSA)
        {
           printService.PreparePrintObjectForDocument(extremeSelectionList, 
               resultsServiceSettings.ServiceInputParam, document, resultClassSA);
        }

        /// <summary>
        /// Clears the presentation model first, so an early null return leaves the scene empty. The
        /// combinations come either from the passed result class or from the load evaluation type
        /// of the remembered service.
        /// </summary>
        public GALVENO.Results.Presenter.IResultsData Fill3DSceneData(IResultsPresentationService printService, CI.DataModel.IDataModel PresentationDataModel, IResultClass resultClassSA)        
        {
            PresentationDataModel.ClearDataList();
            int sizeList = resultsServiceSettings.ResultsSettings.SelectionItemList.List.Count;    
            GALVENO.Results.Presenter.IResultsData resultsData = new GALVENO.Results.Presenter.ResultsData(resultsServiceSettings.ResultsSettings); 
            IModelItem modelItemDangerousCombinationProvider = null;
            if (resultClassSA == null)
            {
                // With no result class given, the input combination is derived from the load
                // evaluation type that matches the remembered service's result class.
                ITypeLoadEvaluation tload =  resultsServiceSettings.ResultsSettings.ResultsSettingsGlobal.GetTypeLoadEvaluation(servicePresentationObjectL.GetTypeClass(resultsServiceSettings.ResultsSettings.ResultsSettingsGlobal.ResultClassProvider));
                modelItemDangerousCombinationProvider  =  resultsServiceSettings.StructuralModel.GetDangerousCombiProvider().GetInputLCC(resultsServiceSettings.StructuralModel.ContainerStorage, tload);
                // get InputLCC for load evaluation method
            }
            else
                modelItemDangerousCombinationProvider = resultClassSA;

            List <GALVENO.StructModel.Loading.CombiDescription> lccc = resultsServiceSettings.StructuralModel.GetDangerousCombiProvider().GetLinearCombinations(resultsServiceSettings.StructuralModel.ContainerStorage, modelItemDangerousCombinationProvider);
            // With no linear combination there is nothing to draw, and the caller receives null
            // instead of result data.
            if (lccc == null || lccc.Count < 1)
                return null;

            // Node displacements are taken from the first linear combination only, lccc[0].
            if (resultsData.NodesDxyz == null)
                resultsData.NodesDxyz = reader.NodesDxyz(lccc[0]);

            for (int i = 0; i < sizeList; i++)
            {
                IModelItem item = resultsServiceSettings.ResultsSettings.SelectionItemList.List[i];
                // Only IElement2D items are read and drawn; every other selected item is skipped.
                if (item is GALVENO.StructModel.Structure.IElement2D)
                {
                    resultsData.ReadDataFromAnalysisModel(item as IElement2D, resultsServiceSettings.ServiceInputParam.AnalysisModel, reader, modelItemDangerousCombinationProvider as GALVENO.StructModel.Loading.IResultClass);
                    int numSec2D = reader.GetNumSection(item);
                    if (lccc != null)
                    {
                        Results2DDataDraw3D resultsData2D = new Results2DDataDraw3D(item as IElement2D,
                            resultsServiceSettings.ServiceInputParam.AnalysisModel, resultsData, resultsServiceSettings.ResultsSettings);
                        PresentationDataModel.AddDataElement(resultsData2D);
                    }
                }
            }
            // Extremes are prepared once, after every selected element has been read into
            // resultsData.
            resultsData.PrepareExtremes();
            return resultsData;
        }

        public bool FillGraph2DData(IResultsPresentationService printService, MultipleDataGraph2DRegular dataGraph2DS, IResultClass resultClass)
        {
            return true; 
        }

        public string GetLastError()
        {
            return string.Empty; 
        }

        #endregion

        /// <summary>
        /// The provider is requested only while reader is null. It is keyed by the TypeResults in
        /// effect at that moment, so a later change of result type does not replace it. On each
        /// read, temporary results are cleared before new ones are read, so values from an earlier
        /// read do not mix with the new ones.
        /// </summary>
        private void ReadResults()
        {
            if (reader == null && resultsServiceSettings.ServiceInputParam.StructuralModel != null)
            {
                ISolverResultManager solManager = resultsServiceSettings.ServiceInputParam.ProjectResultManager.GetFirstSolverResultManager(); 
                
                reader = solManager.GetResultProvider(resultsServiceSettings.ServiceInputParam, resultsServiceSettings.ResultsSettings.TypeResults);   
            }
            if (reader != null)
            {
                reader.ClearTemporaryResultsInProvider();
                    reader.ReadResults(resultsServiceSettings.ResultsSettings);
            }
        }

        /// <summary>
        /// Collects one or more extreme items per section, combination and component. It reduces
        /// them in three stages (per section, per member, then across all selected members) and
        /// returns the governing combinations keyed by id. It returns null when settings are
        /// missing or no dangerous combinations exist.
        /// </summary>
        private IDictionary<int,GALVENO.StructModel.Loading.CombiDescription> PreparePrintObject(IResultsPresentationService servicePrintObject, IResultClass resultClassSA)
        {
            if (resultsServiceSettings.ResultsSettings == null) return null;
            int countObjPanel = resultsServiceSettings.ResultsSettings.SelectionItemList.List.Count;
            extremeSelectionList.Clear();
            // The explicit cast throws InvalidCastException when the service does not implement
            // IResultsComparer.
            extremeSelectionList.SetObjects(resultsServiceSettings.ResultsSettings, (IResultsComparer)servicePrintObject);     
            IModelItem modelItemDangerousCombinationProvider = null;
            if (resultClassSA == null)
            {
                TypeResultsClass typeClass = servicePresentationObjectL.GetTypeClass(resultsServiceSettings.ResultsSettings.ResultsSettingsGlobal.ResultClassProvider);
                 // This path asks the provider for the result class directly, whereas
                 // Fill3DSceneData goes through the load evaluation type.
                 modelItemDangerousCombinationProvider = resultsServiceSettings.ResultsSettings.ResultsSettingsGlobal.ResultClassProvider.GetResultsClass(typeClass, true);
            }
            else
                modelItemDangerousCombinationProvider = resultClassSA;
            IDictionary<int, GALVENO.StructModel.Loading.CombiDescription> dictionaryCombin = new Dictionary<int, GALVENO.StructModel.Loading.CombiDescription>();

            IDangerousCombiSetup setup = resultsServiceSettings.StructuralModel.GetDangerousCombiProvider().CreateDangerousCombiSetup();
            // The presentation service configures the dangerous combination setup before the
            // combinations are selected with it.
            servicePrintObject.FillDangerousCombiSetupReport(resultsServiceSettings.ResultsSettings, setup);
            var SelectedItems = resultsServiceSettings.ResultsSettings.SelectionItemList.List;
            var Results = reader.GetResultsStorage(resultsServiceSettings.ResultsSettings.TypeResults);
            var Settings = reader.ResultsSettings;

            IList<GALVENO.StructModel.Loading.CombiDescription> lccc = resultsServiceSettings.StructuralModel.GetDangerousCombiProvider().GetDangerousCombinations(resultsServiceSettings.StructuralModel, Results, Settings, SelectedItems, modelItemDangerousCombinationProvider, setup);


            if (lccc == null) return null;
            
            for (int i = 0; i < countObjPanel; i++)
            {
                IModelItem item = resultsServiceSettings.ResultsSettings.SelectionItemList.List[i];
                int numSec2D = reader.GetNumSection(item);
                for (int j = 0; j < numSec2D; j++)
                {
                    IIdentSection identsect = null;
                    double dx = 0.0;
                    // The local dx stays 0.0 when passed to GetResultsVal. The section position
                    // comes back from GetDx in identsect, and each item stores it in its dx field.
                    FEMIdent femIdent = new FEMIdent(true, j);
                    reader.GetDx(resultsServiceSettings.ResultsSettings.TypeResults, item, femIdent, ref identsect);
                    // GetDx must return a FemIdent; otherwise femIdent1 is null and the next line
                    // throws NullReferenceException.
                    FemIdent femIdent1 = identsect as FemIdent;
                    // A section whose element and node are both 0 adds no items and gets no
                    // section extreme.
                    if (femIdent1.Elem != 0 || femIdent1.Node != 0)
                    {
                        for (int k = 0; k < lccc.Count; k++)
                        {
                            GALVENO.StructModel.Loading.CombiDescription ld = lccc[k];
                            float[] result;
                            reader.GetResultsVal(resultsServiceSettings.ResultsSettings.TypeResults, item, femIdent, dx, ref ld, out result);
                            // In Section mode each combination adds one item with InxProperty -1
                            // covering the whole result array. Otherwise each component adds its
                            // own item sharing that array. For example, six components and three
                            // combinations give 3 items in Section mode and 18 otherwise.
                            if (resultsServiceSettings.ResultsSettings.ResultsSettingsGlobal.Extreme == ResultsExtreme.Section)
                            {
                                ExtremeItem item1 = new ExtremeItem(item, ref ld);
                                item1.InxArray = 0;
                                item1.section = j;
                                item1.SectionIdent = femIdent;
                                item1.InxProperty = -1;
                                item1.dx = identsect;
                                item1.obj = result;
                                extremeSelectionList.AddItem(item1);
                            }
                            else
                            {
                                for (int l = 0; l < result.GetLength(0); l++)
                                {
                                    ExtremeItem item1 = new ExtremeItem(item, ref ld);
                                    item1.InxArray = 0;
                                    item1.section = j;
                                    item1.SectionIdent = femIdent;
                                    item1.InxProperty = l;
                                    item1.dx = identsect;
                                    item1.obj = result;
                                    extremeSelectionList.AddItem(item1);
                                }
                            }
                        }
                        // sekce 
                        extremeSelectionList.SectionExtreme();
                    }
                }
                extremeSelectionList.MemberExtreme();
            }
            extremeSelectionList.GlobalExtreme();          // extreme extreme global for all selectionlist objects
            // fields for output
            foreach (ExtremeItem eitem in extremeSelectionList.ListExt)
            {
                if (dictionaryCombin.ContainsKey(eitem.CombiDescription.Id) == false)
                    dictionaryCombin.Add(eitem.CombiDescription.Id, eitem.CombiDescription);
            }
            return dictionaryCombin;
        }
        #region IResultsActionService Members

        public void Scene2DSectionUP(double dx, ref double retDx)
        {
        }

        public void Scene2DSectionDown(double dx, ref double retDx)
        {
        }

        #endregion
    } 
}
