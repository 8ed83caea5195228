/*
 * Gathers the internal forces and deformations of 1D members under dangerous load combinations and
 * turns them into report tables, 3D beam diagrams and 2D graphs. StartCheck runs first: it
 * refreshes the result class and opens the results reader. Each fill method then asks the
 * structural model's combination provider for the dangerous combinations of the selected items and
 * reads values station by station through that reader. Report fills push the values into the
 * shared extremeSelectionList, which the table writers read and FillDataForDocument then clears.
 * When prestress settings are active, forces are computed from primary and secondary prestress
 * results instead of being read directly. Scene2DSectionUPDown maps a position along the selected
 * chain of members to a member and a local offset, for section stepping and for 2D section
 * extremes.
 */
using CI.Extensions;
using PrideZa.ReportTools.Helpers;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Resources;
using System.Text;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;
using CI.DataModel;
using CI.Geometry3D;
using GALVENO.Graph2D;
using GALVENO.Graph2D.GraphPresenter10000;
using CI.ResultsStorage;
using GALVENO.Results.Presenter;
using CI.ServicesCommon;
using CI.ServiceTypes.CheckMember;
using GALVENO.StructModel;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Loading;
using GALVENO.StructModel.Loading.DangerousCombinations;
using GALVENO.StructModel.Structure;
using GALVENO.UI.Common.HtmlProtocol;
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using GALVENO.UI.StructModel.HtmlProtocol;
using CI.WpfControlLib.FW6.ResultsTextPresentation;
using Extension = GALVENO.Extension;
using MessageBox = GALVENO.UI.Common.MessageBox;
using ResultsProvider;
using PrideZa.ReportTools;
using CI.Common;
using CI.Common.Units;
using CI.Common.CheckMember;
using GALVENO.StructModel.Results;
using GALVENO.StructModel.Plasticity;
using StructuralModelTools;
using GALVENO.Analysis;
using AnalysisModel;
using GALVENO.StructModel.VolumeLoad;
using IViewBase = PrideZa.ReportTools.IViewBase;

namespace GALVENO.Results
{
   /// <summary>
   /// Results action service for 1D members. SetSettingsData must run before anything else, because
   /// every method reads resultsServiceSettings without a null check. StartCheck (through
   /// ReadResults) must run before the fill methods, because only Fill3DSceneDataBeam guards
   /// against a missing reader.
   /// </summary>
   public class ResultsService1D : IResultsActionService
    {
        /// <summary>
        /// Result provider, created lazily in ReadResults from the first solver result manager. It
        /// is only created while it is null, so once set it is reused for every later call on this
        /// instance, whatever the result type.
        /// </summary>
        IFemResultsProvider reader;

        /// <summary>
        /// Presentation object from the last GetPresentationService call. StartCheck and the
        /// live-load lookups ask it for the result type class, so GetPresentationService has to be
        /// called before them.
        /// </summary>
        IResultsPresentationService servicePresentationObjectL;

        /// <summary>
        /// Settings holder supplied by SetSettingsData. It carries the results settings, the
        /// structural model and the service input parameters used by every path.
        /// </summary>
        IResultsServiceSettings resultsServiceSettings;

        /// <summary>
        /// Extremes shared by the report paths. The document fills clear it and refill it, the grid
        /// writers read it, and FillDataForDocument clears it again after writing, so its contents
        /// only last for one report call.
        /// </summary>
        ExtremeSelectionList extremeSelectionList = new ExtremeSelectionList(true, true);
        public ResultsService1D()
        {
        }

        #region interface methods

        /// <summary>
        /// Keeps the reference rather than a copy. Settings changed by the caller later are seen by
        /// the next call, and the Extreme value changed in FillDataForDocumentStandard is visible
        /// to the caller.
        /// </summary>
        public void SetSettingsData(IResultsServiceSettings resultsServiceSettings)
        {
            this.resultsServiceSettings = resultsServiceSettings;
        }

        /// <summary>
        /// Accepts the interface call and stores nothing. Results settings are always taken from
        /// resultsServiceSettings.
        /// </summary>
        public void SetResultsSettings(IResultsSettings resultsSettings)
        {

        }

        /// <summary>
        /// Accepts the interface call and stores nothing.
        /// </summary>
        public void SetCheckValue(string name)
        {

        }

        /// <summary>
        /// Picks the presentation object by service name and also remembers it in
        /// servicePresentationObjectL. "Member1DDeformationAction" gives deformation printing and
        /// "FEResultsReactions" gives node reactions. Any other name, including
        /// "Member1DInternalForces", falls through to internal forces.
        /// </summary>
        public void GetPresentationService(string nameService, ref IResultsPresentationService servicePresentationObject)
        {
            // A name that matches no case (for example an empty string) still yields the
            // internal-forces presenter through the default label.
            switch (nameService)
            {
                case "Member1DDeformationAction":
                    servicePresentationObject = new IDABeamDeformationPrint();
                    break;
                case "FEResultsReactions":
                    servicePresentationObject = new NodeReactionsPrint();
                    break;
                case "Member1DInternalForces":
                default:
                    servicePresentationObject = new IDABeamInternalForces();
                    break;
            }
            servicePresentationObjectL = servicePresentationObject;
        }

        public void StartCheck()
        {
            // The result class is only updated when both the settings and their global part exist.
            // It is updated before ReadResults, so the reader receives settings that already carry
            // the new class.
            if (resultsServiceSettings.ResultsSettings != null && resultsServiceSettings.ResultsSettings.ResultsSettingsGlobal != null)
            {
                resultsServiceSettings.ResultsSettings.ResultsSettingsGlobal.UpdateResultClass(servicePresentationObjectL.GetTypeClass(resultsServiceSettings.ResultsSettings.ResultsSettingsGlobal.ResultClassProvider));
            }
            // Opens the reader on the first call and rereads the results on every call.
            ReadResults();
        }
        #endregion

        #region document methods

        /// <summary>
        /// HTML overload. It writes the result tables from the extremes already collected in
        /// extremeSelectionList, so a Fill*ForDocument* method must have filled the list first.
        /// </summary>
        private void PreparePrintObjectForGrid(IResultsPresentationService printService, ProtocolModel model, StringBuilder document, IResultClass resultClassSM)
        {
            // Everything written comes from extremeSelectionList and the settings.
            AddTableInternalForces(printService, document, model);
        }

        /// <summary>
        /// One row of the critical-combination table. GetcriticalCombiTableColDef binds its columns
        /// to LoadCaseInx and Description by property name, so renaming these properties breaks the
        /// table.
        /// </summary>
        public class ResultsCombiDescription
        {
            public string Name { get; set; }
            public string LoadCaseInx { get; set; }
            public string Description { get; set; }

        }

        /// <summary>
        /// Writes the report header, then a table with one row per final extreme, then a table of
        /// the distinct critical combinations. Both tables use alternating row colours and the
        /// requested culture. The data comes from extremeSelectionList.ListExt, which must already
        /// be filled and reduced.
        /// </summary>
        public void AddTableInternalForces(IResultsPresentationService printService, StringBuilder sb, ProtocolModel model)
        {
            // Rows of the critical-combination table, de-duplicated by encoded description further
            // down.
            List<ResultsCombiDescription> listOfCombinationDescriptions = new List<ResultsCombiDescription>();
            //Table internal forces
            printService.GetHeaderTableHtml(sb, resultsServiceSettings.ServiceInputParam, model.RequiredCulture, resultsServiceSettings.ResultsSettings, null, extremeSelectionList);

            // Only the keys matter here. The values stay 0, and the count of keys tells how many
            // different model items appear among the extremes.
            Dictionary<int, int> dictCntMembers = new Dictionary<int, int>();
            // One BeamResults row per extreme, in the order of ListExt.
            IList<Object> listOfBeamResults = new List<Object>();

            // here create resultStorage and returns resultProvider for 1D
            resultsServiceSettings.ServiceInputParam.ProjectResultManager.GetFirstSolverResultManager().GetResultProvider(resultsServiceSettings.ServiceInputParam, GALVENO.StructModel.Results.TypeResults.INTERN_FORCES);

            // Each extreme yields exactly one results row. Extremes that share a combination
            // description add only one row to the combination table.
            foreach (ExtremeItem itemExtr in extremeSelectionList.ListExt)
            {
                int cntMembers;
                int id = itemExtr.ModelItem.Id;

                // Records the item id the first time it is seen. The count is read at the table
                // build below to choose the column layout.
                bool isOK = dictCntMembers.TryGetValue(id, out cntMembers);
                if (!isOK)// potrebujem len pocet roznych items
                {
                    dictCntMembers.Add(id, 0);
                }

                //Add dangerous combination into the description table
                ResultsCombiDescription combinationDescription = listOfCombinationDescriptions.Where(c => c.Description == ProtocolHelpersCs.EncodeSpecialCharacters(itemExtr.CombiDescription.Description)).FirstOrDefault();
                // A new combination row is created only when no existing row has the same encoded
                // description. Two combinations with identical descriptions therefore share one
                // row labelled with the first one's name.
                if (combinationDescription == null)
                {
                    string name;
                    // A combination whose input name is the single character '\0' is shown as
                    // "--". For example, Id 7 gives "--(7)"; otherwise the name is used, as in
                    // "LC2(7)".
                    if (itemExtr.CombiDescription.CombinationInput.Name == "\0")
                    {
                        name = "--" + "(" + itemExtr.CombiDescription.Id.ToString() + ")";
                    }
                    else
                    {
                        name = itemExtr.CombiDescription.CombinationInput.Name + "(" + itemExtr.CombiDescription.Id.ToString() + ")";
                    }

                    // Both fields are encoded with EncodeSpecialCharacters, the same way as the
                    // value compared in the lookup above, so the duplicate check compares like
                    // with like.
                    ResultsCombiDescription building = new ResultsCombiDescription()
                    {
                        LoadCaseInx = ProtocolHelpersCs.EncodeSpecialCharacters(name),
                        Description = ProtocolHelpersCs.EncodeSpecialCharacters(itemExtr.CombiDescription.Description)
                    };
                    listOfCombinationDescriptions.Add(building);
                }

                //Add Beam results into the list for result table
                BeamResults beam1 = new BeamResults();
                // ModelItem is used as a 1D member here, or ModelItem2 when ModelItem is a
                // cross-section. Its label is "M" plus the id, e.g. M12.
                IMember1D memberFEA = (itemExtr.ModelItem as IMember1D) ?? (itemExtr.ModelItem2 as IMember1D);
                beam1.Beam = "M" + memberFEA.Id.ToString();
                beam1.SetBeam(memberFEA);
                // Position of the extreme along the member, as stored in the extreme's section
                // identifier.
                beam1.Dx = itemExtr.dx.GetDx();
                beam1.IdKey = itemExtr.CombiDescription.Id.ToString();
                // Same labelling rule as the combination table, so a row's Lc matches the
                // LoadCaseInx of its combination row.
                if (itemExtr.CombiDescription.CombinationInput.Name == "\0")
                {
                    beam1.Lc = "--" + "(" + itemExtr.CombiDescription.Id.ToString() + ")";
                }
                else
                {
                    beam1.Lc = itemExtr.CombiDescription.CombinationInput.Name + "(" + itemExtr.CombiDescription.Id.ToString() + ")";
                }

                // Always six doubles. When obj is null all six stay 0. Otherwise the first six
                // floats of obj are copied; design-matrix and 2D-section items carry ten values,
                // and only the six forces reach this table.
                beam1.Result = new double[6];
                if (itemExtr.obj != null)
                {
                    (beam1.Result as double[])[0] = ((float[])itemExtr.obj)[0];
                    (beam1.Result as double[])[1] = ((float[])itemExtr.obj)[1];
                    (beam1.Result as double[])[2] = ((float[])itemExtr.obj)[2];
                    (beam1.Result as double[])[3] = ((float[])itemExtr.obj)[3];
                    (beam1.Result as double[])[4] = ((float[])itemExtr.obj)[4];
                    (beam1.Result as double[])[5] = ((float[])itemExtr.obj)[5];
                }

            listOfBeamResults.Add(beam1);
        }

            // The flag passed to GetBriefColumnDefinition is true when the selection mode is
            // SelectedMembers or the extremes come from more than one distinct item. With one
            // member and another mode it is false.
            string listOfCombinationDescriptionsHTML = HtmlContentExtensions.ToHtmlString(ProtocolHelpersCs.WriteSimpleTable(new SimpleTable(listOfBeamResults, printService.GetBriefColumnDefinition(model.RequiredCulture, resultsServiceSettings.ResultsSettings.ResultsSettingsGlobal.ValueSelectionCheckType == ValueSelectionCheckType.SelectedMembers || dictCntMembers.Count > 1)) { UseAlternatingRowBackground = true }, model.RequiredCulture));
            sb.Append(listOfCombinationDescriptionsHTML);

            //Table critical Combination
            var criticalCombiHtml = ProtocolHelpersCs.WriteSimpleTable(new SimpleTable()
            {
                UseAlternatingRowBackground = true,
                ColumnsDefinition = GetcriticalCombiTableColDef(model.RequiredCulture),
                DataSource = listOfCombinationDescriptions
            }, model.RequiredCulture);

            // The combination table is appended after the results table, so it follows it in the
            // HTML.
            sb.Append(criticalCombiHtml);
            // Called after both tables have been appended.
            ProtocolHelpersCs.EndHeader(sb);
        }

