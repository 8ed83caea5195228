/*
 * Serves the host application's requests against Revit: it imports the active selection or
 * re-imports a stored one as an open model, highlights a stored connection, and keeps selections
 * in the project folder. Revit data is reached only through external event wrappers, where Raise
 * passes the arguments and GetResuls blocks until Revit has run the handler. A background task
 * started in the constructor loads the stored selections, and the entry points wait for it before
 * they read the selection dictionary. The cross-section and material tables go into every
 * GetOpenModelEvent call, are replaced with the tables it returns, and are saved after each
 * import.
 */
using SyneLin.OpenModel;
using PrideZa.CADCommon;
using PrideZa.CADCommonDesktop;
using PrideZa.LinkTools;
using PrideZa.Plugin;
using PrideZa.Plugin.ConversionTables;
using PersistentConversion = PrideZa.Services.PersistentConversion;
using PrideZa.RevitPlugin;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Autodesk.AdvanceSteel.Modelling;
using Autodesk.Revit.UI;

using SyneLin.OpenModel.Connection;
using SyneLin.OpenModel.CrossSection;
using SyneLin.OpenModel.Geometry3D;
using SyneLin.OpenModel.Material;
using SyneLin.OpenModel.Message;
using SyneLin.OpenModel.Result;
using PrideZa.Diagnostics;

namespace PrideZa.Revit
{
    /// <summary>
    /// Main class for implementation of revit aplication. 
    /// Implements all functions callable from AS
    /// </summary>
    public class RevitPrideZa : CADApplicationBIM
    {
        /// <summary>
        /// Stored selections are keyed by Id, which after an import is the Id of the matching
        /// connection point; the loading task and StoreSelection fill it.
        /// </summary>
        private readonly Dictionary<int, SelectionDescriptorRevit> selectionDescriptorDictionary;
        private readonly FullyLoadSelectionEvent fullyLoadSelectionEvent;
        private readonly GetSelectionEvent getSelectionEvent;
        private readonly GetOpenModelEvent getOpenModelEvent;
        private readonly ExternalCommandData commandData;
        private readonly HighLightConnectionEvent highLightEvent;
        private readonly GetSerializableSelectionEvent getSerializableSelectionEvent;
        /// <summary>
        /// This logger is assigned only after the loading task has started, so the task gets its
        /// own logger for errors.
        /// </summary>
        private IIdeaLogger ideaLogger;
        /// <summary>
        /// When true, which is the constructor default, the persistent material conversions and the
        /// conversion check are both skipped.
        /// </summary>
        private readonly bool skipConversion;
        private readonly Task loadSelectionsTask;

        /// <summary>
        /// Class for implementation of revit aplication. 
        /// Implements all functions callable from AS
        /// </summary>
        /// <param name="commandData"></param>
        /// <param name="fullyLoadSelectionEvent"></param>
        /// <param name="getSelectionEvent"></param>
        /// <param name="getOpenModelEvent"></param>
        /// <param name="highLightEvent"></param>
        /// <param name="getSerializableSelectionEvent"></param>
        /// <param name="skipConversion"></param>
        public RevitPrideZa(ExternalCommandData commandData, FullyLoadSelectionEvent fullyLoadSelectionEvent, GetSelectionEvent getSelectionEvent,
            GetOpenModelEvent getOpenModelEvent, HighLightConnectionEvent highLightEvent,
            GetSerializableSelectionEvent getSerializableSelectionEvent, bool skipConversion = true)
        {
            this.commandData = commandData;
            this.fullyLoadSelectionEvent = fullyLoadSelectionEvent;
            this.getSelectionEvent = getSelectionEvent;
            this.getOpenModelEvent = getOpenModelEvent;
            this.highLightEvent = highLightEvent;
            this.getSerializableSelectionEvent = getSerializableSelectionEvent;
            this.skipConversion = skipConversion;
            selectionDescriptorDictionary = new Dictionary<int, SelectionDescriptorRevit>();
            // Stored selections are loaded in the background one at a time; each Raise waits for
            // the previous result, and other methods wait for the load to finish before using the
            // dictionary.
            loadSelectionsTask = Task.Run(() =>
            {
                try
                {
                    // Each stored selection is handed to Revit's thread to be fully loaded, and
                    // only then is it added.
                    foreach (var item in SelectionDescriptorRevit.ReadRevitSelectionFiles(GetProjetSelectionPath()))
                    {
                        this.fullyLoadSelectionEvent.Raise(item.Value);
                        SelectionDescriptorRevit selection = fullyLoadSelectionEvent.GetResuls();
                        // Add throws on a duplicate Id; the catch then logs it, and any later
                        // files in the loop are not loaded.
                        selectionDescriptorDictionary.Add(selection.Id, selection);
                    }
                }
                catch (Exception ex)
                {
                    IdeaDiagnostics.GetLogger("revit.revittoprideza").LogError("Revit loading stored selections failed with error ", ex);
                }
            });
            // This runs right after the task starts, so it does not wait for the stored selections
            // to load.
            InitConversiontTables();
            ideaLogger = IdeaDiagnostics.GetLogger("revit.revittoprideza");
            // Only the thread running the constructor gets these culture settings; they are
            // rebuilt from the current culture's name.
            Thread.CurrentThread.CurrentUICulture = new CultureInfo(CultureInfo.CurrentCulture.Name);
            Thread.CurrentThread.CurrentCulture = new CultureInfo(CultureInfo.CurrentCulture.Name);
        }

