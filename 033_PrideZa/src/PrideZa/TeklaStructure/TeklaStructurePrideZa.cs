/*
 * Exports the selection in the open Tekla Structures model as an OpenModel. It reads the current
 * connection, substructure or single-member selection through the Tekla API, converts it with
 * TeklaToIOM, and wraps the result in a ModelBIM. Each imported selection is written to a file
 * under the model's folder and cached in a dictionary keyed by its id. Later ImportSelection and
 * ActivateInBIM calls look selections up there again. The cross-section and material tables live
 * in inherited fields that GetOpenModel both reads and replaces, so they carry over between calls.
 * When skipConversion is false, material names are remapped and the model passes through
 * ConverseFactory before it is returned.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Management;
using System.Reflection;
using System.Threading;
using Holders;
using SyneLin.Connections;
using SyneLin.IdeaProject;
using SyneLin.OpenModel;
using SyneLin.OpenModel.Connection;
using SyneLin.OpenModel.Geometry3D;
using SyneLin.OpenModel.Message;
using SyneLin.OpenModel.Result;
using SyneLin.TeklaLink;
using SyneLin.WsBasicTypes;
using PrideZa.CADCommonDesktop;
using PrideZa.Diagnostics;
using PrideZa.OpenModelLink;
using PrideZa.Plugin;
using PrideZa.Plugin.ConversionTables;
using PrideZa.Public;
using PrideZa.TeklaLink.Tools;
using PrideZa.TeklaShared.Descriptors;
using PrideZa.TeklaShared.TeklaToIOM;
using PrideZa.Tekla;
using Tekla.Structures.Model;
using ModelInfo = Tekla.Structures.Model.ModelInfo;

namespace PrideZa.TeklaStructure
{
    public class TeklaStructurePrideZa : CADApplicationBIM
    {
        private IIdeaLogger logger;

        /// <summary>
        /// Dictionary of selected connections (map with their ID)
        /// </summary>
        protected readonly Dictionary<int, SelectedItemsInTS> selectionDescriptorDictionary;
        /// <summary>
        /// When false, extra material entries are added from the conversion table and the finished
        /// model is run through ConverseFactory.Convert. The constructor's default of true skips
        /// both steps.
        /// </summary>
        protected readonly bool skipConversion;

        /// <summary>
        /// Constructor for Tekla structure
        /// </summary>
        public TeklaStructurePrideZa(bool skipConversion = true)
        {
            this.skipConversion = skipConversion;
            // Loads the selections stored earlier under the project path, so a selection from an
            // earlier session of the same model can be found again by its id. GetProjetPath reads
            // TeklaToConnection.model, so that model must be reachable at construction time.
            selectionDescriptorDictionary = SelectedItemsInTS.LoadFromFile(GetProjetPath());
            SetSelectionData();
            logger = LoggerProvider.GetLogger("bim.tekla", default(LoggerCreationOptions));

            // Invariant culture on the calling thread makes number formatting and parsing ignore
            // regional settings, so 1.5 is not written or read as 1,5. Other threads keep their
            // own culture.
            Thread.CurrentThread.CurrentCulture = new CultureInfo(CultureInfo.InvariantCulture.Name);
            Thread.CurrentThread.CurrentUICulture = new CultureInfo(CultureInfo.InvariantCulture.Name);
        }

        ///<inheritdoc />
        protected override string ApplicationName => "Tekla Structures";

        /// <inheritdoc />
        public static Process GetParentProcess() 
        {
            // Get current process ID
            int parentID = Process.GetCurrentProcess().Id;

            // Get parent process
            string query = $"SELECT ParentProcessId FROM Win32_Process WHERE ProcessId = {parentID}";
            // A WMI query against Win32_Process returns the ParentProcessId recorded for the
            // current process id.
            ManagementObjectSearcher searcher = new ManagementObjectSearcher(query);
            using (var results = searcher.Get())
            using (var processEnum = results.GetEnumerator())
            {
                searcher.Dispose();
                bool ok = processEnum.MoveNext();

                // WMI returns the id boxed as uint, so it is unboxed to uint first and then cast
                // to int. Casting the box straight to int would throw InvalidCastException.
                // GetProcessById throws ArgumentException if that process is no longer running.
                return Process.GetProcessById((int)(uint)processEnum.Current.GetPropertyValue("ParentProcessId"));
            }
        }
        ///<inheritdoc />
        public override void ActivateInBIM(List<BIMItemId> items)
        {
            logger.Message("ActivateInBIM called");

            try
            {
                // Selecting an empty list clears the current selection in the model first. A null
                // or empty items list therefore still leaves nothing selected.
                var newSet = new ArrayList();
                new global::Tekla.Structures.Model.UI.ModelObjectSelector().Select(newSet);


                if (items == null || items.Count == 0)
                {
                    return;
                }

                // Selected item on IDEA side should be only one
                BIMItemId itemId = items.Find(item => item.BIMItemType == BIMItemType.BIMItemsGroup);

                // The descriptor stored under the group's number supplies the objects to
                // highlight. An id missing from the dictionary leaves the model with nothing
                // selected.
                if (items != null && itemId != null && selectionDescriptorDictionary.TryGetValue(itemId.BIMItemNumber, out SelectedItemsInTS modelObjects))
                {
                    logger.Message($"Connection with selected an id: {itemId.BIMItemNumber} ");

                    // Parts and beams are merged into one list so a single Select call selects
                    // both together.
                    ArrayList toSelect = new ArrayList(modelObjects.parts.ToArray());
                    toSelect.AddRange(modelObjects.beams.ToArray());
                    new global::Tekla.Structures.Model.UI.ModelObjectSelector().Select(toSelect);
                }
            }
            catch (Exception ex)
            {
                // Failures are only logged; the caller never sees an exception from this method.
                logger.Error("Error in ActivateInBIM", ex);
            }
        }


        /// <inheritdoc />
        public virtual OpenModel GetOpenModel(CountryCode countryCode, SelectedItemsInTS selection, OpenModel openModel=null)
        {
            // The converter shares the inherited point, selection and member id tables, so ids
            // assigned in earlier calls are reused instead of being issued again.
            var tekla = new TeklaToIOM
            {
                ConversionPointIdTable = conversionPointIdTable,
                ConversionSelectionIdTable = conversionSelectionIdTable,
                CountryCode = countryCode,
                ConversionMemberIdTable = conversionMemberIdTable
            };

            // Tables kept from the previous call are synced in first, so names already mapped to
            // ids keep those ids.
            if (tableCrossSection != null)
            {
                tekla.Sync(tableCrossSection);
            }
            if (tableMaterials != null)
            {
                tekla.Sync(tableMaterials);
            }

            // Cross sections are keyed by name followed by material id, for example name "A" with
            // material id 3 gives "A3". The key built from the model's own sections below uses the
            // same form, so both sets match.
            var currentCrossSections = CrossSectionProjectItem.Select(item => new ProjectItem { Id = item.Id, Name = item.Name + item.MaterialId }).ToList();
            tekla.CrossSectionTable.AddRange(currentCrossSections);

            tekla.MaterialTable.AddRange(MaterialProjectItem);
            // ImportActive passes the same model back in for every joint, and each call appends to
            // it. A new model is created only when none is given.
            if (openModel == null)
            {
                openModel = tekla.CreateOpenModel(countryCode);
            }

            // add new items to dictionary
            if (openModel is not null)
            {
                // Items already present in the model are added or updated in the tables, so their
                // ids are known for the following calls.
                var crossSections = openModel.CrossSection.Select(cs => new ProjectItem() { Id = cs.Id, Name = cs.Name + TeklaToIOM.GetCrossSectionMaterialId(openModel, cs) }).ToList();
                var matSteels = openModel.MatSteel.Select(mat => new ProjectItem() { Id = mat.Id, Name = mat.Name }).ToList();
                var matConcrete = openModel.MatConcrete.Select(mat => new ProjectItem() { Id = mat.Id, Name = mat.Name }).ToList();
                var matRebar = openModel.MatReinforcement.Select(mat => new ProjectItem() { Id = mat.Id, Name = mat.Name }).ToList();

                tekla.CrossSectionTable.AddOrUpdate(crossSections);
                tekla.MaterialTable.AddOrUpdate(matSteels);
                tekla.MaterialTable.AddOrUpdate(matConcrete);
                tekla.MaterialTable.AddOrUpdate(matRebar);
            }

            // For every conversion whose source name is already in the material table, an entry is
            // added with the target name and the source's id. So source "M" with id 5 and target
            // "N" adds ("N", 5), and the id can be found under either name.
            if (!skipConversion)
            {
                OpenModel openModelConv = new OpenModel()
                {
                    OriginSettings = new OriginSettings() { CountryCode = countryCode }
                };
                // This model holds only the country code. It serves to build the list of
                // conversions; nothing is converted here.
                ConverseFactory conversionTable = new ConverseFactory(openModelConv, GetConversionTable(countryCode), GetPersistentConversions(countryCode));
                List<ProjectItem> modifiedConversions = new List<ProjectItem>();
                foreach(var conv in conversionTable.Conversions)
                {
                    if (tekla.MaterialTable.ContainsKey(conv.Source))
                    {
                        modifiedConversions.Add(new ProjectItem() { 
                            Id = tekla.MaterialTable[conv.Source], 
                            Name = conv.Target });
                    }
                }
                tekla.MaterialTable.AddRange(modifiedConversions);
            }

            // The connection descriptor is built from the selection's position, beams and parts in
            // the currently open model.
            Model model = new Model();
            ConnectionDescriptor connection = TeklaToConnection.GetConnection(model, selection.position, selection.beams, selection.parts);
            tekla.SetConnectionToOpenModel(openModel, selection,connection);
            // Records which items came from the Tekla selection and marks the model as built from
            // a selection.
            openModel.OriginSettings.SelectedItems = selection.selectedItems;
            openModel.OriginSettings.FromSelection = true;

            // The grown tables are written back to the shared fields, so the next joint or the
            // next import starts from them.
            tableCrossSection = tekla.CrossSectionTable;
            tableMaterials = tekla.MaterialTable;

            // ImportActive later overwrites this with the name of the first connection point.
            openModel.OriginSettings.ProjectName = Convert.ToString(CurrentApplicationBIM);

            return openModel;
        }

        /// <summary>
        /// Builds a fresh model for one member. Unlike GetOpenModel, it does not sync earlier
        /// tables, does not store the tables back, and converts the model itself when conversion is
        /// on.
        /// </summary>
        public virtual OpenModel GetOpenModelMember(CountryCode countryCode, SelectedItemsInTS selection)
        {
            var tekla = new TeklaToIOM
            {
                ConversionPointIdTable = conversionPointIdTable,
                ConversionSelectionIdTable = conversionSelectionIdTable,
                CountryCode = countryCode,
                ConversionMemberIdTable = conversionMemberIdTable
            };
            tekla.CrossSectionTable.AddRange(CrossSectionProjectItem.Select(item => new ProjectItem { Id = item.Id, Name = item.Name + item.MaterialId }).ToList());
            tekla.MaterialTable.AddRange(MaterialProjectItem);

            OpenModel openModel;
            if (!skipConversion)
            {
                OpenModel openModelConv = new OpenModel()
                {
                    OriginSettings = new OriginSettings() { CountryCode = countryCode }
                };
                ConverseFactory conversionTable = new ConverseFactory(openModelConv, GetConversionTable(countryCode), GetPersistentConversions(countryCode));
                List<ProjectItem> modifiedConversions = new List<ProjectItem>();
                foreach (var conv in conversionTable.Conversions)
                {
                    if (tekla.MaterialTable.ContainsKey(conv.Source))
                    {
                        modifiedConversions.Add(new ProjectItem()
                        {
                            Id = tekla.MaterialTable[conv.Source],
                            Name = conv.Target
                        });
                    }
                }
                tekla.MaterialTable.AddRange(modifiedConversions);
            }

            openModel = tekla.CreateOpenModel(countryCode);
            tekla.AddMemberToModel(openModel, selection);
            
            if (!skipConversion)
                {
                    // Because the member model is converted here, ImportActive skips its own
                    // conversion for SingleMember.
                    openModel = new ConverseFactory(openModel, GetConversionTable(countryCode), GetPersistentConversions(countryCode)).Convert();
                }

            return openModel;
        }

        /// <inheritdoc/>
        protected override ModelBIM ImportActive(CountryCode countryCode, RequestedItemsType requestedType)
        {
            PluginTracer.Get("bim.tekla.trace").TraceCall(ApplicationName, nameof(ImportActive) + " was called in " + nameof(TeklaStructurePrideZa), Assembly.GetExecutingAssembly().GetName().Name);
            logger.Message(nameof(ImportActive) + " was called in " + nameof(TeklaStructurePrideZa));

            // openModel stays null if the requested type matches no case. The result holds a
            // single empty ResultOnMembers.
            OpenModel openModel = null;
            OpenModelResult modelResult = new OpenModelResult()
            {
                ResultOnMembers = new List<ResultOnMembers>()
                {
                    new ResultOnMembers()
                }
            };
            var messages = new OpenMessages();
            ModelBIM response = new ModelBIM()
            {
                ActiveItems = new List<BIMItemId>(),
                ApplicationBIM = CurrentApplicationBIM
            };

            try
            {
                // AutoFetch is a static switch of the Tekla enumerators, so it also stays on for
                // later enumerations in this process.
                global::Tekla.Structures.Model.ModelObjectEnumerator.AutoFetch = true;

                var tl = new TeklaToIdeaTool();
                switch (requestedType)
                {
                    case RequestedItemsType.Connections:
                    case RequestedItemsType.Substructure:
                        // These flags make sure IsTeklaVersionLimited is queried only once, for
                        // the first non-null selection, and the answer is reused for the rest.
                        bool teklaVersion = false;
                        bool teklaVersionLimited = false;
                        List<SelectedItemsInTS> selections = null;

                        if (requestedType == RequestedItemsType.Substructure)
                        {
                            selections = new List<SelectedItemsInTS>();
                            selections.AddRange(tl.GetSubstructureSelectedInTS(false, false));
                            logger.Message("Substructure selection read");
                        }
                        else
                        {
                            selections = tl.GetConnectionsSelectedInTS(false, false);
                            logger.Message("Connections selection read");
                        }

                        // A null list, or a list holding a single null, means nothing was
                        // selected, and null is returned instead of a ModelBIM. Null entries in
                        // longer lists are skipped in the loops below.
                        if (selections == null || selections.Count == 1 && selections[0] == null)
                        {
                            return null;
                        }

                        var tekla = new TeklaToIOM
                        {
                            ConversionPointIdTable = conversionPointIdTable,
                            ConversionSelectionIdTable = conversionSelectionIdTable,
                            CountryCode = countryCode,
                            ConversionMemberIdTable = conversionMemberIdTable
                        };
                        // One model collects all joints. The first pass adds each joint position
                        // as a point before any connection is built.
                        openModel = tekla.CreateOpenModel(countryCode);

                        foreach (SelectedItemsInTS selected in selections)
                        {
                            if (selected != null)
                            {
                                tekla.Point3D(selected.position, openModel);
                            }
                        }

                        logger.Message($"{nameof(ImportActive)} success {selections.Count} joints found");

                        foreach (SelectedItemsInTS selected in selections)
                        {
                            if (selected != null)
                            {
                                if (!teklaVersion)
                                {
                                    teklaVersionLimited = IsTeklaVersionLimited();
                                    teklaVersion = true;
                                }
                                selected.teklaVersionLimited = teklaVersionLimited;
                                // The same model is passed back in, so each joint is appended to
                                // what the earlier joints produced.
                                openModel = GetOpenModel(countryCode, selected, openModel);
                                logger.Message("GetOpenModel finished");

                                // Selection positions are in millimetres and model points in
                                // metres, so X = 2500 matches a point with X = 2.5. The comparison
                                // uses exact double equality.
                                Point3D point = openModel.Point3D.Find(p => p.X == selected.position.X * 0.001 && p.Y == selected.position.Y * 0.001 && p.Z == selected.position.Z * 0.001);
                                if (point != null)
                                {
                                    ConnectionPoint connectionPoint = openModel.ConnectionPoint.Find(cp => cp.Node.Id == point.Id);
                                    if (connectionPoint == null)
                                    {
                                        // A point that has no connection point on it skips this
                                        // joint entirely: it is not stored and not reported.
                                        continue;
                                    }
                                    // If no matching point was found, apiCodeId keeps whatever
                                    // value the selection already had.
                                    selected.apiCodeId = connectionPoint.Id;
                                }

                                // Reads the first connection point, so the model must hold at
                                // least one at this step. Otherwise the exception is handled in
                                // the catch below.
                                openModel.OriginSettings.ProjectName = openModel.ConnectionPoint[0].Name;
                                // Stored under apiCodeId, the id later requests use to find this
                                // selection again.
                                StoreSelection(selected);
                                response.ActiveItems.Add(new BIMItemId()
                                {
                                    BIMItemNumber = selected.apiCodeId,
                                    BIMItemType = BIMItemType.Node
                                });
                                ClearSelectionInBIM();
                            }
                        }

                        break;
                    case RequestedItemsType.SingleMember:
                        SelectedItemsInTS memberSelection = tl.GetMemberSelectedInTS(true, false);
                        // The beams are copied into parts so code that reads parts sees the
                        // selected member as well.
                        memberSelection.parts = new List<Part>(memberSelection.beams);
                        openModel = GetOpenModelMember(countryCode, memberSelection);
                        // The first 1D member's id becomes the selection id. An empty member list
                        // throws, and the catch below handles it.
                        memberSelection.apiCodeId = openModel.Member1D[0].Id;
                        response.ActiveItems.Add(new BIMItemId()
                        {
                            BIMItemNumber = memberSelection.apiCodeId,
                            BIMItemType = BIMItemType.Member
                        });
                        // Connection points found at the member are reported too, as Node items
                        // next to the Member item.
                        foreach (ConnectionPoint connectionPoint in openModel.ConnectionPoint)
                        {
                            response.ActiveItems.Add(new BIMItemId()
                            {
                                BIMItemNumber = connectionPoint.Id,
                                BIMItemType = BIMItemType.Node
                            });
                        }
                        StoreSelection(memberSelection);
                        ClearSelectionInBIM();
                        break;
                }

                // Conversion runs once on the whole model, after every selection has been added. A
                // single member is already converted by GetOpenModelMember.
                if (!skipConversion && requestedType != RequestedItemsType.SingleMember)
                {
                    openModel = new ConverseFactory(openModel, GetConversionTable(countryCode), GetPersistentConversions(countryCode)).Convert();
                }

                response.Open = openModel;
                response.OpenResult = modelResult;
                response.OpenMessages = messages;
            }
            catch (Exception ex)
            {
                // An ApplicationException with exactly this message makes the method return null
                // without logging or messages.
                if (ex is ApplicationException dbEx && dbEx.Message != null)
                {
                    if (dbEx.Message == "Connection type is incorrect")
                        return null;
                }

                logger.Error($"{nameof(ImportActive)}", ex);
                // The inner exception's message is preferred for the trace and the error report.
                // The OpenMessages entry below always uses the outer message.
                if (ex.InnerException != null)
                {
                    Trace.WriteLine(ex.InnerException.Message);
                    ReportError(ex.InnerException.Message);
                }
                else
                {
                    Trace.WriteLine(ex.Message);
                    ReportError(ex.Message);
                }

                // The model and result are cleared, but ActiveItems keeps any items added before
                // the failure.
                response.Open = null;
                response.OpenResult = null;

                response.OpenMessages = new OpenMessages();
                response.OpenMessages.Add(OpenMessage.CreateError(MessageNumber.ConvertorError, description: ex.Message));
            }

            return response;
        }

        /// <summary>
        /// Stores collection of Descriptors 
        /// </summary>
        /// <param name="selection"> teksla information </param>
        public void StoreSelection(SelectedItemsInTS selection)
        {
            // The folder is created if it is missing. A later store with the same apiCodeId
            // replaces the dictionary entry, so the last stored selection wins.
            string path = GetProjetPath();

            if (!Directory.Exists(path))
            {
                DirectoryInfo di = Directory.CreateDirectory(path);
            }

            selection.StoreInFile(path);

            selectionDescriptorDictionary[selection.apiCodeId] = selection;
        }

        ///<inheritdoc />
        protected override ModelBIM ImportSelection(CountryCode countryCode, BIMItemsGroup bIMItemsGroup)
        {
            SelectedItemsInTS selected;

            PluginTracer.Get("bim.tekla.trace").TraceCall(ApplicationName, nameof(ImportSelection), Assembly.GetExecutingAssembly().GetName().Name);
            logger.Message(nameof(ImportSelection) + " was called in " + nameof(TeklaStructurePrideZa));

            OpenModel openModel = null;
            OpenModelResult modelResult = new OpenModelResult()
            {
                ResultOnMembers = new List<ResultOnMembers>()
                {
                    new ResultOnMembers()
                }
            };
            var messages = new OpenMessages();

            try
            {
                logger.Message($"{nameof(ImportSelection)} with items {bIMItemsGroup.BIMItemId}");
                // A missing id is recovered only for a single-member reselect, marked by BIMItemId
                // -1. That case builds a new selection from the group's Member items.
                if (!selectionDescriptorDictionary.TryGetValue(bIMItemsGroup.BIMItemId, out selected))
                {
                    if (bIMItemsGroup.GroupType == RequestedItemsType.SingleMember && bIMItemsGroup.BIMItemId == -1)
                    {
                        IxvolixProject agp = new IxvolixProject()
                        {
                            SelectItems = new List<global::Tekla.Structures.Identifier>(),
                            ConnectionIds = new List<int>(),
                            Id = bIMItemsGroup.BIMItemId,
                            SelectBolts = new List<global::Tekla.Structures.Identifier>()
                        };

                        // Only Member items become Tekla identifiers, each using its BIMItemNumber
                        // as ID. Items of other types are ignored.
                        bIMItemsGroup.Items.ForEach((item) =>
                        {
                            if (item.BIMItemType == BIMItemType.Member)
                            {
                                List<global::Tekla.Structures.Identifier> toSelect = agp.SelectItems;
                                global::Tekla.Structures.Identifier idt = new global::Tekla.Structures.Identifier();
                                idt.ID = item.BIMItemNumber;
                                toSelect.Add(idt);
                            }
                        });

                        selected = ModelSelectionProvider.GetSelectedItems(agp, TeklaToConnection.model);
                    }
                    else
                    {
                        // Any other missing id is reported and gives null instead of a ModelBIM.
                        Trace.WriteLine("The selected item is not in dictionary");
                        ReportError("The selected item is not in dictionary");
                        return null;
                    }
                }

                // The selection is prepared before conversion. GetOpenModel then builds from it
                // using the shared tables.
                TeklaToConnection.PrepareSelection(selected);
                openModel = GetOpenModel(countryCode, selected);
                logger.Message("GetOpenModel finished");

                // GetOpenModel does not convert, so conversion happens here when it is enabled.
                if (!skipConversion)
                {
                    openModel = new ConverseFactory(openModel, GetConversionTable(countryCode), GetPersistentConversions(countryCode)).Convert();
                }

                if (bIMItemsGroup.GroupType == RequestedItemsType.SingleMember)
                {
                    // For a reselect, the connection points are removed, leaving only the member
                    // geometry.
                    if (bIMItemsGroup.BIMItemId == -1)
                    {
                        //ID should be always -1 for Reselect
                        openModel.ConnectionPoint.Clear();
                    }
                }

                ClearSelectionInBIM();
            }
            catch (Exception ex)
            {
                logger.Error("TeklaStrucurePrideZa::ImportSelection", ex);
                Trace.WriteLine(ex.Message);
                ReportError(ex.Message);
                OpenMessages usedMessages = new OpenMessages();
                usedMessages.Add(OpenMessage.CreateError(MessageNumber.ConvertorError, description: ex.Message));

                // On failure, ActiveItems is set to null here, while ImportActive keeps its list.
                ModelBIM model = new ModelBIM();

                model.Open = null;
                model.OpenResult = null;
                model.ActiveItems = null;
                model.OpenMessages = usedMessages;


                return model;
            }

            ModelBIM response = new ModelBIM();

            // The response echoes the requested group's items unchanged, whatever was found.
            response.ActiveItems = bIMItemsGroup.Items;
            response.Open = openModel;
            response.OpenResult = modelResult;
            response.OpenMessages = messages;
            response.ApplicationBIM = CurrentApplicationBIM;

            return response;
        }

        /// <inheritdoc />
        public override string GetProjetPath()
        {
            // The project path is the model's folder combined with the model name, for example
            // folder X and name Y give X\Y. Stored selections are read from and written to this
            // path.
            ModelInfo modelInfo = TeklaToConnection.model.GetInfo();
            string projetPath = Path.Combine(modelInfo.ModelPath, modelInfo.ModelName);

            return projetPath;
        }

        /// <inheritdoc/>
        public override bool IsCAD() => true;
    }
}