        /// <summary>
        /// Column definitions for the critical-combination table. The binding names must match
        /// ResultsCombiDescription properties. The captions are read from the resources in the
        /// requested culture. The method is static, so it needs no service instance.
        /// </summary>
        public static IEnumerable<TableColumnDefinition> GetcriticalCombiTableColDef(CultureInfo requiredCulture)
        {
            ResourceManager rm = GALVENO.Results.Properties.Resources.ResourceManager;
            return new List<TableColumnDefinition>
                {
                    new TableColumnDefinition("LoadCaseInx", rm.GetString("Combination", requiredCulture)),
                    new TableColumnDefinition("Description", rm.GetString("CriticalCombination", requiredCulture))
                };
        }

        /// <summary>
        /// Document overload. The print service writes the extremes gathered in
        /// extremeSelectionList into the WPF block collection.
        /// </summary>
        private void PreparePrintObjectForGrid(IResultsPresentationService printService, BlockCollection document, IResultClass resultClassSA)
        {
            printService.PreparePrintObjectForDocument(extremeSelectionList, resultsServiceSettings.ServiceInputParam, document, resultClassSA);
        }
        #endregion

        #region IResultsService1D
        /// <summary>
        /// Steps the 2D section cut forward (up = 1) to the next station beyond dx. The new global
        /// position comes back in retDx. The member lists are local and thrown away.
        /// </summary>
        public void Scene2DSectionUP(double dx, ref double retDx)
        {
            List<IMember1D> mbL = new List<IMember1D>();
            List<double> posMBL = new List<double>();
            Scene2DSectionUPDown(1, dx, ref retDx, ref mbL, ref posMBL);
        }

        /// <summary>
        /// Steps the 2D section cut backward (up = -1) to the station before dx, with retDx as the
        /// result.
        /// </summary>
        public void Scene2DSectionDown(double dx, ref double retDx)
        {
            List<IMember1D> mbL = new List<IMember1D>();
            List<double> posMBL = new List<double>();
            Scene2DSectionUPDown(-1, dx, ref retDx, ref mbL, ref posMBL);
        }

        /// <summary>
        /// Treats the selected items (in ListUI order) as a chain. For up == 0 it finds the member
        /// and local offset at global position dx and appends them to mbL and posMBL. For up &gt; 0
        /// it sets retDx to the next station strictly after dx. For up &lt; 0 it sets retDx to the
        /// station before the first station at or after dx. Example with two members whose stations
        /// are 0, 2.5 and 5: dx = 6 and up = 1 give retDx 7.5 and posMB 1; dx = 6 and up = -1 give
        /// retDx 5.
        /// </summary>
        private void Scene2DSectionUPDown(int up, double dx, ref double retDx,
            ref List<IMember1D> mbL, ref List<double> posMBL)
        {


            // Reads ListUI, the UI selection order, while the fill methods iterate
            // SelectionItemList.List.
            int selectedItemsCount = resultsServiceSettings.ResultsSettings.SelectionItemList.ListUI.Count;
            // Global start of the current member. Only selected IMember1D items advance it, each
            // by the dx of its last station.
            double pos = 0;
            IMember1D mb = null;
            double posMB = 0;

            for (int i = 0; i < selectedItemsCount; i++)
            {
                IModelItem itemSel = resultsServiceSettings.ResultsSettings.SelectionItemList.ListUI[i];

                // Previous station, used by backward stepping. It is declared per selected item,
                // so at the first station of each selected member it is null and retDx falls back
                // to that member's start.
                IIdentSection dxSecPrev = null;
                // výber grupy dm
                if (itemSel is IDesignGroup)
                {
                    // Each design member of the group is located on its own, with positions
                    // measured from that design member's start.
                    IDesignGroup designGroup = itemSel as IDesignGroup;
                    foreach (IModelItem mbItem in (designGroup.GroupMembers))
                    {
                        // vyber dm
                        if (mbItem is IDesignMember)
                        {
                            // When stepping (up != 0) only the first design member reached is
                            // examined; the method returns right after it.
                            GetListOfPositoinsForDM(up, dx, ref retDx, ref mb, ref posMB, mbItem, ref dxSecPrev);
                            if (up != 0)
                            {
                                return;
                            }
                            // In locate mode every design member adds one entry, taken from what
                            // GetListOfPositoinsForDM left in mb and posMB.
                            mbL.Add(mb);
                            posMBL.Add(posMB);
                        }
                    }
                }

                // vyber dm
                if (itemSel is IDesignMember)
                {
                    // A directly selected design member is handled like one group entry: stepping
                    // returns at once, and locating appends one entry.
                    GetListOfPositoinsForDM(up, dx, ref retDx, ref mb, ref posMB, itemSel, ref dxSecPrev);
                    if (up != 0)
                    {
                        return;
                    }
                    mbL.Add(mb);
                    posMBL.Add(posMB);
                }

                // vyber membru
                if (itemSel is IMember1D)
                {
                    // Start of this member along the chain. The local offset is measured from it:
                    // dx 6 with a start at 5 gives offset 1.
                    double posSelectMember = pos;

                    // The dx of the last station is used as the member's length along the chain.
                    int numSection = reader.GetNumSection(itemSel);
                    IIdentSection dxSectionLast = null;
                    FEMIdent objLast = new FEMIdent(true, numSection - 1);
                    reader.GetDx(resultsServiceSettings.ResultsSettings.TypeResults, itemSel, objLast, ref dxSectionLast);

                    // Only a member whose end reaches dx can hold the target. Otherwise the loop
                    // moves on and pos grows by this member's length.
                    if (pos + dxSectionLast.GetDx() >= dx)
                    {
                        // Locate mode stops at the first member that reaches dx, so a direct
                        // member selection yields at most one entry.
                        if (up == 0)
                        {
                            mb = itemSel as IMember1D;
                            posMB = dx - posSelectMember;
                            mbL.Add(mb);
                            posMBL.Add(posMB);
                            return;
                        }

                        // Walks the stations in order to find the boundary next to dx.
                        for (int section = 0; section < numSection; section++)
                        {
                            IIdentSection dxSection = null;
                            FEMIdent obj = new FEMIdent(true, section);
                            reader.GetDx(resultsServiceSettings.ResultsSettings.TypeResults, itemSel, obj, ref dxSection);
                            if (up < 0)
                            {
                                // Backward: at the first station at or beyond dx, the previous
                                // station becomes retDx. If this is the member's first station,
                                // the member start is used. Example: stations 0, 2.5, 5 at pos 0
                                // and dx 5 give retDx 2.5.
                                if (pos + dxSection.GetDx() >= dx)
                                {
                                    if (dxSecPrev == null)
                                    {
                                        retDx = pos;
                                        mb = itemSel as IMember1D;
                                        posMB = dx - pos;
                                        return;
                                    }
                                    retDx = pos + dxSecPrev.GetDx();
                                    mb = itemSel as IMember1D;
                                    posMB = dx - pos;
                                    return;
                                }
                            }
                            else
                            {
                                // Forward uses a strict comparison, so a station lying exactly at
                                // dx is skipped. From dx 2.5 the cut moves to 5, not to 2.5.
                                if (pos + (dxSection.GetDx()) > dx)
                                {
                                    retDx = pos + (dxSection.GetDx());
                                    mb = itemSel as IMember1D;
                                    posMB = dx - pos;
                                    return;
                                }
                            }
                            // Remembered for the backward branch of the next station.
                            dxSecPrev = dxSection;
                        }
                    }
                    // A member that does not reach dx contributes its whole length, so the next
                    // member's positions are global.
                    pos += dxSectionLast.GetDx();
                }
            }
        }
        /// <summary>
        /// Same walk as the member branch of Scene2DSectionUPDown, but over the members of one
        /// design member, with pos starting at 0 at the design member's start. dxSecPrev is shared
        /// by reference, so backward stepping can use the last station of the previous member. With
        /// up == 0 it sets mb and posMB but does not stop: the station loop then takes the
        /// non-negative branch, so retDx also gets the next station beyond dx before returning.
        /// </summary>
        private void GetListOfPositoinsForDM(int up, double dx, ref double retDx, ref IMember1D mb, ref double posMB,
            IModelItem itemSel, ref IIdentSection dxSecPrev)
        {
            double pos = 0;
            // dm
            foreach (IModelItem mDM in (itemSel as IDesignMember).Members)
            {
                // Members of other types are skipped and add nothing to pos.
                if (mDM is IMember1D)
                {
                    int numSection = reader.GetNumSection(mDM);
                    IIdentSection dxSectionLast = null;
                    FEMIdent objLast = new FEMIdent(true, numSection - 1);
                    reader.GetDx(resultsServiceSettings.ResultsSettings.TypeResults, mDM, objLast, ref dxSectionLast);

                    // A member reaching dx is examined here. A member that ends before dx only
                    // adds its length.
                    if (pos + dxSectionLast.GetDx() >= dx)
                    {
                        // Locate mode records the first member that reaches dx. A later member can
                        // overwrite it only if no station of this one lies beyond dx.
                        if (up == 0)
                        {
                            mb = mDM as IMember1D;
                            posMB = dx - pos;
                        }

                        for (int section = 0; section < numSection; section++)
                        {
                            IIdentSection dxSection = null;
                            FEMIdent obj = new FEMIdent(true, section);
                            reader.GetDx(resultsServiceSettings.ResultsSettings.TypeResults, mDM, obj, ref dxSection);
                            if (up < 0)
                            {
                                if (pos + dxSection.GetDx() >= dx)
                                {
                                    if (dxSecPrev == null)
                                    {
                                        retDx = pos;
                                        mb = mDM as IMember1D;
                                        posMB = dx - pos;
                                        return;
                                    }
                                    retDx = pos + dxSecPrev.GetDx();
                                    mb = mDM as IMember1D;
                                    posMB = dx - pos;
                                    return;
                                }
                            }
                            else
                            {
                                if (pos + (dxSection.GetDx()) > dx)
                                {
                                    retDx = pos + (dxSection.GetDx());
                                    mb = mDM as IMember1D;
                                    posMB = dx - pos;
                                    return;
                                }
                            }
                            dxSecPrev = dxSection;
                        }
                    }
                    // Positions of the next member follow on from this member's end.
                    pos += dxSectionLast.GetDx();
                }
            }
        }