        /// <summary>
        /// Get Revit name
        /// </summary>
        protected override string ApplicationName
        {
            get
            {
                // This is the running Revit's version name, and the import and update events log
                // it together with the assembly name.
                return commandData.Application.Application.VersionName;
            }
        }

        /// <summary>
        /// Force Revit to highlight a connection corresponds to the selected item in RibDetail
        /// </summary>
        /// <param name="items">BIM items</param>
        public override void ActivateInBIM(List<BIMItemId> items)
        {
            // The event is logged before the wait, so it is recorded even if loading later fails.
            ideaLogger.LogEventInformation(new BimPluginCommandEvent(nameof(ActivateInBIM), null, 0),
                null, null);
            try
            {
                loadSelectionsTask.Wait();
                // The highlight event is raised with null before any lookup, so it happens even
                // when there are no items or no stored selection matches. Raise waits on the
                // wrapper's semaphore, so the second Raise below blocks until Revit has run this
                // one.
                highLightEvent.Raise(null);
                if (items == null || items.Count == 0)
                {
                    return;
                }

                // Only the first item of type BIMItemsGroup counts, and its Id is the key into the
                // stored selections.
                BIMItemId selectedItem = items.Find(x =>
                    x.Type == BIMItemType.BIMItemsGroup);

                if (selectedItem == null || !selectionDescriptorDictionary.TryGetValue(selectedItem.Id, out SelectionDescriptorRevit selectionDescriptor))
                {
                    return;
                }

                ideaLogger.LogInformation($"Found Item id {selectedItem.Id}");
                highLightEvent.Raise(selectionDescriptor);

            }
            catch (Exception ex)
            {
                ideaLogger.LogError($"Revit {nameof(ActivateInBIM)} failed with error ", ex);
            }
        }

        /// <summary>
        /// Get open model from selection
        /// </summary>
        /// <param name="countryCode"></param>
        /// <param name="selection"></param>
        /// <param name="openModelContainer"></param>
        /// <returns></returns>
        private OpenModelContainer GetOpenModel(CountryCode countryCode, SelectionDescriptorRevit selection, OpenModelContainer openModelContainer = null)
        {
            // With conversion skipped, an empty list is passed, and the event then merges no
            // persistent materials.
            List<PersistentConversion> peristMaterialCoversion = new List<PersistentConversion>();
            if (!skipConversion)
            {
                // This model is built only to carry the country code into ConverseFactory, which
                // needs it to list the persistent material conversions.
                SyneLin.OpenModel.OpenModel openModelConv = new SyneLin.OpenModel.OpenModel()
                {
                    OriginSettings = new OriginSettings()
                    {
                        CountryCode = countryCode
                    }
                };
                ConverseFactory converse = new ConverseFactory(openModelConv, GetCrossectionList(countryCode), GetMaterialList(countryCode));
                peristMaterialCoversion = converse.GetPersistentMaterialConversions();
            }

            // Every argument is packed in the tuple layout that GetOpenModelEvent.Execute unpacks,
            // including the current tables and the container to extend.
            getOpenModelEvent.Raise(new Tuple<CountryCode, ConversionIdTable, Tuple<ConversionIdTable, ConversionIdTable>, SelectionDescriptorRevit, Tuple<List<ProjectItem>, List<ProjectItem>, ConversionDictionaryString, ConversionDictionaryString>, List<PersistentConversion>, OpenModelContainer>
                                            (countryCode,
                                                conversionSelectionIdTable,
                                                new Tuple<ConversionIdTable, ConversionIdTable>(conversionPointIdTable, conversionMemberIdTable),
                                                selection,
                                                new Tuple<List<ProjectItem>, List<ProjectItem>, ConversionDictionaryString, ConversionDictionaryString>(GetCrossectionsInProject().Select(css => { return new ProjectItem { Identifier = css.Identifier, Name = css.Name }; }).ToList(), GetMaterialsInProject(), tableCrossSection, tableMaterials),
                                                peristMaterialCoversion,
                                                openModelContainer));
            // If the handler threw, this result is null and the next line throws, so the error
            // reaches the caller's catch.
            var resultsTool = getOpenModelEvent.GetResuls();
            // The returned tables replace the current ones, so the next selection starts from
            // these merged tables.
            tableCrossSection = resultsTool.Item2;
            tableMaterials = resultsTool.Item3;

            // The project name becomes the project file name without its extension, for example
            // "Bridge.rvt" gives "Bridge".
            resultsTool.Item1.OpenModel.OriginSettings.ProjectName = Path.GetFileNameWithoutExtension(GetProjetPath());

            return resultsTool.Item1;
        }