        #endregion
        /// <summary>
        /// Nothing to release: the reader and the extreme list stay with the instance.
        /// </summary>
        public void CloseProject()
        { }
        /// <summary>
        /// Clears the presentation model first, so a result type without 3D data leaves it empty
        /// rather than stale. Only internal forces and strains are drawn; every other type returns
        /// null.
        /// </summary>
        public IResultsData Fill3DSceneData(IResultsPresentationService printService, IDataModel PresentationDataModel, IResultClass resultClass)
        {
            PresentationDataModel.ClearDataList();

            switch (resultsServiceSettings.ResultsSettings.TypeResults)
            {
                case TypeResults.INTERN_FORCES:
                case TypeResults.STRAIN:
                    return Fill3DSceneDataBeam(printService, PresentationDataModel, resultClass);
                case TypeResults.EQUI_STRESSES:
                    return null;
                case TypeResults.NODE_DISPLACEMENT:
                case TypeResults.REACTIONS:
                case TypeResults.OUT_LOADS:
                case TypeResults.SUPPORT_REACTIONS:
                case TypeResults.LOADING:
                default:
                    return null;
            }
        }
        /// <summary>
        /// Builds one ResultsBeamDrawData3D per item that has dangerous combinations and adds it to
        /// PresentationDataModel. Every exit returns null, so the model is the only output.
        /// Ordinates are scaled afterwards, using the global minimum and maximum or the fatigue
        /// routine.
        /// </summary>
        public IResultsData Fill3DSceneDataBeam(IResultsPresentationService printService, IDataModel PresentationDataModel, IResultClass resultClassSA)
        {


            // Without a reader nothing is drawn, and the model stays cleared by Fill3DSceneData.
            if (reader == null)
            {
                return null;
            }
            int itemSelCount = resultsServiceSettings.ResultsSettings.SelectionItemList.List.Count;
            // One results container shared by all draw data built in this call.
            IResultsData resultsData = new ResultsData(resultsServiceSettings.ResultsSettings);
            // The reader is given the current settings before any result is read.
            reader.ResultsSettings = resultsServiceSettings.ResultsSettings;
            List<IResultsBeamDrawData3D> list = new List<IResultsBeamDrawData3D>();
            // Global extremes of the drawn ordinate over every item, station and combination; null
            // until the first value arrives.
            double? min = null;
            double? max = null;



            // The mean length of all members in the model, not only the selected ones, sets the
            // diagram scale. Element lengths are summed and divided by the member count: members
            // of 4 and 6 give 5.
            IContainer<IMember1D> mb1DC = resultsServiceSettings.StructuralModel.ContainerStorage.GetContainer<IMember1D>();
            double memberL = 0;

            foreach (KeyValuePair<int, IMember1D> m in mb1DC.GetElements())
            {
                foreach (IElement1D e in m.Value.Elements1D)
                {
                    memberL += GeomOperation.GetLength(e.LineSegment);
                }
            }

            memberL = memberL / mb1DC.GetElements().Count;

            IModelItem liveLoad = null;
            // With no explicit result class, the live load comes from the global result class
            // provider for the presenter's type class.
            if (resultClassSA == null)
            {
                TypeResultsClass typeResultsClass = servicePresentationObjectL.GetTypeClass(resultsServiceSettings.ResultsSettings.ResultsSettingsGlobal.ResultClassProvider);
                liveLoad = resultsServiceSettings.ResultsSettings.ResultsSettingsGlobal.ResultClassProvider.GetResultsClass(typeResultsClass, true);
            }
            else
                liveLoad = resultClassSA;

            ResultsBeamDrawData3D resultsBeamDataMin = null;
            ResultsBeamDrawData3D resultsBeamDataMax = null;

            // Fatigue envelope and spectrum types require combinations per stage, so
            // CalcCombiForStage is switched on for them.
            var dangerCombiSetup = resultsServiceSettings.StructuralModel.GetDangerousCombiProvider().CreateDangerousCombiSetup();
            if (resultsServiceSettings.ResultsSettings.ResultsSettingsGlobal.TypeCalcFatigue == TypeCalcFatigue.ActionEnvelope ||
                resultsServiceSettings.ResultsSettings.ResultsSettingsGlobal.TypeCalcFatigue == TypeCalcFatigue.ActionSpectrum ||
                resultsServiceSettings.ResultsSettings.ResultsSettingsGlobal.TypeCalcFatigue == TypeCalcFatigue.StressSpectrum)
            {
                dangerCombiSetup.CalcCombiForStage = true;
            }

            // The presenter adjusts the setup for the active result property before the
            // combinations are computed.
            printService.FillDangerousCombiSetup3D(resultsServiceSettings.ResultsSettings.ActResultsProp, dangerCombiSetup);

            //generate LCC which are dangerous combi
            resultsServiceSettings.StructuralModel.GetDangerousCombiProvider().GetLinearCombinations(resultsServiceSettings.StructuralModel.ContainerStorage, liveLoad);

            // Dangerous combinations grouped by member: each tuple pairs a selected model item
            // with its own combination list.
            IList<Tuple<IModelItem, List<CombiDescription>>> combiList = resultsServiceSettings.StructuralModel.GetDangerousCombiProvider().GetDangerousCombinationsGroupByMember(
                resultsServiceSettings.StructuralModel,
                reader.GetResultsStorage(resultsServiceSettings.ResultsSettings.TypeResults),
                reader.ResultsSettings,
                resultsServiceSettings.ResultsSettings.SelectionItemList.List, liveLoad, dangerCombiSetup);

            // No combinations means nothing is drawn, and the cleared model stays empty.
            if (combiList == null)
            {
                return null;
            }
            foreach (Tuple<IModelItem, List<CombiDescription>> tuple in combiList)
            {
                IModelItem item = tuple.Item1;
                List<CombiDescription> dangerCombiList = tuple.Item2;

                // Items with a null or empty combination list get no draw data.
                if (dangerCombiList != null)
                {

                    int numSection = reader.GetNumSection(item);

                    if (dangerCombiList.Count >= 1)
                    {
                        AnalysisModel.IAnalysisModel amColl = resultsServiceSettings.ServiceInputParam.AnalysisModel;
                        ResultsBeamDrawData3D resultsBeamData = new ResultsBeamDrawData3D(item, amColl, resultsData, resultsServiceSettings.ResultsSettings.ActResultsProp);


                        // Fatigue types fill the draw data through ResultsGraph2D. The standard
                        // path below reads each station and combination itself.
                        if (resultsServiceSettings.ResultsSettings.ResultsSettingsGlobal.TypeCalcFatigue == TypeCalcFatigue.ActionEnvelope ||
                            resultsServiceSettings.ResultsSettings.ResultsSettingsGlobal.TypeCalcFatigue == TypeCalcFatigue.ActionSpectrum ||
                            resultsServiceSettings.ResultsSettings.ResultsSettingsGlobal.TypeCalcFatigue == TypeCalcFatigue.StressSpectrum)
                        {
                            ResultsGraph2D.Get3DResultDataGraphFatigue(reader, resultsServiceSettings.ResultsSettings, dangerCombiList, item, resultsBeamData);
                        }
                        else
                        {

                            // In Section3D mode labels are first switched off on every diagram;
                            // only the diagrams holding the global minimum and maximum get them
                            // back at the end.
                            if (resultsServiceSettings.ResultsSettings.ResultsSettingsGlobal.Extreme == ResultsExtreme.Section3D)
                            {
                                resultsBeamData.ExLabelMinimum = false;
                                resultsBeamData.ExLabelMaximum = false;
                            }

                            // The first standard diagram seeds both holders. So whenever min is
                            // set, both holders are non-null, and the Section3D label step can
                            // rely on that.
                            if (resultsBeamDataMin == null)  //pre nastavenie Min Max textoveho popisu v grafe//ramcek okolo
                            {
                                resultsBeamDataMin = resultsBeamData;
                                resultsBeamDataMax = resultsBeamData;
                            }

                            // One identifier is reused for all stations; only its index changes.
                            FEMIdent femIdent = new FEMIdent(true, 0);
                            for (int section = 0; section < numSection; section++)
                            {
                                IIdentSection dxSection = null;
                                var FEM = 0.0;
                                femIdent.Inx = section;
                                reader.GetDx(resultsServiceSettings.ResultsSettings.TypeResults, item, femIdent, ref dxSection);
                                // The station's dx is registered before its points. cntPoint
                                // restarts at 0 for each station and numbers the points within it.
                                resultsBeamData.AddDx(dxSection.GetDx());
                                int cntPoint = 0;
                                for (int i = 0; i < dangerCombiList.Count; i++)
                                {
                                    float[] arrRes = null;
                                    CombiDescription dC = dangerCombiList[i];

                                    // Prestress combinations are left out of the diagram.
                                    if (dC.DescriptionType == CombiDescriptionType.PrestressCombination)
                                        continue;

                                    reader.GetResultsVal(resultsServiceSettings.ResultsSettings.TypeResults, item, femIdent, FEM, ref dC, ref arrRes);
                                    float maxGraph = resultsServiceSettings.ResultsSettings.ActResultsProp.magnitude;

                                    float resX;
                                    float resY;
                                    // A point is added only when the presenter accepts the values
                                    // for the active property. Only resX becomes the ordinate.
                                    if (printService.GetValFor3DPresenter(resultsServiceSettings.ResultsSettings.ActResultsProp, arrRes, out resX, out resY))
                                    {
                                        double[] points = new double[1];
                                        points[0] = resX;
                                        resultsBeamData.AddPoint(cntPoint, points);

                                        // The first accepted value sets both min and max, and the
                                        // seeded holders keep pointing at the first diagram. Later
                                        // values move a holder only when they strictly exceed the
                                        // current extreme. Sequence 3, -2, 7: min becomes -2 with
                                        // its diagram, max becomes 7 with its diagram.
                                        if (min == null)
                                        {
                                            min = resX;
                                            max = resX;
                                        }
                                        else
                                        {
                                            if (min.Value > resX)
                                            {
                                                min = resX;
                                                resultsBeamDataMin = resultsBeamData;
                                            }
                                            if (max.Value < resX)
                                            {
                                                max = resX;
                                                resultsBeamDataMax = resultsBeamData;
                                            }
                                        }
                                        cntPoint++;
                                    }
                                }
                            }
                        }
                        // Directions are copied onto every diagram, fatigue ones included, after
                        // its points are filled.
                        resultsBeamData.InternalForceDirection = resultsServiceSettings.ResultsSettings.ResultsSettingsGlobal.InternalForcesSettings.InternalForceDirection;
                        resultsBeamData.DeformationDirection = resultsServiceSettings.ResultsSettings.ResultsSettingsGlobal.DeformationDirection;

                        list.Add(resultsBeamData);
                        PresentationDataModel.AddDataElement(resultsBeamData);
                    }
                }
            }

            // Fatigue diagrams are scaled by ResultsGraph2D from the mean member length. Otherwise
            // scaling needs at least one accepted value.
            if (resultsServiceSettings.ResultsSettings.ResultsSettingsGlobal.TypeCalcFatigue == TypeCalcFatigue.ActionEnvelope ||
                resultsServiceSettings.ResultsSettings.ResultsSettingsGlobal.TypeCalcFatigue == TypeCalcFatigue.ActionSpectrum ||
                resultsServiceSettings.ResultsSettings.ResultsSettingsGlobal.TypeCalcFatigue == TypeCalcFatigue.StressSpectrum)
            {
                List<ICollection<IResultsBeamDrawData3D>> listBeams = new List<ICollection<IResultsBeamDrawData3D>>();
                listBeams.Add(list);
                ResultsGraph2D.CalcMinMaxFromMidlelength(memberL, listBeams, resultsServiceSettings.ResultsSettings, null);
            }
            else if (min != null)
            {
                // The extremes are converted to the unit's default representation only to test
                // them against zero. The scale itself uses the unconverted values.
                double minValue = Convert.ToDouble(resultsServiceSettings.ResultsSettings.ActResultsProp.Unit.Convert(min.Value, typeof(double), "default", null));
                double maxValue = Convert.ToDouble(resultsServiceSettings.ResultsSettings.ActResultsProp.Unit.Convert(max.Value, typeof(double), "default", null));
                // Scaling is skipped when both converted extremes are within 1e-10 of zero.
                if (!Extension.IsEqual(minValue, 0.0, 0.0000000001) ||
                    !Extension.IsEqual(maxValue, 0.0, 0.0000000001))
                {
                    foreach (ResultsBeamDrawData3D res3D in list)
                    {
                        res3D.ValueConverter = resultsServiceSettings.ResultsSettings.ActResultsProp.Unit;
                        // Each factor is mean length / 10 / |extreme|, so the extreme times its
                        // factor equals a tenth of the mean length. With mean length 5 and min
                        // -200 the factor is 0.0025, and -200 maps to -0.5.
                        res3D.SetMinMax(memberL / 10 / Math.Abs(min.Value), memberL / 10 / Math.Abs(max.Value));
                    }
                }

                // Labels go back only on the diagrams that hold the global minimum and maximum;
                // both can be the same diagram.
                if (resultsServiceSettings.ResultsSettings.ResultsSettingsGlobal.Extreme == ResultsExtreme.Section3D)
                {
                    resultsBeamDataMin.ExLabelMinimum = true;
                    resultsBeamDataMax.ExLabelMaximum = true;
                }
            }

            return null;
        }





        /// <summary>
        /// Tracks the smallest and largest absolute value of p. Zeros are ignored only while a
        /// bound is still null. Sequence 0, -3, 5, 1 gives max 5 and min 1; a zero arriving later
        /// would lower min to 0.
        /// </summary>
        private void SetMinMax(ref double? minValue, ref double? maxValue, double p)
        {
            if (maxValue == null && !Extension.IsZero(p))
                maxValue = Math.Abs(p);

            if (minValue == null && !Extension.IsZero(p))
                minValue = Math.Abs(p);

            if (maxValue != null && maxValue.Value < Math.Abs(p))
            {
                maxValue = Math.Abs(p);
            }
            if (minValue != null && minValue.Value > Math.Abs(p))
            {
                minValue = Math.Abs(p);
            }
        }

        /// <summary>
        /// Uses the prestress graph when prestress is enabled and the type is LCC or primary
        /// internal force; otherwise uses the standard graph. It always reports true.
        /// </summary>
        public bool FillGraph2DData(IResultsPresentationService printService, MultipleDataGraph2DRegular dataGraph2DS, IResultClass resultClassSA)
        {
            if (resultsServiceSettings.ResultsSettings.ResultsSettingsGlobal.InternalForcesSettings.PrestressInternalForcesTypes.ExPrestress)
            {
#pragma warning disable CS0618 // Type or member is obsolete
                if (resultsServiceSettings.ResultsSettings.ResultsSettingsGlobal.InternalForcesSettings.PrestressInternalForcesTypes.PrestressTypeOfInternalForces == PrestressTypeOfInternalForces.LCCPrestresInternalForce ||
                    resultsServiceSettings.ResultsSettings.ResultsSettingsGlobal.InternalForcesSettings.PrestressInternalForcesTypes.PrestressTypeOfInternalForces == PrestressTypeOfInternalForces.PrimaryInternalForce)
#pragma warning restore CS0618 // Type or member is obsolete
                {
                    FillGraph2DDataPrestress(printService, dataGraph2DS, resultClassSA);
                    return true;
                }
            }

            FillGraph2DDataStandard(printService, dataGraph2DS, resultClassSA);
            return true;
        }

        /// <summary>
        /// Always an empty string; the methods here report failures with a message box or a null
        /// result.
        /// </summary>
        public string GetLastError()
        {
            return string.Empty;
        }
        /// <summary>
        /// Draws prestress internal forces along the selected members placed end to end. The steps
        /// are: get the live load and the dangerous combinations; take the first combination's
        /// input as the prestress load case; compute primary forces at each member's relative
        /// station positions; then for each member and combination get forces from
        /// GetPrestressInternalForces and add one point per visible property and station. Axis and
        /// title settings are applied only when combinations were found.
        /// </summary>
        private void FillGraph2DDataPrestress(IResultsPresentationService printService, MultipleDataGraph2DRegular dataGraph2DS, IResultClass resultClassSA)
        {
            if (resultsServiceSettings.ResultsSettings == null)
                return;

            int itemSelCount = resultsServiceSettings.ResultsSettings.SelectionItemList.List.Count;
            // Running x offset: the total length of the members already plotted.
            double maxLen = 0;
            reader.ResultsSettings = resultsServiceSettings.ResultsSettings;


            IModelItem liveLoad = null;
            if (resultClassSA == null)
            {
                // Unlike the standard path, the live load here is the input load combination for
                // the load-evaluation type.
                ITypeLoadEvaluation typeResultsClass = resultsServiceSettings.ResultsSettings.ResultsSettingsGlobal.GetTypeLoadEvaluation(servicePresentationObjectL.GetTypeClass(resultsServiceSettings.ResultsSettings.ResultsSettingsGlobal.ResultClassProvider));

                liveLoad = resultsServiceSettings.StructuralModel.GetDangerousCombiProvider().GetInputLCC(resultsServiceSettings.StructuralModel.ContainerStorage, typeResultsClass);
            }
            else
                liveLoad = resultClassSA;

            // Stays false here, so maxLen grows by every plotted member's length.
            bool frameFullL = false;
            IList<IInternalForce> iForce = null;
            IList<IMember1D> memberList = new List<IMember1D>();

            for (int i = 0; i < itemSelCount; i++)
            {
                // Only selected members take part. Other selected items are left out of
                // memberList.
                IMember1D mb1DSel = resultsServiceSettings.ResultsSettings.SelectionItemList.List[i] as IMember1D;
                if (mb1DSel != null)
                    memberList.Add(mb1DSel);
            }

            IList<CombiDescription> dangerCombiList = resultsServiceSettings.StructuralModel.GetDangerousCombiProvider().GetDangerousCombinations(
                    resultsServiceSettings.StructuralModel,
                    reader.GetResultsStorage(resultsServiceSettings.ResultsSettings.TypeResults),
                    reader.ResultsSettings,
                    resultsServiceSettings.ResultsSettings.SelectionItemList.List, liveLoad, null);

            // With no combinations the method returns before the axis and title settings are made.
            if (dangerCombiList == null || dangerCombiList.Count == 0 )
                return;
            // The first combination's input is used as the prestress load case; the cast gives
            // null when it is not an ILoadCase.
            ILoadCase loadCasePrestress = dangerCombiList[0].CombinationInput as ILoadCase;


            // lengthPositions stays empty in this method. It is passed to PrimaryForces and also
            // as the positions dictionary of GetPrestressInternalForces.
            Dictionary<IMember1D, IList<double>> lengthPositions = new Dictionary<IMember1D, IList<double>>();
            Dictionary<IMember1D, IList<double>> primaryPositions = new Dictionary<IMember1D, IList<double>>();
            foreach (IMember1D mb1DSel in memberList)
            {
                int numSection = reader.GetNumSection(mb1DSel);
                double memberLen = GeomOperation.GetLength(mb1DSel.Geometry);
                // Station positions relative to member length: a member of length 4 with stations
                // at 0, 2 and 4 gives 0, 0.5 and 1.
                List<double> positionsPerMb = new List<double>();
                for (int section = 0; section < numSection; section++)
                {
                    IIdentSection dxSection = null;
                    FEMIdent obj = new FEMIdent(true, section);
                    reader.GetDx(resultsServiceSettings.ResultsSettings.TypeResults, mb1DSel, obj, ref dxSection);
                    double dx = dxSection.GetDx();
                    positionsPerMb.Add(dx / memberLen);
                }
                if (positionsPerMb.Any())
                {

                    positionsPerMb.Distinct(0.0001, true);
                    // Only members with at least one station get an entry.
                    primaryPositions.Add(mb1DSel, positionsPerMb);
                }
            }

            IDictionary<IMember1D, IList<IInternalForce>> primaryForces = StructuralModelOperations.PrimaryForces(memberList, loadCasePrestress, lengthPositions, resultsServiceSettings.StructuralModel, primaryPositions, resultsServiceSettings.ServiceInputParam);

            // x of the last point added. It is shared across members, combinations and properties,
            // so the graph's x values always increase.
            double lastPos = 0;
            for (int i = 0; i < itemSelCount; i++)
            {
                IModelItem itemSel = resultsServiceSettings.ResultsSettings.SelectionItemList.List[i];
                // Items that are not members are skipped entirely and add no length.
                if (!(itemSel is IMember1D))
                    continue;
                IMember1D mb1DSel = (itemSel as IMember1D);
                int numSection = reader.GetNumSection(itemSel);
                double memberLen = GeomOperation.GetLength(mb1DSel.Geometry);
                for (int j = 0; j < dangerCombiList.Count; j++)
                {
                    CombiDescription dC = dangerCombiList[j];

                    if (dC.DescriptionType == CombiDescriptionType.PrestressCombination)
                        continue;

                    IList<double> positions = new List<double>();
                    // A fresh positions list for each combination. In LCC mode it is filled inside
                    // GetPrestressInternalForces; in primary mode it is replaced by the stored
                    // list.
                    iForce = GetPrestressInternalForces(primaryForces, lengthPositions, itemSel, dC.CombinationInput as ILoadCase, dangerCombiList, numSection, memberLen, ref positions);


                    // Points are drawn only when every force has a matching position.
                    if (positions != null && iForce != null && positions.Count == iForce.Count)
                    {
                        for (int section = 0; section < positions.Count; section++)
                        {
                            IInternalForce iF = iForce[section];
                            foreach (ResultsProperty rProp in resultsServiceSettings.ResultsSettings.ListResultsProp.MyList())
                            {
                                if (rProp.Visible)
                                {
                                    double val = 0;
                                    double coeff = 1;
                                    // Maps the property identifier to a force component and its
                                    // sign-convention coefficient. Any other identifier leaves
                                    // value 0 and coefficient 1.
                                    switch (rProp.IdentString)
                                    {
                                        case "N":
                                            val = iF.N;
                                            coeff = InternalForcesConvention.Instance.NCoefficient;
                                            break;
                                        case "Vy":
                                            val = iF.Qy;
                                            coeff = InternalForcesConvention.Instance.VyCoefficient;
                                            break;
                                        case "Vz":
                                            val = iF.Qz;
                                            coeff = InternalForcesConvention.Instance.VzCoefficient;
                                            break;
                                        case "Mx":
                                            val = iF.Mx;
                                            coeff = InternalForcesConvention.Instance.MxCoefficient;
                                            break;
                                        case "My":
                                            val = iF.My;
                                            coeff = InternalForcesConvention.Instance.MyCoefficient;
                                            break;
                                        case "Mz":
                                            val = iF.Mz;
                                            coeff = InternalForcesConvention.Instance.MzCoefficient;
                                            break;
                                    }

                                    // Values below 1000 in magnitude are plotted as 0; larger ones
                                    // pass through float precision. So 999.9 gives 0 and 1500.25
                                    // stays 1500.25.
                                    val = (Math.Abs(val) >= 1000) ? (float)val : 0;
                                    PointGraph2D data;
                                    data = new PointGraph2D();
                                    bool visiblity = true;
                                    // Global x is the member's start offset plus its relative
                                    // station times its length: offset 4, station 0.5 and length 6
                                    // give 7.
                                    double pos = maxLen + positions[section] * memberLen;

                                    // sequence positions must came out
                                    if (pos < lastPos || Extension.IsEqual(lastPos, pos, 0.00001))
                                    {
                                        pos = lastPos + 0.00001;
                                    }

                                    data.Set(pos, val, coeff, visiblity, itemSel);
                                    lastPos = pos;
                                    dataGraph2DS.AddValue(rProp.ID, 1, data);

                                }
                            }
                        }
                    }
                }

                double len = 0;


                if (mb1DSel != null)
                {
                    len += memberLen;
                }

                // The next member starts where this one ends.
                if (!frameFullL)
                {
                    maxLen += len;
                }
            }

            // Axis captions have the form "name [unit sign]". The unit is asked to format the
            // value 1 in "signOnly" form.
            foreach (ResultsProperty rProp in resultsServiceSettings.ResultsSettings.ListResultsProp.MyList())
            {
                if (rProp.Visible)
                {
                    double b = 1; // axe Simplified
                    string s = Convert.ToString(rProp.Unit.Convert(b, typeof(double), "signOnly", null));
                    dataGraph2DS.GetDataGraph2DAxe(rProp.ID).Graph2DAxeSettings.Name = rProp.Name + " [" + s + "]";
                    dataGraph2DS.GetDataGraph2DAxe(rProp.ID).Graph2DAxeSettings.NameForConverter = rProp.IdentString;
                    dataGraph2DS.GetDataGraph2DAxe(rProp.ID).Graph2DAxeSettings.Unit = rProp.Unit;
                    dataGraph2DS.GetDataGraph2DAxe(rProp.ID).Graph2DAxeSettings.Multiple = rProp.Multiple;
                }
            }
            // The left axis is shown for the whole graph.
            dataGraph2DS.Settings.ExLeftAxe = true;// LC ALL

            dataGraph2DS.Settings.Extrem = resultsServiceSettings.ResultsSettings.ResultsSettingsGlobal.Extreme;
            // The title is set only for internal forces and strains; other types keep the existing
            // name.
            if (resultsServiceSettings.ResultsSettings.TypeResults == GALVENO.StructModel.Results.TypeResults.INTERN_FORCES)
                dataGraph2DS.Settings.Name = GALVENO.Results.Properties.Resources.InternalForces;
            if (resultsServiceSettings.ResultsSettings.TypeResults == GALVENO.StructModel.Results.TypeResults.STRAIN)
                dataGraph2DS.Settings.Name = GALVENO.Results.Properties.Resources.Deformations;
        }

        /// <summary>
        /// Returns the prestress forces of one member and fills positions to match. In primary mode
        /// both come from the dictionaries; TryGetValue gives null when the member is missing, and
        /// positions then refers to the stored list. In LCC mode, every combination of
        /// dangerCombiList is read at every station, and forces and relative positions are appended
        /// station by station: 3 stations and 2 combinations give 6 entries, in the order s0c0,
        /// s0c1, s1c0 and so on. Those are then combined with the primary results by
        /// SecondaryForces. In any other mode it returns null and leaves positions untouched.
        /// </summary>
        private IList<IInternalForce> GetPrestressInternalForces(IDictionary<IMember1D, IList<IInternalForce>> primaryForces,
            IDictionary<IMember1D, IList<double>> primaryPositions,
            IModelItem itemSel, ILoadCase iLoadCase,
            IList<CombiDescription> dangerCombiList, int numSection,
            double memberLen, ref IList<double> positions)
        {
            IMember1D medmberSelected = itemSel as IMember1D;
            IList<IInternalForce> iFor = null;

#pragma warning disable CS0618 // Type or member is obsolete
            if (resultsServiceSettings.ResultsSettings.ResultsSettingsGlobal.InternalForcesSettings.PrestressInternalForcesTypes.PrestressTypeOfInternalForces == PrestressTypeOfInternalForces.PrimaryInternalForce)
#pragma warning restore CS0618 // Type or member is obsolete
            {
                // On a missing key, iFor becomes null and the caller draws nothing for this
                // member.
                primaryForces.TryGetValue(medmberSelected, out iFor);

                // LC1 - Prestress
                primaryPositions.TryGetValue(medmberSelected, out positions);

            }


#pragma warning disable CS0618 // Type or member is obsolete
            if (resultsServiceSettings.ResultsSettings.ResultsSettingsGlobal.InternalForcesSettings.PrestressInternalForcesTypes.PrestressTypeOfInternalForces == PrestressTypeOfInternalForces.LCCPrestresInternalForce)
#pragma warning restore CS0618 // Type or member is obsolete
            {
                IList<IInternalForce> lccForces = new List<IInternalForce>();
                // LCC forces are read from the stored results at each station. The position passed
                // to the reader stays 0.
                for (int section = 0; section < numSection; section++)
                {
                    double FEM = 0;
                    IIdentSection dxSection = null;
                    FEMIdent obj = new FEMIdent(true, section);
                    reader.GetDx(resultsServiceSettings.ResultsSettings.TypeResults, itemSel, obj, ref dxSection);
                    for (int i = 0; i < dangerCombiList.Count; i++)
                    {
                        float[] arrRes = null;
                        CombiDescription combi = dangerCombiList[i];
                        reader.GetResultsVal(resultsServiceSettings.ResultsSettings.TypeResults, itemSel, obj, FEM, ref combi, ref arrRes);
                        InternalForce iF = new InternalForce();

                        iF.Set(arrRes[0], arrRes[1], arrRes[2], arrRes[3], arrRes[4], arrRes[5]);

                        lccForces.Add(iF);

                        // The same relative position is appended once per combination, so
                        // positions stays aligned index by index with lccForces.
                        var rel_position = dxSection.GetDx() / memberLen;

                        positions.Add(rel_position);
                    }
                }

                // With no stations SecondaryForces is not called and iFor stays null.
                if (numSection > 0)
                {
                    IList<double> secondaryLocalOffsets;
                    StructuralModelOperations.SecondaryForces(
                        medmberSelected,
                        primaryForces,
                        primaryPositions,
                        lccForces,
                        positions,
                        out iFor,
                        out secondaryLocalOffsets);
                }
            }
            return iFor;
        }