        /// <summary>
        /// Import the acive element and run the RibDetail
        /// </summary>
        /// <param name="countryCode"></param>
        /// <param name="requestedType"></param>
        /// <returns></returns>
        protected override ModelBIM ImportActive(CountryCode countryCode, RequestedItemsType requestedType)
        {
            ideaLogger.LogInformation("Import");
            ideaLogger.LogEventInformation(new BimPluginCommandEvent("Import", ApplicationName + System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, 0),
                    null, null);
            SyneLin.OpenModel.OpenModel openModel = null;
            OpenModelResult openModelResult = null;
            OpenMessages messages = new OpenMessages();
            ModelBIM modelBIM = new ModelBIM
            {
                Items = new List<BIMItemId>(),
                Project = GetProjetPath()
            };

            // The Revit main window is brought to the front before any dialog can appear, such as
            // the weld question below.
            CADApplicationBIM.ForceForegroundWindow(commandData.Application.MainWindowHandle);

            // These flags make sure the user is asked about recommended welds at most once per
            // import, and only when at least one selection qualifies.
            bool askedImportRecommendedWelds = false;
            bool importRecommendedWelds = false;

            try
            {
                // revit API do not alow to call CadApplicationInSeparateThread, so we commited the selection
                // data in ImportActive method and passing all needed data into CadApplicationInSeparateThread
                loadSelectionsTask.Wait();
                // Selection runs on Revit's thread; a null list means it failed, and null is then
                // returned to the caller.
                getSelectionEvent.Raise(requestedType);
                List<SelectionDescriptorRevit> selections =
                    getSelectionEvent.GetResuls();
                ideaLogger.LogInformation($"selection done");

                if (selections == null)
                {
                    //null indicate an error while selection
                    return null;
                }

                // This converter is used only to create the first model and add the connection
                // nodes; each selection later gets its own converter inside the event.
                RevitToIOM revitToOM = new RevitToIOM(CountryCode.None)
                {
                    ConversionPointIdTable = conversionPointIdTable,
                    ConversionSelectionIdTable = conversionSelectionIdTable,
                    ConversionMemberIdTable = conversionMemberIdTable
                };

                //here must be created open model for first selection and not connection node
                openModel = revitToOM.CreateIDEAOpenModel(countryCode);

                //create connection points for all selection, if the point already exist return already created
                ideaLogger.LogInformation($"process {selections.Count} selections");
                foreach (var selection1 in selections)
                {
                    List<string> assIdsSorted = new List<string>();
                    foreach (Beam item in selection1.SelectedBeams)
                    {
                        assIdsSorted.Add(item.Handle);
                    }
                    assIdsSorted.Sort();
                    // All connection points are added before any conversion, so the first
                    // GetOpenModel call gets a model that already holds them and extends it
                    // instead of creating one.
                    revitToOM.AddNodeToOpenModel2(selection1.ConnectionPoint, openModel, -1);
                }

            
                foreach (var selection in selections)
                {
                    //do we have some selection
                    if (selection != null && selection.Beams.Count != 0 &&
                      selection.SelectedBeams.Count != 0 &&
                      selection.SelectedRevitBeams.Count != 0)
                    {
                        if (!askedImportRecommendedWelds)
                        {
                            importRecommendedWelds = AskImportRecommendedWelds();
                            askedImportRecommendedWelds = true;
                        }

                        selection.ImportRecommendedWelds = importRecommendedWelds;
                        // The model and result built so far are passed in and replaced by the
                        // returned ones, so all selections end up in one model.
                        var ret = GetOpenModel(countryCode, selection, new OpenModelContainer { OpenModel = openModel, OpenModelResult = openModelResult });
                        openModel = ret.OpenModel;
                        openModelResult = ret.OpenModelResult;
                        ideaLogger.LogInformation($"created open model done");

                        // after the IOM was checked, find new point and set it's id
                        var foundPoint = openModel.Point3D.Find(point => point.X == selection.ConnectionPoint.x * CssUnitScale
                        && point.Y == selection.ConnectionPoint.y * CssUnitScale
                        && point.Z == selection.ConnectionPoint.z * CssUnitScale);
                        // If no point matches, the selection keeps its current Id and is still
                        // stored and listed.
                        if (foundPoint != null)
                        {
                            var conPoint = openModel.ConnectionPoint.Find(x => x.Node.Id == foundPoint.Id);
                            // A point with no connection point on it skips storing and listing
                            // this selection, and the tables are not saved for it either.
                            if (conPoint == null)
                            {
                                continue;
                            }
                
                            selection.Id = conPoint.Id;
                        }
                        // Each stored selection sets the project name again, using the name of the
                        // first connection point in the model.
                        openModel.OriginSettings.ProjectName = openModel.ConnectionPoint[0].Name;
                        StoreSelection(selection);
                        modelBIM.Items.Add(new BIMItemId { Id = selection.Id, Type = BIMItemType.Node });
                        // The tables are saved after each stored selection, not just once at the
                        // end.
                        SaveConversiontTables();
                    }
                }

                // The conversion check runs once, on the finished model, after every selection has
                // been added.
                if (!skipConversion)
                {
                    //check limit values and adjust
                    ConverseFactory converse = new ConverseFactory(openModel, GetCrossectionList(countryCode), GetMaterialList(countryCode));
                    openModel = converse.CheckConversion();
                }

                modelBIM.Model = openModel;
                modelBIM.Results = openModelResult;
                modelBIM.Messages = messages;
            }
            catch (Exception ex)
            {
                // On error the model and results are cleared and a generic error carrying the
                // exception text is returned, while the items already added stay in the list.
                ideaLogger.LogError("Revit Import active failed with error ", ex);
                modelBIM.Model = null;
                modelBIM.Results = null;
                modelBIM.Messages = new OpenMessages();
                modelBIM.Messages.Add(OpenMessage.Create(MessageNumber.GenericError, null, null, ex.Message));
                return modelBIM;
            }

            // When no selection produced results, a result with one empty ResultOnMembers entry is
            // returned instead of null.
            if (openModelResult == null)
            {
                openModelResult = new OpenModelResult
                {
                    ResultOnMembers = new System.Collections.Generic.List<SyneLin.OpenModel.Result.ResultOnMembers>
                            {
                                new SyneLin.OpenModel.Result.ResultOnMembers()
                            }
                };
                modelBIM.Results = openModelResult;
            }
            return modelBIM;
        }