        /// <summary>
        /// Standard 2D graph. The live load comes from the result class provider, or from the
        /// explicit class when one is given. ResultsGraph2D then reads and plots all values.
        /// </summary>
        private void FillGraph2DDataStandard(IResultsPresentationService printService, MultipleDataGraph2DRegular dataGraph2DS, IResultClass resultClassSA)
        {
            IModelItem liveLoad = null;
            if (resultClassSA == null)
            {
                TypeResultsClass typeResultsClass = servicePresentationObjectL.GetTypeClass(resultsServiceSettings.ResultsSettings.ResultsSettingsGlobal.ResultClassProvider);
                liveLoad = resultsServiceSettings.ResultsSettings.ResultsSettingsGlobal.ResultClassProvider.GetResultsClass(typeResultsClass, true);
            }
            else
                liveLoad = resultClassSA;

            ResultsGraph2D.FillGraph2DData(resultsServiceSettings.ResultsSettings, resultsServiceSettings.StructuralModel, reader, liveLoad, dataGraph2DS);
        }
        #region private methods
        /// <summary>
        /// Opens the reader once, when a structural model and a project result manager exist, then
        /// rereads results on every call. In LCC prestress mode the solver dimension is set to 1D
        /// only for the duration of the read, and the previous value is put back right after.
        /// </summary>
        private void ReadResults()
        {
            if (reader == null && resultsServiceSettings.StructuralModel != null && resultsServiceSettings.ServiceInputParam.ProjectResultManager != null)
            {
                ISolverResultManager solverResultManager = resultsServiceSettings.ServiceInputParam.ProjectResultManager.GetFirstSolverResultManager();
                // When there is no solver result manager, the reader stays null and the next call
                // tries again.
                reader = solverResultManager?.GetResultProvider(resultsServiceSettings.ServiceInputParam, resultsServiceSettings.ResultsSettings.TypeResults);
            }
            if (reader != null)
            {
                // Temporary results are cleared before every read, so values from earlier settings
                // do not mix in.
                reader.ClearTemporaryResultsInProvider();
#pragma warning disable CS0618 // Type or member is obsolete
                // Saved so the override below is undone once the read is done.
                InternalForcesSolverDimensional internalForcesSolverDimensional = resultsServiceSettings.ResultsSettings.ResultsSettingsGlobal.InternalForcesSettings.InternalForcesSolverDimensional;
#pragma warning restore CS0618 // Type or member is obsolete
                // prestress internal forces could not be calculated in 3D plasticity
#pragma warning disable CS0618 // Type or member is obsolete
                if (resultsServiceSettings.ResultsSettings.ResultsSettingsGlobal.InternalForcesSettings.PrestressInternalForcesTypes.PrestressTypeOfInternalForces == PrestressTypeOfInternalForces.LCCPrestresInternalForce)
#pragma warning restore CS0618 // Type or member is obsolete
                {
#pragma warning disable CS0618 // Type or member is obsolete
                    resultsServiceSettings.ResultsSettings.ResultsSettingsGlobal.InternalForcesSettings.InternalForcesSolverDimensional = InternalForcesSolverDimensional.InternalForces1D;
#pragma warning restore CS0618 // Type or member is obsolete
                }

                // The read sees the 1D override when LCC prestress is active.
                reader.ReadResults(resultsServiceSettings.ResultsSettings);

#pragma warning disable CS0618 // Type or member is obsolete
                resultsServiceSettings.ResultsSettings.ResultsSettingsGlobal.InternalForcesSettings.InternalForcesSolverDimensional = internalForcesSolverDimensional;
#pragma warning restore CS0618 // Type or member is obsolete
            }

        }

        #endregion

        #region public methods

        /// <summary>
        /// HTML report. Extremes are collected through the prestress or the standard path, tables
        /// are written from them, and the list is cleared. The prestress path is chosen when
        /// prestress is enabled with the LCC or primary-internal-force type.
        /// </summary>
        public void FillDataForDocument(IResultsPresentationService printService, StringBuilder document, GALVENO.UI.StructModel.HtmlProtocol.ProtocolModel model, IResultClass resultClassSM, bool ixvolix = false)
        {
#pragma warning disable CS0618 // Type or member is obsolete
            if (resultsServiceSettings.ResultsSettings.ResultsSettingsGlobal.InternalForcesSettings.PrestressInternalForcesTypes.ExPrestress &&
                (resultsServiceSettings.ResultsSettings.ResultsSettingsGlobal.InternalForcesSettings.PrestressInternalForcesTypes.PrestressTypeOfInternalForces == PrestressTypeOfInternalForces.LCCPrestresInternalForce ||
                resultsServiceSettings.ResultsSettings.ResultsSettingsGlobal.InternalForcesSettings.PrestressInternalForcesTypes.PrestressTypeOfInternalForces == PrestressTypeOfInternalForces.PrimaryInternalForce))
#pragma warning restore CS0618 // Type or member is obsolete
            {
                FillDataForDocumentPrestress(printService, resultClassSM);
            }
            else
            {
                FillDataForDocumentStandard(printService, resultClassSM);
            }

            // Must follow the fill, because the tables are built from extremeSelectionList.
            PreparePrintObjectForGrid(printService, model, document, resultClassSM);
            // Cleared after writing, so a later call starts from an empty list.
            extremeSelectionList.Clear();
        }

        /// <summary>
        /// The prestress path returns no combinations, so no combination list is appended. ixvolix
        /// also suppresses it.
        /// </summary>
        public void FillDataForDocument(IResultsPresentationService printService, BlockCollection document, IResultClass resultClassSA, bool ixvolix = false)
        {
            // Stays null on the prestress path.
            IDictionary<int, CombiDescription> usedCombis = null;
#pragma warning disable CS0618 // Type or member is obsolete
            if (resultsServiceSettings.ResultsSettings.ResultsSettingsGlobal.InternalForcesSettings.PrestressInternalForcesTypes.ExPrestress &&
                (resultsServiceSettings.ResultsSettings.ResultsSettingsGlobal.InternalForcesSettings.PrestressInternalForcesTypes.PrestressTypeOfInternalForces == PrestressTypeOfInternalForces.LCCPrestresInternalForce ||
                resultsServiceSettings.ResultsSettings.ResultsSettingsGlobal.InternalForcesSettings.PrestressInternalForcesTypes.PrestressTypeOfInternalForces == PrestressTypeOfInternalForces.PrimaryInternalForce))
#pragma warning restore CS0618 // Type or member is obsolete
                FillDataForDocumentPrestress(printService, resultClassSA);
            else
                usedCombis = FillDataForDocumentStandard(printService, resultClassSA);

            // Writes the extremes into the document before the optional combination list.
            PreparePrintObjectForGrid(printService, document, resultClassSA);

            if (!ixvolix && usedCombis != null)
            {
                // The presenter receives the combination list both in its constructor and as
                // DataContext.
                var list = usedCombis.Values.ToList();
                DangerousCombiListPresenter combiList = new DangerousCombiListPresenter(list);

                combiList.DataContext = list;
                document.Add(combiList);
            }

            // Cleared after writing, as in the HTML overload.
            extremeSelectionList.Clear();
        }

        /// <summary>
        /// Report variant of the prestress graph. It computes the same primary and secondary forces
        /// but feeds them into extremeSelectionList as six-value vectors, then reduces them from
        /// section to member, group and global extremes. The dangerous combinations are requested
        /// twice with identical arguments; the second list only supplies the prestress load case.
        /// </summary>
        private void FillDataForDocumentPrestress(IResultsPresentationService servicePrintObject, IResultClass resultClassSA)
        {
            if (resultsServiceSettings.ResultsSettings == null)
                return;

            reader.ResultsSettings = resultsServiceSettings.ResultsSettings;

            int itemSelCount = resultsServiceSettings.ResultsSettings.SelectionItemList.List.Count;

            extremeSelectionList.Clear();
            // The print service is cast to IResultsComparer. A presenter that does not implement
            // it causes an InvalidCastException here.
            extremeSelectionList.SetObjects(resultsServiceSettings.ResultsSettings, (IResultsComparer)servicePrintObject);

            IModelItem liveLoad = null;
            if (resultClassSA == null)
            {
                ITypeLoadEvaluation typeResultsClass = resultsServiceSettings.ResultsSettings.ResultsSettingsGlobal.GetTypeLoadEvaluation(servicePresentationObjectL.GetTypeClass(resultsServiceSettings.ResultsSettings.ResultsSettingsGlobal.ResultClassProvider));
                liveLoad = resultsServiceSettings.StructuralModel.GetDangerousCombiProvider().GetInputLCC(resultsServiceSettings.StructuralModel.ContainerStorage, typeResultsClass);
            }
            else
                liveLoad = resultClassSA;


            var dangerCombiSetup = resultsServiceSettings.StructuralModel.GetDangerousCombiProvider().CreateDangerousCombiSetup();
            servicePrintObject.FillDangerousCombiSetupReport(resultsServiceSettings.ResultsSettings, dangerCombiSetup);
            IList<CombiDescription> dangerCombiList = resultsServiceSettings.StructuralModel.GetDangerousCombiProvider().GetDangerousCombinations(
                resultsServiceSettings.StructuralModel,
                reader.GetResultsStorage(resultsServiceSettings.ResultsSettings.TypeResults),
                reader.ResultsSettings,
                resultsServiceSettings.ResultsSettings.SelectionItemList.List, liveLoad, dangerCombiSetup);


            // With no combinations the list stays empty, and the report shows no extremes.
            if (dangerCombiList == null)
            {

                return;
            }
            IList<IInternalForce> iForce = null;
            IList<IMember1D> memberList = new List<IMember1D>();

            for (int i = 0; i < itemSelCount; i++)
            {
                IMember1D mb1DSel = resultsServiceSettings.ResultsSettings.SelectionItemList.List[i] as IMember1D;
                // Every selected item is added after the cast, so an item that is not a member
                // enters the list as null.
                memberList.Add(mb1DSel);
            }

            IList<CombiDescription> dangerCombiListPos = resultsServiceSettings.StructuralModel.GetDangerousCombiProvider().GetDangerousCombinations(
                    resultsServiceSettings.StructuralModel,
                    reader.GetResultsStorage(resultsServiceSettings.ResultsSettings.TypeResults),
                    reader.ResultsSettings,
                    resultsServiceSettings.ResultsSettings.SelectionItemList.List, liveLoad, dangerCombiSetup);

            // No combinations, no prestress load case: extremes stay empty.
            if (!dangerCombiListPos.Any())
                return;
            ILoadCase loadCasePrestress = dangerCombiListPos[0].CombinationInput as ILoadCase;


            Dictionary<IMember1D, IList<double>> lengthPositions = new Dictionary<IMember1D, IList<double>>();
            Dictionary<IMember1D, IList<double>> primaryPositions = new Dictionary<IMember1D, IList<double>>();
            foreach (IMember1D mb1DSel in memberList)
            {
                int numSection = reader.GetNumSection(mb1DSel);
                double memberLen = GeomOperation.GetLength(mb1DSel.Geometry);
                List<double> positionsPerMb = new List<double>();
                for (int section = 0; section < numSection; section++)
                {
                    IIdentSection dxSection = null;
                    FEMIdent obj = new FEMIdent(true, section);
                    reader.GetDx(resultsServiceSettings.ResultsSettings.TypeResults, mb1DSel, obj, ref dxSection);
                    double dx = dxSection.GetDx();
                    positionsPerMb.Add(dx / memberLen);
                }
                if (positionsPerMb.Any())
                {
                    positionsPerMb.Distinct(0.0001, true);
                    primaryPositions.Add(mb1DSel, positionsPerMb);
                }
            }

            IDictionary<IMember1D, IList<IInternalForce>> primaryForces = StructuralModelOperations.PrimaryForces(memberList, loadCasePrestress, lengthPositions, resultsServiceSettings.StructuralModel, primaryPositions, resultsServiceSettings.ServiceInputParam);

            for (int i = 0; i < itemSelCount; i++)
            {
                IModelItem itemSel = resultsServiceSettings.ResultsSettings.SelectionItemList.List[i];
                IMember1D mb1DSel = (itemSel as IMember1D);
                int numSection = reader.GetNumSection(itemSel);
                double memberLen = GeomOperation.GetLength(mb1DSel.Geometry);
                // One positions list per member, shared by all of that member's combinations.
                IList<double> positions = new List<double>();
                for (int j = 0; j < dangerCombiList.Count; j++)
                {
                    CombiDescription combi = dangerCombiList[j];

                    if (combi.DescriptionType == CombiDescriptionType.PrestressCombination)
                        continue;

                    iForce = GetPrestressInternalForces(primaryForces, lengthPositions, itemSel, combi.CombinationInput as ILoadCase, dangerCombiList, numSection, memberLen, ref positions);


                    // Extremes are added only when forces and positions line up one to one.
                    if (positions != null && iForce != null && positions.Count == iForce.Count)
                    {
                        for (int section = 0; section < positions.Count; section++)
                        {
                            IInternalForce iF = iForce[section];
                            float[] val = new float[6];
                            // Components at or below 5000 in magnitude are stored as 0. The order
                            // is N, Qy, Qz, Mx, My, Mz; for example, 4999 gives 0 and -6000 stays
                            // -6000.
                            val[0] = Math.Abs(iF.N) > 5000 ? (float)iF.N : 0;
                            val[1] = Math.Abs(iF.Qy) > 5000 ? (float)iF.Qy : 0;
                            val[2] = Math.Abs(iF.Qz) > 5000 ? (float)iF.Qz : 0;
                            val[3] = Math.Abs(iF.Mx) > 5000 ? (float)iF.Mx : 0;
                            val[4] = Math.Abs(iF.My) > 5000 ? (float)iF.My : 0;
                            val[5] = Math.Abs(iF.Mz) > 5000 ? (float)iF.Mz : 0;

                            // Absolute station position rebuilt from the relative one: 0.25 on a
                            // 8-long member gives 2.
                            IIdentSection dx = new DxBeam();
                            dx.SetDx(positions[section] * memberLen);

                            // Section1D keeps the whole vector as one item with InxProperty -1.
                            // Other modes add one item per component index 0–5, all sharing the
                            // same val array.
                            if (resultsServiceSettings.ResultsSettings.ResultsSettingsGlobal.Extreme == ResultsExtreme.Section1D)
                            {
                                ExtremeItem item = new ExtremeItem(itemSel, ref combi);
                                item.InxArray = 0;
                                item.section = section;
                                item.InxProperty = -1;
                                item.dx = dx;
                                item.obj = val;
                                extremeSelectionList.AddItem(item);
                            }
                            else
                            {
                                for (int iitem = 0; iitem < val.GetLength(0); iitem++)
                                {
                                    ExtremeItem item = new ExtremeItem(itemSel, ref combi);
                                    item.InxArray = 0;
                                    item.section = section;
                                    item.InxProperty = iitem;
                                    item.dx = dx;
                                    item.obj = val;
                                    extremeSelectionList.AddItem(item);
                                }
                            }
                        }
                        // Section extremes are reduced after each combination. Member extremes
                        // follow per member, and group and global extremes once at the end.
                        extremeSelectionList.SectionExtreme();
                    }
                }

                extremeSelectionList.MemberExtreme();
            }

            extremeSelectionList.GroupExtreme();
            extremeSelectionList.GlobalExtreme();
        }

        /// <summary>
        /// Returns the combinations used by the final extremes, keyed by Id. It returns null when
        /// settings are missing, no combinations are found, the 2D section cannot be located, or the
        /// evaluation fails.
        /// </summary>
        private IDictionary<int, CombiDescription> FillDataForDocumentStandard(IResultsPresentationService servicePrintObject, IResultClass resultClassSA)
        {
            if (resultsServiceSettings.ResultsSettings == null)
                return null;

            // The reader needs the current settings before the combinations are computed.
            reader.ResultsSettings = resultsServiceSettings.ResultsSettings;

            int itemSelCount = resultsServiceSettings.ResultsSettings.SelectionItemList.List.Count;

            extremeSelectionList.Clear();
            // Resets the list and binds it to the settings and to the presenter, which acts as
            // comparer; the cast fails for a presenter that is not an IResultsComparer.
            extremeSelectionList.SetObjects(resultsServiceSettings.ResultsSettings, (IResultsComparer)servicePrintObject);

            IModelItem liveLoad = null;
            if (resultClassSA == null)
            {
                ITypeLoadEvaluation typeResultsClass = resultsServiceSettings.ResultsSettings.ResultsSettingsGlobal.GetTypeLoadEvaluation(servicePresentationObjectL.GetTypeClass(resultsServiceSettings.ResultsSettings.ResultsSettingsGlobal.ResultClassProvider));
                liveLoad = resultsServiceSettings.StructuralModel.GetDangerousCombiProvider().GetInputLCC(resultsServiceSettings.StructuralModel.ContainerStorage, typeResultsClass);
            }
            else
                liveLoad = resultClassSA;

            var dangerCombiSetup = resultsServiceSettings.StructuralModel.GetDangerousCombiProvider().CreateDangerousCombiSetup();
            servicePrintObject.FillDangerousCombiSetupReport(resultsServiceSettings.ResultsSettings, dangerCombiSetup);
            // Progress reporting is enabled only on this report path.
            dangerCombiSetup.CreateProgress = true;
            // Fatigue types always compute combinations per stage; otherwise the global setting
            // decides.
            if (resultsServiceSettings.ResultsSettings.ResultsSettingsGlobal.TypeCalcFatigue == TypeCalcFatigue.ActionEnvelope ||
                resultsServiceSettings.ResultsSettings.ResultsSettingsGlobal.TypeCalcFatigue == TypeCalcFatigue.ActionSpectrum ||
                resultsServiceSettings.ResultsSettings.ResultsSettingsGlobal.TypeCalcFatigue == TypeCalcFatigue.StressSpectrum)
            {
                dangerCombiSetup.CalcCombiForStage = true;
            }
            else
            {
                dangerCombiSetup.CalcCombiForStage = resultsServiceSettings.ResultsSettings.ResultsSettingsGlobal.CalcCombiForStage;
            }

            // Combinations referenced by the final extremes, keyed by Id; the first description
            // seen for an Id is kept.
            Dictionary<int, CombiDescription> usedCombis = new Dictionary<int, CombiDescription>();
            // Extreme value before any change, put back if an exception is caught.
            var extremeSaved = resultsServiceSettings.ResultsSettings.ResultsSettingsGlobal.Extreme;
            try
            {
                IList<CombiDescription> dangerCombiList = resultsServiceSettings.StructuralModel.GetDangerousCombiProvider().GetDangerousCombinations(
                resultsServiceSettings.StructuralModel,
                reader.GetResultsStorage(resultsServiceSettings.ResultsSettings.TypeResults),
                reader.ResultsSettings,
                resultsServiceSettings.ResultsSettings.SelectionItemList.List, liveLoad, dangerCombiSetup);

                if (dangerCombiList == null)
                {
                    return null;
                }


                // Section2D handling rewrites the global Extreme setting, so the value at this
                // point is restored once evaluation is done.
                var extremeT = resultsServiceSettings.ResultsSettings.ResultsSettingsGlobal.Extreme;
                // A 2D cut whose section extreme is Section1D is evaluated as Section1D. The next
                // test then fails, and the member-wide evaluation in the final else branch runs
                // instead of the cut.
                if (resultsServiceSettings.ResultsSettings.ResultsSettingsGlobal.Extreme == ResultsExtreme.Section2D && resultsServiceSettings.ResultsSettings.ResultsSettingsGlobal.Type2DScene3DScene == Type2DScene3DScene.Scene2D && resultsServiceSettings.ResultsSettings.ResultsSettingsGlobal.SectionExtreme == SectionExtreme.Section1D)
                {
                    resultsServiceSettings.ResultsSettings.ResultsSettingsGlobal.Extreme = ResultsExtreme.Section1D;
                }

                // In a 2D scene with Section2D, only the members under the cut position are
                // evaluated.
                if (resultsServiceSettings.ResultsSettings.ResultsSettingsGlobal.Extreme == ResultsExtreme.Section2D && resultsServiceSettings.ResultsSettings.ResultsSettingsGlobal.Type2DScene3DScene == Type2DScene3DScene.Scene2D)
                {
                    if (!SectionExtreme2D(dangerCombiList))
                    {
                        return null;
                    }
                }
                else if (resultsServiceSettings.ResultsSettings.ResultsSettingsGlobal.Extreme == ResultsExtreme.DesignMatrix)
                {
                    ITaperedItemsManager<ICrossSection> taperedItemsManager = new TaperedItemsManager<ICrossSection>();
                    IDictionary<int, Tuple<ICrossSection, IList<IMember1D>>> crossSectionsList = new Dictionary<int, Tuple<ICrossSection, IList<IMember1D>>>();

                    foreach (IModelItem itemSel in resultsServiceSettings.ResultsSettings.SelectionItemList.List)
                    {
                        if (itemSel is IMember1D)
                        {
                            int numSectionresults = reader.GetNumSection(itemSel);



                            for (int section = 0; section < numSectionresults; section++)
                            {
                                IIdentSection dxSection = null;
                                double dx = 0;
                                FEMIdent obj = new FEMIdent(true, section);
                                reader.GetDx(resultsServiceSettings.ResultsSettings.TypeResults, itemSel, obj, ref dxSection);
                                dx = dxSection.GetDx();

                                bool isSameCrossSectionInWholeMember = false;
                                // isSameCrossSectionInWholeMember reports whether the
                                // cross-section found at dx covers the whole member.
                                ICrossSection cssCurrentMember = StructuralModelQueryTools.GetCrossSectionOnMemberXPosition(itemSel as IMember1D, dx, taperedItemsManager, ref isSameCrossSectionInWholeMember);
                                if (isSameCrossSectionInWholeMember == false)
                                {
                                    // Each member is listed once per cross-section id, even when
                                    // several of its stations fall on that cross-section.
                                    if (!crossSectionsList.ContainsKey(cssCurrentMember.Id))
                                    {
                                        Tuple<ICrossSection, IList<IMember1D>> cssSetup = new Tuple<ICrossSection, IList<IMember1D>>(cssCurrentMember, new List<IMember1D>());
                                        cssSetup.Item2.Add(itemSel as IMember1D);
                                        crossSectionsList.Add(cssCurrentMember.Id, cssSetup);
                                    }
                                    else
                                    {
                                        if (!crossSectionsList[cssCurrentMember.Id].Item2.Contains(itemSel as IMember1D))
                                        {
                                            crossSectionsList[cssCurrentMember.Id].Item2.Add(itemSel as IMember1D);
                                        }
                                    }
                                }
                                else
                                {
                                    double A = 0;
                                    double WyBottom = 0;
                                    double WyTop = 0;
                                    double WzRight = 0;
                                    double WzLeft = 0;
                                    // Area and section moduli come from the cross-section's
                                    // characteristics and bounding rectangle.
                                    GetCSSCharactForDesignmatrix(cssCurrentMember, out A, out WyBottom, out WyTop, out WzRight, out WzLeft);
                                    for (int i = 0; i < dangerCombiList.Count; i++)
                                    {
                                        float[] arrRes = null;
                                        CombiDescription dC = dangerCombiList[i];

                                        if (dC.DescriptionType == CombiDescriptionType.PrestressCombination)
                                            continue;

                                        // Ten values: indices 0–5 are the read forces, and 6–9 are
                                        // the corner stresses bottom-left, bottom-right, top-right
                                        // and top-left.
                                        float[] arrResNew = new float[10];



                                        // Unlike the other readers, this call passes the station's
                                        // dx as the position.
                                        reader.GetResultsVal(resultsServiceSettings.ResultsSettings.TypeResults, itemSel, obj, dx, ref dC, ref arrRes);

                                        Array.Copy(arrRes, arrResNew, 6);

                                        // One extreme item per force component, keyed by the
                                        // cross-section, with the member stored as the second
                                        // item.
                                        for (int j = 0; j < 6; j++)
                                        {
                                            AddExtremeItemToList(cssCurrentMember, itemSel, section, ref obj, dxSection, ref dC, arrResNew, j);
                                        }

                                        // Each corner stress combines N (index 0), My (index 4)
                                        // and Mz (index 5) with the area and the two moduli of
                                        // that corner.
                                        arrResNew[6] = Combinator.CalcStressBL(A, WyBottom, WzLeft, arrResNew[0], arrResNew[4], arrResNew[5]);
                                        AddExtremeItemToList(cssCurrentMember, itemSel, section, ref obj, dxSection, ref dC, arrResNew, 6);
                                        arrResNew[7] = Combinator.CalcStressBR(A, WyBottom, WzRight, arrResNew[0], arrResNew[4], arrResNew[5]);
                                        AddExtremeItemToList(cssCurrentMember, itemSel, section, ref obj, dxSection, ref dC, arrResNew, 7);
                                        arrResNew[8] = Combinator.CalcStressTR(A, WyTop, WzRight, arrResNew[0], arrResNew[4], arrResNew[5]);
                                        AddExtremeItemToList(cssCurrentMember, itemSel, section, ref obj, dxSection, ref dC, arrResNew, 8);
                                        arrResNew[9] = Combinator.CalcStressTL(A, WyTop, WzLeft, arrResNew[0], arrResNew[4], arrResNew[5]);
                                        AddExtremeItemToList(cssCurrentMember, itemSel, section, ref obj, dxSection, ref dC, arrResNew, 9);
                                    }
                                }
                                // Called after every station of each selected member, whichever
                                // cross-section branch the station took.
                                extremeSelectionList.AddToFinalRangeStrong();

                            }

                        }
                    }
                    //Crossectionn not royale
                    foreach (Tuple<ICrossSection, IList<IMember1D>> tupleCS in crossSectionsList.Values)
                    {
                        // Every member using this cross-section is evaluated, and the
                        // cross-section's extremes are reduced before moving to the next one.
                        foreach (IMember1D modelItem in tupleCS.Item2)
                        {
                            GetResultTableCss_Designmatrix(dangerCombiList, modelItem, tupleCS.Item1);
                        }
                        extremeSelectionList.CrossSectionExtreme();
                    }
                }
                else
                {
                    // Fatigue types store delta, minimum and maximum values per component;
                    // otherwise the raw result vectors are stored.
                    if (resultsServiceSettings.ResultsSettings.ResultsSettingsGlobal.TypeCalcFatigue == TypeCalcFatigue.ActionEnvelope ||
                        resultsServiceSettings.ResultsSettings.ResultsSettingsGlobal.TypeCalcFatigue == TypeCalcFatigue.ActionSpectrum ||
                        resultsServiceSettings.ResultsSettings.ResultsSettingsGlobal.TypeCalcFatigue == TypeCalcFatigue.StressSpectrum)
                    {
                        AllExtreme3DFatigue(dangerCombiList);
                    }
                    else
                    {
                        AllExtreme3D(dangerCombiList);
                    }

                    extremeSelectionList.GroupExtreme();
                    extremeSelectionList.GlobalExtreme();
                }

                // Puts back the Extreme value that the Section2D handling may have changed.
                resultsServiceSettings.ResultsSettings.ResultsSettingsGlobal.Extreme = extremeT;



                // With design-member stationing, positions are re-expressed from the start of the
                // design member that contains the member. For a design member made of members of
                // length 3 and 4, a position of 1.5 on the second member becomes 4.5.
                bool isDesignMemberStationing = resultsServiceSettings.ResultsSettings.ResultsSettingsGlobal.DesignMemberStationing;
                IContainer<IDesignMember> designMembers = null;
                if (isDesignMemberStationing)
                    designMembers = resultsServiceSettings.StructuralModel.ContainerStorage.GetContainer<IDesignMember>();
                foreach (ExtremeItem item in extremeSelectionList.ListExt)
                {
                    if (isDesignMemberStationing)
                    {
                        // Design-matrix extremes are keyed by a cross-section, with the member
                        // stored in ModelItem2.
                        if (item.ModelItem is ICrossSection)
                        {
                            IDesignMember designMember = designMembers.FirstOrDefault(c => c.Members.Contains(item.ModelItem2));
                            double position = 0;
                            // GetPosition returns -1 when no design member contains the member.
                            position = GetPosition(designMember, (IMember1D)item.ModelItem2, item.dx.GetDx());
                            #region results
                            IIdentSection dxSection = new DxBeam();
                            dxSection.SetDx(position);
                            item.dx = dxSection;
                            item.SelectedItem.ModelItem = designMember;
                            #endregion
                        }
                        else
                        {
                            IDesignMember designMember = designMembers.FirstOrDefault(c => c.Members.Contains(item.ModelItem));
                            double position = 0;
                            position = GetPosition(designMember, (IMember1D)item.ModelItem, item.dx.GetDx());
                            #region results
                            IIdentSection dxSection = new DxBeam();
                            dxSection.SetDx(position);
                            item.dx = dxSection;
                            item.SelectedItem.ModelItem = designMember;
                            #endregion
                        }
                    }
                    // Records each combination once, under its Id.
                    if (!usedCombis.ContainsKey(item.CombiDescription.Id))
                    {
                        usedCombis.Add(item.CombiDescription.Id, item.CombiDescription);
                    }
                }
            }
            catch (System.Exception ex)
            {
                resultsServiceSettings.ResultsSettings.ResultsSettingsGlobal.Extreme = extremeSaved;
                System.Windows.MessageBox.Show(ex is OutOfMemoryException ? Properties.Resources.ResultsOutOfMemory : ex.Message, Properties.Resources.Error);
                return null;
            }
            return usedCombis;
        }