        /// <summary>
        /// Store selection data in the project folder
        /// </summary>
        /// <param name="selection"></param>
        private void StoreSelection(SelectionDescriptorRevit selection)
        {
            // The selection folder is created first if it is missing, because Save writes into it.
            string path = GetProjetSelectionPath();
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }
            // The form that can be saved is built on Revit's thread and then written with the
            // selection.
            getSerializableSelectionEvent.Raise(selection);
            SelectionDescriptorSerializable serializableSelection =
                getSerializableSelectionEvent.GetResuls();

            selection.Save(path, serializableSelection);
            // The indexer overwrites an existing entry with the same Id, unlike Add in the loading
            // task.
            selectionDescriptorDictionary[selection.Id] = selection;
            ideaLogger.LogInformation($"Store selection id {selection.Id} path {path}");
        }

        /// <summary>
        /// Reimpor the selection which is related with open IDEA project
        /// </summary>
        /// <param name="countryCode">Current coutry code</param>
        /// <param name="bIMItemsGroup">Selection which is related with open IDEA project</param>
        /// <returns>as BIM model</returns>
        protected override ModelBIM ImportSelection(CountryCode countryCode, BIMItemsGroup bIMItemsGroup)
        {

            ideaLogger.LogInformation("Revit update");
            ideaLogger.LogEventInformation(new BimPluginCommandEvent("Update", ApplicationName + System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, 0),
                    null, null);

            SyneLin.OpenModel.OpenModel openModel;
            OpenModelResult openModelResult;
            OpenMessages messages = new OpenMessages();


            try
            {
                loadSelectionsTask.Wait();
                ideaLogger.LogInformation($"selection id {bIMItemsGroup.Id}");
                // An Id that is not stored is accepted only for the all-members request with Id
                // -1; any other unknown Id gives null.
                if (!selectionDescriptorDictionary.TryGetValue(bIMItemsGroup.Id, out SelectionDescriptorRevit selection))
                {
                    if (bIMItemsGroup.Type == RequestedItemsType.All && bIMItemsGroup.Id == -1)
                    {
                        //create new selection with all the beams
                        SelectionDescriptorSerializable selectionSerial = new SelectionDescriptorSerializable
                        {
                            Beams = new List<Selectionidentificator>(),
                            X = 0,
                            Y = 0,
                            Z = 0,
                            ImportRecommendedWelds = false,
                            ConectedObjects = new List<Selectionidentificator>(),
                            Id = bIMItemsGroup.Id
                        };
                        // Only items of type Member become beams in the new selection, which sits
                        // at the origin with welds off.
                        bIMItemsGroup.Items.ForEach(x =>
                        {
                            if (x.Type == BIMItemType.Member)
                            {
                                selectionSerial.Beams.Add(new Selectionidentificator { ASId = x.Id});
                            }
                        });

                        fullyLoadSelectionEvent.Raise(selectionSerial);
                        selection = fullyLoadSelectionEvent.GetResuls();
                    }
                    else
                    {
                        return null;
                    }
                }

                if (selection == null)
                {
                    //error while selecting
                    return null;
                }
                var res = GetOpenModel(countryCode, selection);
                openModel = res.OpenModel;
                openModelResult = res.OpenModelResult;

                if (!skipConversion)
                {
                    //check limit values and adjust
                    ConverseFactory converse = new ConverseFactory(openModel, GetCrossectionList(countryCode), GetMaterialList(countryCode));
                    openModel = converse.CheckConversion();
                }

                // The selection's Id is written back into the first item of the group, and that
                // item is returned to the caller.
                bIMItemsGroup.Items[0].Id = selection.Id;
                if (bIMItemsGroup.Type == RequestedItemsType.All && bIMItemsGroup.Id == -1)
                {
                    // For the all-members request every connection point is removed, so the model
                    // keeps only the members.
                    openModel.ConnectionPoint.Clear();
                }
                SaveConversiontTables();
            }
            catch (Exception ex)
            {
                ideaLogger.LogError("Revit update active failed with error ", ex);
                OpenMessages messagesErr = new OpenMessages();
                messagesErr.Add(OpenMessage.Create(MessageNumber.GenericError, null, null, ex.Message));
                // Unlike ImportActive, the error result here has null Items.
                return new ModelBIM
                {
                    Model = null,
                    Results = null,
                    Items = null,
                    Messages = messagesErr
                };
            }

            // A placeholder result with one empty ResultOnMembers entry is used when the
            // conversion gave none.
            if (openModelResult == null)
            {
                openModelResult = new OpenModelResult
                {
                    ResultOnMembers = new System.Collections.Generic.List<SyneLin.OpenModel.Result.ResultOnMembers>
                            {
                                new SyneLin.OpenModel.Result.ResultOnMembers()
                            }
                };
            }
            return new ModelBIM
            {
                Items = bIMItemsGroup.Items,
                Model = openModel,
                Results = openModelResult,
                Messages = messages,
                Project = GetProjetPath()
            };
        }

        /// <summary>
        /// Return current porject path and activate revit document
        /// </summary>
        /// <returns></returns>
        public override string GetProjetPath()
        {
            return GetProjetFilePath(commandData);
        }

        /// <summary>
        /// Return revit project (open in versoin) path
        /// </summary>
        /// <param name="commandData">Revit UI data</param>
        /// <returns></returns>
        public static string GetProjetFilePath(ExternalCommandData commandData)
        {
            string filePath = commandData.Application.ActiveUIDocument.Document.PathName;
            // The document path is used when the permission check passes; otherwise a backup path
            // is derived from it.
            if (HasWritePermissionOnDir(filePath))
            {
                return filePath;
            }
            else
            {
                return GetBackUpProjectPath(filePath);
            }
        }
    }
}