        /// <summary>
        /// Second design-matrix pass for a member whose cross-section varies along its length.
        /// Every station of the member is read with this cross-section's moduli, and ten extreme
        /// items are added per station and combination, keyed by the cross-section. The moduli are
        /// computed in place with the same formulas as GetCSSCharactForDesignmatrix.
        /// </summary>
        private void GetResultTableCss_Designmatrix(IList<CombiDescription> dangerCombiList, IModelItem item, ICrossSection css)
        {
            double A = 0;
            double WyBottom = 0;
            double WyTop = 0;
            double WzRight = 0;
            double WzLeft = 0;
            A = css.CssCharact.A;
            double Qy = css.CssCharact.Ix;
            double Qz = css.CssCharact.Iy;
            double cgx = css.CssCharact.Cgx;
            double cgy = css.CssCharact.Cgy;
            Rect bounds = css.Bounds;
            // Each modulus is a second moment divided by the distance from the centroid to one
            // side of the bounding rectangle. A zero distance gives an infinite double.
            WyTop = Qy / Math.Abs(bounds.Top - cgy);
            WyBottom = Qy / Math.Abs(bounds.Bottom - cgy);
            WzRight = Qz / Math.Abs(bounds.Right - cgx);
            WzLeft = Qz / Math.Abs(bounds.Left - cgx);

            int numSectionresults = reader.GetNumSection(item);
            // The position passed to the reader stays 0 for every station.
            double dx1 = 0;

            for (int section = 0; section < numSectionresults; section++)
            {
                IIdentSection dxSection = null;
                FEMIdent obj = new FEMIdent(true, section);
                reader.GetDx(resultsServiceSettings.ResultsSettings.TypeResults, item, obj, ref dxSection);
                // One clone per station, shared by all items of that station.
                IIdentSection dxSection2 = dxSection.Clone();

                for (int i = 0; i < dangerCombiList.Count; i++)
                {
                    float[] arrRes = null;
                    float[] arrResNew = new float[10];
                    CombiDescription dC = dangerCombiList[i];

                    reader.GetResultsVal(resultsServiceSettings.ResultsSettings.TypeResults, item, obj, dx1, ref dC, ref arrRes);

                    // Only the six forces are copied; indices 6–9 are filled with the stresses
                    // below.
                    Array.Copy(arrRes, arrResNew, 6);

                    for (int j = 0; j < 6; j++)
                    {
                        AddExtremeItemToList(css, item, section, ref obj, dxSection2, ref dC, arrResNew, j);
                    }

                    // All four stresses are computed before their items are added; the items share
                    // the same array.
                    arrResNew[6] = Combinator.CalcStressBL(A, WyBottom, WzLeft, arrResNew[0], arrResNew[4], arrResNew[5]);
                    arrResNew[7] = Combinator.CalcStressBR(A, WyBottom, WzRight, arrResNew[0], arrResNew[4], arrResNew[5]);
                    arrResNew[8] = Combinator.CalcStressTR(A, WyTop, WzRight, arrResNew[0], arrResNew[4], arrResNew[5]);
                    arrResNew[9] = Combinator.CalcStressTL(A, WyTop, WzLeft, arrResNew[0], arrResNew[4], arrResNew[5]);
                    AddExtremeItemToList(css, item, section, ref obj, dxSection2, ref dC, arrResNew, 6);
                    AddExtremeItemToList(css, item, section, ref obj, dxSection2, ref dC, arrResNew, 7);
                    AddExtremeItemToList(css, item, section, ref obj, dxSection2, ref dC, arrResNew, 8);
                    AddExtremeItemToList(css, item, section, ref obj, dxSection2, ref dC, arrResNew, 9);
                }
            }
        }

        /// <summary>
        /// Adds one extreme entry for component index property of val. item is the primary key (a
        /// member or a cross-section), and item2 is the member stored as the second item. The same
        /// val array is shared by all entries for one combination, so every entry sees the complete
        /// ten-value vector.
        /// </summary>
        private void AddExtremeItemToList(IModelItem item, IModelItem item2, int section, ref FEMIdent secO, IIdentSection dx, ref CombiDescription dC, float[] val, int property)
        {
            ExtremeItem item3 = new ExtremeItem(item, ref dC);
            item3.ModelItem2 = item2;
            item3.InxArray = 0;
            item3.section = section;
            item3.SectionIdent = secO;
            item3.InxProperty = property;
            item3.dx = dx;
            item3.obj = val;
            extremeSelectionList.AddItem(item3);
        }

        /// <summary>
        /// Standard extremes over every selected item, station and non-prestress combination.
        /// Section1D stores whole vectors. Other modes use the fast path: the min and max lists are
        /// seeded with every component when empty, then a component is added only when it is below
        /// the current minimum or above the current maximum for that index. Example: a current
        /// maximum of 3 for component 0 and a new value of 5 add an item with InxProperty 0.
        /// </summary>
        private void AllExtreme3D(IList<CombiDescription> dangerCombiList)
        {
            for (int itemIndex = 0; itemIndex < resultsServiceSettings.ResultsSettings.SelectionItemList.List.Count; itemIndex++)
            {
                IModelItem item = resultsServiceSettings.ResultsSettings.SelectionItemList.List[itemIndex];
                int numSectionresults = reader.GetNumSection(item);
                for (int section = 0; section < numSectionresults; section++)
                {
                    IIdentSection dxSection = null;
                    // Position passed to the reader; it stays 0 for every station.
                    double dx = 0;
                    FEMIdent femIdent = new FEMIdent(true, section);
                    reader.GetDx(resultsServiceSettings.ResultsSettings.TypeResults, item, femIdent, ref dxSection);
                    for (int j = 0; j < dangerCombiList.Count; j++)
                    {
                        CombiDescription dC = dangerCombiList[j];
                        if (dC.DescriptionType == CombiDescriptionType.PrestressCombination)
                            continue;

                        float[] val = null;
                        reader.GetResultsVal(resultsServiceSettings.ResultsSettings.TypeResults, item, femIdent, dx, ref dC, ref val);

                        if (resultsServiceSettings.ResultsSettings.ResultsSettingsGlobal.Extreme == ResultsExtreme.Section1D)
                        {
                            ExtremeItem item2 = new ExtremeItem(item, ref dC);
                            item2.InxArray = 0;
                            item2.section = section;
                            item2.InxProperty = -1;
                            item2.dx = dxSection;
                            item2.obj = val;
                            extremeSelectionList.AddItem(item2);
                        }
                        else
                        {
                            if (extremeSelectionList.listExtremeMin.Count < 1)
                            {
                                for (int i = 0; i < val.GetLength(0); i++)
                                {
                                    ExtremeItem item2 = new ExtremeItem(item, ref dC);
                                    item2.InxArray = 0;
                                    item2.section = section;
                                    item2.InxProperty = i;
                                    item2.dx = dxSection;
                                    item2.obj = val;
                                    extremeSelectionList.AddItemFastExtreme(item2);
                                }
                            }
                            if (extremeSelectionList.listExtremeMax.Count < 1)
                            {
                                for (int i = 0; i < val.GetLength(0); i++)
                                {
                                    ExtremeItem item2 = new ExtremeItem(item, ref dC);
                                    item2.InxArray = 0;
                                    item2.section = section;
                                    item2.InxProperty = i;
                                    item2.dx = dxSection;
                                    item2.obj = val;
                                    extremeSelectionList.AddItemFastExtreme(item2);
                                }
                            }
                            for (int i = 0; i < val.GetLength(0); i++)
                            {
                                // The lists are read by component index, so they must already hold
                                // at least as many entries as val has components; the seeding
                                // above provides them.
                                if (((float[])extremeSelectionList.listExtremeMin[i].obj)[i] > val[i])
                                {
                                    ExtremeItem item2 = new ExtremeItem(item, ref dC);
                                    item2.InxArray = 0;
                                    item2.section = section;
                                    item2.InxProperty = i;
                                    item2.dx = dxSection;
                                    item2.obj = val;
                                    extremeSelectionList.AddItemFastExtreme(item2);
                                }
                                if (((float[])extremeSelectionList.listExtremeMax[i].obj)[i] < val[i])
                                {
                                    ExtremeItem item2 = new ExtremeItem(item, ref dC);
                                    item2.InxArray = 0;
                                    item2.section = section;
                                    item2.InxProperty = i;
                                    item2.dx = dxSection;
                                    item2.obj = val;
                                    extremeSelectionList.AddItemFastExtreme(item2);
                                }
                            }
                        }
                    }
                    // Section extremes are reduced after every station and member extremes after
                    // every item. Group and global reduction happen in the caller.
                    extremeSelectionList.SectionExtreme();
                }
                extremeSelectionList.MemberExtreme();
            }
        }

        /// <summary>
        /// Fatigue counterpart of AllExtreme3D. Each fatigue result of a station becomes an
        /// 18-value vector, and the combination comes from the fatigue result rather than from the
        /// dangerous list. The same Section1D or fast-extreme logic is applied to it.
        /// </summary>
        private void AllExtreme3DFatigue(IList<CombiDescription> dangerCombiList)
        {
            for (int itemIndex = 0; itemIndex < resultsServiceSettings.ResultsSettings.SelectionItemList.List.Count; itemIndex++)
            {
                IModelItem item = resultsServiceSettings.ResultsSettings.SelectionItemList.List[itemIndex];
                int numSectionresults = reader.GetNumSection(item);
                for (int section = 0; section < numSectionresults; section++)
                {
                    IIdentSection dxSection = null;

                    FEMIdent femIdent = new FEMIdent(true, section);
                    reader.GetDx(resultsServiceSettings.ResultsSettings.TypeResults, item, femIdent, ref dxSection);

                    IList<ResultsProvider1DInternalForcesFatigue.FatigueResults> listResults;
                    ResultsProvider1DInternalForcesFatigue.GetFatigueResultsForSection(reader, resultsServiceSettings.ResultsSettings, dangerCombiList, item, section, out listResults);

                    for (int j = 0; j < listResults.Count; j++)
                    {
                        ResultsProvider1DInternalForcesFatigue.FatigueResults fatigueResult = listResults[j];

                        // Three values per component, in the order delta, minimum, maximum, with
                        // components N, Vy, Vz, Mx, My, Mz. The index is 3 × component + kind, so
                        // the My minimum is at 13.
                        float[] val = new float[18];
                        int pos = 0;
                        val[pos++] = (float)fatigueResult.DeltaCombination.N;
                        val[pos++] = (float)fatigueResult.MinCombination.N;
                        val[pos++] = (float)fatigueResult.MaxCombination.N;
                        val[pos++] = (float)fatigueResult.DeltaCombination.Vy;
                        val[pos++] = (float)fatigueResult.MinCombination.Vy;
                        val[pos++] = (float)fatigueResult.MaxCombination.Vy;
                        val[pos++] = (float)fatigueResult.DeltaCombination.Vz;
                        val[pos++] = (float)fatigueResult.MinCombination.Vz;
                        val[pos++] = (float)fatigueResult.MaxCombination.Vz;
                        val[pos++] = (float)fatigueResult.DeltaCombination.Mx;
                        val[pos++] = (float)fatigueResult.MinCombination.Mx;
                        val[pos++] = (float)fatigueResult.MaxCombination.Mx;
                        val[pos++] = (float)fatigueResult.DeltaCombination.My;
                        val[pos++] = (float)fatigueResult.MinCombination.My;
                        val[pos++] = (float)fatigueResult.MaxCombination.My;
                        val[pos++] = (float)fatigueResult.DeltaCombination.Mz;
                        val[pos++] = (float)fatigueResult.MinCombination.Mz;
                        val[pos++] = (float)fatigueResult.MaxCombination.Mz;

                        CombiDescription dC = fatigueResult.CombiDescription;

                        if (resultsServiceSettings.ResultsSettings.ResultsSettingsGlobal.Extreme == ResultsExtreme.Section1D)
                        {
                            ExtremeItem item2 = new ExtremeItem(item, ref dC);
                            item2.InxArray = 0;
                            item2.section = section;
                            item2.InxProperty = -1;
                            item2.dx = dxSection;
                            item2.obj = val;
                            extremeSelectionList.AddItem(item2);
                        }
                        else
                        {
                            if (extremeSelectionList.listExtremeMin.Count < 1)
                            {
                                for (int i = 0; i < val.GetLength(0); i++)
                                {
                                    ExtremeItem item2 = new ExtremeItem(item, ref dC);
                                    item2.InxArray = 0;
                                    item2.section = section;
                                    item2.InxProperty = i;
                                    item2.dx = dxSection;
                                    item2.obj = val;
                                    extremeSelectionList.AddItemFastExtreme(item2);
                                }
                            }
                            if (extremeSelectionList.listExtremeMax.Count < 1)
                            {
                                for (int i = 0; i < val.GetLength(0); i++)
                                {
                                    ExtremeItem item2 = new ExtremeItem(item, ref dC);
                                    item2.InxArray = 0;
                                    item2.section = section;
                                    item2.InxProperty = i;
                                    item2.dx = dxSection;
                                    item2.obj = val;
                                    extremeSelectionList.AddItemFastExtreme(item2);
                                }
                            }
                            for (int i = 0; i < val.GetLength(0); i++)
                            {
                                if (((float[])extremeSelectionList.listExtremeMin[i].obj)[i] > val[i])
                                {
                                    ExtremeItem item2 = new ExtremeItem(item, ref dC);
                                    item2.InxArray = 0;
                                    item2.section = section;
                                    item2.InxProperty = i;
                                    item2.dx = dxSection;
                                    item2.obj = val;
                                    extremeSelectionList.AddItemFastExtreme(item2);
                                }
                                if (((float[])extremeSelectionList.listExtremeMax[i].obj)[i] < val[i])
                                {
                                    ExtremeItem item2 = new ExtremeItem(item, ref dC);
                                    item2.InxArray = 0;
                                    item2.section = section;
                                    item2.InxProperty = i;
                                    item2.dx = dxSection;
                                    item2.obj = val;
                                    extremeSelectionList.AddItemFastExtreme(item2);
                                }
                            }
                        }
                    }
                    extremeSelectionList.SectionExtreme();
                }
                extremeSelectionList.MemberExtreme();
            }
        }

        /// <summary>
        /// Evaluates extremes at the 2D cut position. The members under the cut and their local
        /// offsets come from Scene2DSectionUPDown in locate mode. Extreme is then switched to
        /// Section1D or Section3D according to SectionExtreme; the caller restores it. Six forces
        /// and four corner stresses are read at each offset and reduced to global extremes.
        /// </summary>
        private bool SectionExtreme2D(IList<CombiDescription> dangerCombiList)
        {
            double scene2DSectionPosition = resultsServiceSettings.ResultsSettings.ResultsSettingsGlobal.Scene2DSectionPosition;
            double retDx = 0;
            List<IMember1D> mbL = new List<IMember1D>();
            List<double> posMBL = new List<double>();
            // With up == 0 this fills mbL and posMBL. A directly selected member adds at most one
            // entry; design members add one entry each.
            Scene2DSectionUPDown(0, scene2DSectionPosition, ref retDx, ref mbL, ref posMBL);
            if (resultsServiceSettings.ResultsSettings.ResultsSettingsGlobal.SectionExtreme == SectionExtreme.Section1D)
            {
                resultsServiceSettings.ResultsSettings.ResultsSettingsGlobal.Extreme = ResultsExtreme.Section1D;
            }
            else
            {
                resultsServiceSettings.ResultsSettings.ResultsSettingsGlobal.Extreme = ResultsExtreme.Section3D;
            }


            if (mbL == null)
            {
                return false;
            }

            IIdentSection dxSection = null;

            // The identifier has no station index (false and -1), so the reader works from the
            // offset passed in posMBL.
            FEMIdent obj = new FEMIdent(false, -1);

            ITaperedItemsManager<ICrossSection> taperedItemsManager = new TaperedItemsManager<ICrossSection>();

            for (int i = 0; i < mbL.Count; i++)
            {
                dxSection = new DxBeam();
                dxSection.SetDx(posMBL[i]);
                double A = 0;
                double WyBottom = 0;
                double WyTop = 0;
                double WzRight = 0;
                double WzLeft = 0;
                bool isSameCrossSectionInWholeMember = false;
                // Cross-section at the cut offset, so tapered members use their section at that
                // point.
                ICrossSection cssCurrentMember = StructuralModelQueryTools.GetCrossSectionOnMemberXPosition(mbL[i], posMBL[i], taperedItemsManager, ref isSameCrossSectionInWholeMember);
                GetCSSCharactForDesignmatrix(cssCurrentMember, out A, out WyBottom, out WyTop, out WzRight, out WzLeft);
                for (int j = 0; j < dangerCombiList.Count; j++)
                {
                    float[] arrRes = null;
                    float[] arrResNew = new float[10];

                    CombiDescription dC = dangerCombiList[j];

                    reader.GetResultsVal(resultsServiceSettings.ResultsSettings.TypeResults, mbL[i], obj, posMBL[i], ref dC, ref arrRes);
                    Array.Copy(arrRes, arrResNew, 6);
                    for (int jj = 0; jj < 6; jj++)
                    {
                        // Force items use the member as the only key, and their section index is
                        // -1.
                        ExtremeItem item = new ExtremeItem(mbL[i], ref dC);
                        item.InxArray = 0;
                        item.section = -1;
                        item.InxProperty = jj;
                        item.dx = dxSection;
                        item.obj = arrResNew;
                        extremeSelectionList.AddItem(item);
                    }

                    arrResNew[6] = Combinator.CalcStressBL(A, WyBottom, WzLeft, arrResNew[0], arrResNew[4], arrResNew[5]);
                    AddExtremeItemToList(mbL[i], null, -1, ref obj, dxSection, ref dC, arrResNew, 6);
                    arrResNew[7] = Combinator.CalcStressBR(A, WyBottom, WzRight, arrResNew[0], arrResNew[4], arrResNew[5]);
                    AddExtremeItemToList(mbL[i], null, -1, ref obj, dxSection, ref dC, arrResNew, 7);
                    arrResNew[8] = Combinator.CalcStressTR(A, WyTop, WzRight, arrResNew[0], arrResNew[4], arrResNew[5]);
                    AddExtremeItemToList(mbL[i], null, -1, ref obj, dxSection, ref dC, arrResNew, 8);
                    arrResNew[9] = Combinator.CalcStressTL(A, WyTop, WzLeft, arrResNew[0], arrResNew[4], arrResNew[5]);
                    AddExtremeItemToList(mbL[i], null, -1, ref obj, dxSection, ref dC, arrResNew, 9);

                }

            }
            // Only a global reduction follows, with no section or member steps.
            extremeSelectionList.GlobalExtreme();
            return true;
        }

        /// <summary>
        /// Adds the lengths of the members that precede the given member in the design member, then
        /// adds the position on that member. Members of lengths 3 and 4 with position 1.5 on the
        /// second give 4.5. It returns -1 for a null design member or a member that is not part of
        /// it.
        /// </summary>
        public double GetPosition(IDesignMember designMember, IMember1D member, double position)
        {
            if (designMember == null)
                return -1;
            double relPos = 0;

            foreach (IMember1D i in designMember.Members)
            {
                if (member == i)
                {
                    relPos += position;
                    return relPos;
                }
                // Members before the target add their full geometric length.
                relPos += GeomOperation.GetLength(i.Geometry);
            }
            return -1;
        }

        /// <summary>
        /// A is the area. The Wy moduli divide Ix and the Wz moduli divide Iy by the distance from
        /// the centroid to one side of the bounding rectangle. Example: Ix = 800 with the top edge 10 from cgy gives WyTop =
        /// 80.
        /// </summary>
        private void GetCSSCharactForDesignmatrix(ICrossSection css, out double A, out double WyBottom, out double WyTop, out double WzRight, out double WzLeft)
        {
            A = 0;
            double Wx = 0;
            WyTop = 0;
            WyBottom = 0;
            WzRight = 0;
            WzLeft = 0;

            // Ix feeds the Wy moduli and Iy feeds the Wz moduli.
            A = css.CssCharact.A;
            Wx = css.CssCharact.Ix;
            double Qz = css.CssCharact.Iy;

            double cgx = css.CssCharact.Cgx;
            double cgy = css.CssCharact.Cgy;
            Rect bounds = css.Bounds;
            // The distances are absolute, so the moduli are positive whichever side of the
            // centroid an edge lies on. A zero distance gives an infinite double.
            WyTop = Wx / Math.Abs(bounds.Top - cgy);
            WyBottom = Wx / Math.Abs(bounds.Bottom - cgy);
            WzRight = Qz / Math.Abs(bounds.Right - cgx);
            WzLeft = Qz / Math.Abs(bounds.Left - cgx);
        }

        #endregion
    }
}
