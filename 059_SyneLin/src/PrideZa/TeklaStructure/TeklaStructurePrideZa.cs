/*
 * Connects a Tekla Structures model to the SyneLin open model: it turns the user's selected joints
 * or member into an OpenModel and can later rebuild that model for an earlier import. ImportActive
 * collects selections through TeklaToIdeaTool and feeds each one to GetOpenModel or
 * GetOpenModelMember. These run TeklaToIOM with the inherited id tables and with cross-section and
 * material tables merged from the project and the model. Each processed selection is saved to the
 * project selection folder and kept in selectionDescriptorDictionary under its Id. ImportSelection
 * and ActivateInBIM later look selections up there. When skipConversion is false, ConverseFactory
 * adds persistent material conversions and runs CheckConversion on the finished model.
 */
using SyneLin.OpenModel;
using SyneLin.OpenModel.Geometry3D;
using System;
using System.Linq;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using Tekla.Structures;
using Tekla.Structures.Model.UI;
using System.Collections;
using Tekla.Structures.Model.Operations;
using Tekla.Structures.Geometry3d;
using Tekla.Structures.Model;
using PrideZa.CADCommonDesktop;
using PrideZa.Tekla;
using System.Management;
using SyneLin.TeklaLink;
using PrideZa.Diagnostics;
using PrideZa.TeklaLink.Tools;
using PrideZa.TeklaShared.Descriptors;
using PrideZa.TeklaShared.TeklaToIOM;
using PrideZa.Plugin.ConversionTables;
using SyneLin.WsBase;
using PrideZa.Plugin;
using System.IO;
using System.Threading;
using System.Globalization;
using SyneLin.OpenModel.Connection;
using SyneLin.OpenModel.CrossSection;
using SyneLin.OpenModel.Material;
using SyneLin.OpenModel.Message;
using SyneLin.OpenModel.FEM.FEModel1D;
using SyneLin.OpenModel.Result;

namespace PrideZa.TeklaStructure
{
    /// <summary>
    /// Overrides the import, update and activate hooks of CADApplicationBIM; the id tables, the
    /// cached tableCrossSection and tableMaterials, and the save and init routines all come from
    /// the base class.
    /// </summary>
    public class TeklaStructurePrideZa : CADApplicationBIM
    {
        /// <summary>
        /// Created once in the constructor under a fixed logger name and shared by every entry
        /// point below.
        /// </summary>
        private IIdeaLogger ideaLogger;

        /// <summary>
        /// Keys are selection Ids. The dictionary is loaded from the saved selection files at
        /// construction and overwritten entry by entry in StoreSelection; ActivateInBIM and
        /// ImportSelection only read it.
        /// </summary>
        protected readonly Dictionary<int, SelectedItemsInTS> selectionDescriptorDictionary;

        /// <summary>
        /// Default CS for IOMs is always EUROPE, but country code from IOM is used for the storing
        /// where is plugin searching for conversion tables
        /// </summary>
        protected readonly bool skipConversion;

        /// <summary>
        /// The default of true skips every ConverseFactory step unless a caller passes false
        /// explicitly.
        /// </summary>
        public TeklaStructurePrideZa(bool skipConversion = true)
        {
            this.skipConversion = skipConversion;
            // Loading the saved selections here lets an update or activation find selections
            // imported in an earlier session.
            selectionDescriptorDictionary = IxvolixProjectFactory.ReadSelectionFiles(GetProjetSelectionPath());
            // Runs during construction, before any entry point can hand the conversion tables to a
            // TeklaToIOM instance.
            InitConversiontTables();

            ideaLogger = IdeaDiagnostics.GetLogger("tekla.teklatoprideza");

            // Both UI and formatting culture are replaced by a new CultureInfo built from the
            // current culture's name, so the thread keeps the same settings in an instance of its
            // own.
            Thread.CurrentThread.CurrentUICulture = new CultureInfo(CultureInfo.CurrentCulture.Name);
            Thread.CurrentThread.CurrentCulture = new CultureInfo(CultureInfo.CurrentCulture.Name);
        }

        /// <summary>
        /// Used as the category of the analytics events in ImportActive and ImportSelection.
        /// </summary>
        protected override string ApplicationName
        {
            get
            {
                return "Tekla Structures";
            }
        }

        /// <summary>
        /// Get parent process
        /// </summary>
        /// <returns>Process</returns>
        /// <exception cref="InvalidOperationException">Thrown whe current process has not parent proccess</exception>
        public static Process GetParentProcess()
        {
            // Looks up the parent through a WMI query on Win32_Process filtered by this process's
            // id, because Process itself does not expose the parent id.
            var selfPid = Process.GetCurrentProcess().Id;
            var q = string.Format("SELECT ParentProcessId FROM Win32_Process WHERE ProcessId = {0}", selfPid);
            var search = new ManagementObjectSearcher("root\\CIMV2", q);
            using (var collection = search.Get())
            using (var results = collection.GetEnumerator())
            {
                // The searcher is no longer needed once Get has produced the collection; the
                // collection and enumerator stay open inside the using blocks.
                search.Dispose();
                // Moves onto the single row expected for the current process id before Current is
                // read.
                results.MoveNext();

                // WMI returns ParentProcessId as a boxed uint, so it must be unboxed as uint
                // before the cast to int; GetProcessById throws if that process is no longer
                // running.
                return Process.GetProcessById((int)(uint)results.Current["ParentProcessId"]);
            }
        }

        /// <summary>
        /// Plugin procedure for Activate in BIM
        /// </summary>
        /// <param name="items"></param>
        public override void ActivateInBIM(List<BIMItemId> items)
        {
            ideaLogger.LogInformation("ActivateInBIM");
            try
            {
                // Selecting an empty list replaces the Tekla selection with nothing, so even an
                // empty request leaves the model unselected.
                ArrayList currentSelection = new ArrayList();
                new ModelObjectSelector().Select(currentSelection);

                if (items == null || items.Count == 0)
                {
                    return;
                }

                // Only the first BIMITEMSGROUP entry is used; its Id is the key the selection was
                // stored under, and any other items are ignored.
                BIMItemId item = items.Find(x => x.Type == BIMItemType.BIMITEMSGROUP);
                SelectedItemsInTS selection;

                // When no stored selection matches, the method returns with the Tekla selection
                // left empty.
                if (items != null && item != null && selectionDescriptorDictionary.TryGetValue(item.Id, out selection))
                {
                    ideaLogger.LogInformation($"Found Item id {item.Id}");

                    // Connection parts and beams go into one list and one Select call, so they
                    // replace the selection together.
                    ArrayList myList = new ArrayList(selection.ConnectionParts.ToArray());
                    myList.AddRange(selection.SelectedBeams.ToArray());
                    new ModelObjectSelector().Select(myList);
                }

                return;
            }
            catch (Exception ex)
            {
                // Failures are only logged; the caller sees a normal return.
                ideaLogger.LogError("Tekla ActivateInBIM failed with error ", ex);
            }
        }

        /// <summary>
        /// Get open model from selection
        /// </summary>
        /// <param name="countryCode"></param>
        /// <param name="selection"></param>
        /// <param name="openModel">Openmodel into which will be joints from selection converted</param>
        /// <returns></returns>
        public virtual SyneLin.OpenModel.OpenModel GetOpenModel(CountryCode countryCode, SelectedItemsInTS selection, SyneLin.OpenModel.OpenModel openModel = null)
        {
            // A new converter per call, but the id tables are the inherited instances, so ids for
            // points, selections and members stay consistent across calls and are saved together
            // later.
            TeklaToIOM toIOM = new TeklaToIOM
            {
                ConversionPointIdTable = conversionPointIdTable,
                ConversionSelectionIdTable = conversionSelectionIdTable,
                CountryCode = countryCode,
                ConversionMemberIdTable = conversionMemberIdTable
            };

            // Tables cached by an earlier call are reused so their mappings accumulate; on the
            // first call the converter's own tables are kept.
            if (tableCrossSection != null)
            {
                toIOM.TableCrossSection = tableCrossSection;
            }
            if (tableMaterials != null)
            {
                toIOM.TableMaterials = tableMaterials;
            }

            // Project cross sections are keyed by name followed by material identifier, e.g.
            // "HEA200" with "S235" gives "HEA200S235", matching the Name built from the open
            // model's sections below through GetCssMaterialName.
            toIOM.TableCrossSection.InitMerge(GetCrossectionsInProject().Select(css => new ProjectItem { Identifier = css.Identifier, Name = css.Name + css.MaterialIdentifier }).ToList<ProjectItem>());
            toIOM.TableMaterials.InitMerge(GetMaterialsInProject());

            // Without a passed model a fresh one is created; ImportActive passes its accumulated
            // model so all joints of a batch end up in one OpenModel.
            if (openModel == null)
            {
                openModel = toIOM.CreateIDEAOpenModel(countryCode);
            }

            // Sections and materials already in the model are merged so the tables map their
            // existing ids and names before the new connection is added.
            if (openModel != null)
            {
                toIOM.TableCrossSection.Merge(openModel.CrossSection.Select((SyneLin.OpenModel.CrossSection.CrossSection css) => new ProjectItem
                {
                    Identifier = css.Id,
                    Name = $"{css.Name}{GetCssMaterialName(openModel, css)}"
                }
                    ).ToList<ProjectItem>());

                toIOM.TableMaterials.Merge(openModel.MatSteel.Select((SyneLin.OpenModel.Material.MatSteel mat) => new ProjectItem
                {
                    Identifier = mat.Id,
                    Name = mat.Name
                }
                    ).ToList<ProjectItem>());

                toIOM.TableMaterials.Merge(openModel.MatConcrete.Select((SyneLin.OpenModel.Material.MatConcrete mat) => new ProjectItem
                {
                    Identifier = mat.Id,
                    Name = mat.Name
                }
                    ).ToList<ProjectItem>());

                toIOM.TableMaterials.Merge(openModel.MatReinforcement.Select((SyneLin.OpenModel.Material.MatReinforcement mat) => new ProjectItem
                {
                    Identifier = mat.Id,
                    Name = mat.Name
                }
                    ).ToList<ProjectItem>());
            }

            // The ConverseFactory here wraps a throwaway model holding only the country code and
            // is used just to read persistent material conversions. Each conversion whose New name
            // is already mapped adds an entry with that id and the Original name, e.g. New "B"
            // mapped to id 3 with Original "A" yields (3, "A").
            if (!skipConversion)
            {
                // add materials for conversion
                var conversionFactory = new ConverseFactory(new SyneLin.OpenModel.OpenModel { OriginSettings = new OriginSettings { CountryCode = countryCode } }, GetCrossectionList(countryCode), GetMaterialList(countryCode));
                List<ProjectItem> materialsPersistentConversion = new List<ProjectItem>();
                foreach (PersistentConversion persistentItem in conversionFactory.GetPersistentMaterialConversions())
                {
                    if (toIOM.TableMaterials.ContainsKey(persistentItem.New))
                    {
                        materialsPersistentConversion.Add(new ProjectItem { Identifier = toIOM.TableMaterials.MapId(persistentItem.New), Name = persistentItem.Original });
                    }
                }

                toIOM.TableMaterials.InitMerge(materialsPersistentConversion);
            }

            // Create descriptor for conversion
            var descriptor = new ConnectionDescriptorFactory();
            // The descriptor is built from the connection point, beams and connection parts, and
            // the converter then adds the connection to the model.
            var conDescriptor = descriptor.Create(selection.ConnectionPoint, selection.SelectedBeams, selection.ConnectionParts);
            toIOM.AddConnectionToOpenModel(openModel, selection, conDescriptor);

            // The weld flag comes from the selection, which ImportActive sets from the user's
            // answer; the equilibrium check is switched on for every connection.
            openModel.OriginSettings.ImportRecommendedWelds = selection.ImportRecommendedWelds;
            openModel.OriginSettings.CheckEquilibrium = true;

            // Writing the tables back means the next call starts from everything merged so far.
            tableCrossSection = toIOM.TableCrossSection;
            tableMaterials = toIOM.TableMaterials;
            // The project name is the model file name without extension; ImportActive overwrites
            // it with the first connection point's name.
            openModel.OriginSettings.ProjectName = Path.GetFileNameWithoutExtension(GetProjetPath());

            return openModel;
        }

        /// <summary>
        /// Procedure which converts Tekla Structures Model data into SyneLin.OpenModel - structural member tables MEMBERS 1D, TABLE_3D_POINTS, TABLE_NODES, TABLE_SPRINGS, CROSS_SECTION, MODIFICATOR, TABLE_BARS, MAT_CONCRETE, MAT_REINFORCEMENT, MAT_STEEL.
        /// </summary>
        /// <param name="countryCode"></param>
        /// <param name="selection"></param>
        /// <returns></returns>
        public virtual SyneLin.OpenModel.OpenModel GetOpenModelMember(CountryCode countryCode, SelectedItemsInTS selection)
        {
            // Unlike GetOpenModel, this path starts from the converter's own tables, ignores the
            // cached tableCrossSection and tableMaterials and never writes them back.
            TeklaToIOM toIOM = new TeklaToIOM
            {
                ConversionPointIdTable = conversionPointIdTable,
                ConversionSelectionIdTable = conversionSelectionIdTable,
                CountryCode = countryCode,
                ConversionMemberIdTable = conversionMemberIdTable
            };
            toIOM.TableCrossSection.InitMerge(GetCrossectionsInProject().Select(css => new ProjectItem { Identifier = css.Identifier, Name = css.Name + css.MaterialIdentifier }).ToList<ProjectItem>());
            toIOM.TableMaterials.InitMerge(GetMaterialsInProject());

            if (!skipConversion)
            {
                // add materials for conversion
                var conversionFactory = new ConverseFactory(new SyneLin.OpenModel.OpenModel { OriginSettings = new OriginSettings { CountryCode = countryCode } }, GetCrossectionList(countryCode), GetMaterialList(countryCode));

                List<ProjectItem> materialsPersistentConversion = new List<ProjectItem>();
                foreach (PersistentConversion persistentItem in conversionFactory.GetPersistentMaterialConversions())
                {
                    if (toIOM.TableMaterials.ContainsKey(persistentItem.New))
                    {
                        materialsPersistentConversion.Add(new ProjectItem { Identifier = toIOM.TableMaterials.MapId(persistentItem.New), Name = persistentItem.Original });
                    }
                }

                toIOM.TableMaterials.InitMerge(materialsPersistentConversion);
            }

            // Each member import gets a new model; nothing is accumulated across calls.
            SyneLin.OpenModel.OpenModel openModel = toIOM.CreateIDEAOpenModel(countryCode);
            toIOM.AddMemberToOpenModel(openModel, selection);

            // The member model is converted here, which is why ImportActive skips its final
            // conversion for SELECTEDMEMBER.
            if (!skipConversion)
            {
                // main conversion
                var conversionFactory = new ConverseFactory(openModel, GetCrossectionList(countryCode), GetMaterialList(countryCode));
                openModel = conversionFactory.CheckConversion();
            }
            return openModel;
        }


        /// <summary>
        /// Plugin procedure for import of the selected joints or member into an open model. Each processed
        /// selection is stored so that it can be updated later.
        /// </summary>
        /// <param name="countryCode"></param>
        /// <returns></returns>
        protected override ModelBIM ImportActive(CountryCode countryCode, RequestedItemsType requestedType)
        {
            // Records an Import event under the application name and this assembly's name.
            ApplicationTracking analytics = new ApplicationTracking("UA-000000000-0");
            analytics.TrackEvent(ApplicationName, "Import", Assembly.GetExecutingAssembly().GetName().Name);

            ideaLogger.LogInformation("Import");
            SyneLin.OpenModel.OpenModel model = null;
            // Holds one empty ResultOnMembers entry and is returned unchanged on success.
            OpenModelResult results = new OpenModelResult
            {
                ResultOnMembers = new List<ResultOnMembers> { new ResultOnMembers { } }
            };

            var messages = new OpenMessages();

            // Items is filled with one id per stored joint or member; Project is the model path.
            ModelBIM ret = new ModelBIM()
            {
                Items = new List<BIMItemId>(),
                Project = GetProjetPath()
            };

            try
            {
                // Brings the parent process's main window forward before the interactive selection
                // starts.
                CADApplicationBIM.ForceForegroundWindow(GetParentProcess().MainWindowHandle);

                var teklaSelection = new TeklaToIdeaTool();

                if (requestedType == RequestedItemsType.ALLJOINTS || requestedType == RequestedItemsType.SELECTEDJOINTS)
                {
                    // facked marks whether the weld question has been asked and res keeps the
                    // answer, so the user is asked once and every selection in the batch gets the
                    // same value.
                    int numSucc = 0;
                    bool facked = false;
                    bool res = false;
                    List<SelectedItemsInTS> selections = null;

                    if (requestedType == RequestedItemsType.SELECTEDJOINTS)
                    {
                        selections = new List<SelectedItemsInTS> { teklaSelection.GetSelection(false) };
                        ideaLogger.LogInformation("Single selection done");
                    }
                    else
                    {
                        selections = teklaSelection.GetBulkSelection(false);
                        ideaLogger.LogInformation("Bulk selection done");
                    }

                    // No selection, or a single null one, ends the import with null and no model;
                    // nulls inside a longer list are skipped one by one below.
                    if (selections == null || (selections.Count == 1 && selections[0] == null))
                        return null;

                    TeklaToIOM toIOM = new TeklaToIOM
                    {
                        ConversionPointIdTable = conversionPointIdTable,
                        ConversionSelectionIdTable = conversionSelectionIdTable,
                        CountryCode = countryCode,
                        ConversionMemberIdTable = conversionMemberIdTable
                    };
                    // One converter and one model serve the whole batch.
                    model = toIOM.CreateIDEAOpenModel(countryCode);

                    // Every selection's node is added in a first pass, before any connection is
                    // converted in the second pass.
                    foreach (SelectedItemsInTS selection in selections)
                    {
                        if (selection != null)
                        {
                            toIOM.AddNodeToOpenModel(selection.ConnectionPoint, model);
                        }
                    }

                    ideaLogger.LogInformation($"process {selections.Count} selections");

                    foreach (SelectedItemsInTS selection in selections)
                    {
                        if (selection != null)
                        {
                            if (!facked)
                            {
                                res = this.AskImportRecommendedWelds();
                                facked = true;
                            }

                            selection.ImportRecommendedWelds = res;
                            // The returned model replaces the local one, so it grows by one
                            // connection per selection.
                            model = GetOpenModel(countryCode, selection, model);

                            ideaLogger.LogInformation("created open model done");

                            // Coordinates are compared for exact equality after scaling, e.g. with
                            // a scale of 0.001 a Tekla X of 1500 matches only a point X of exactly
                            // 1.5.
                            var foundPoint = model.Point3D.Find(point => point.X == selection.ConnectionPoint.X * CssUnitScale && point.Y == selection.ConnectionPoint.Y * CssUnitScale && point.Z == selection.ConnectionPoint.Z * CssUnitScale);
                            if (foundPoint != null)
                            {
                                ConnectionPoint obj = model.ConnectionPoint.Find(x => x.Node.Id == foundPoint.Id);
                                // A node with no connection point is skipped entirely: the
                                // selection is not stored, reported or counted. When no point is
                                // found at all, the selection keeps its previous Id and is still
                                // stored.
                                if (obj == null)
                                {
                                    continue;
                                }
                                selection.Id = obj.Id;
                            }

                            // Reset on every pass, so the project name always ends up as the first
                            // connection point's name.
                            model.OriginSettings.ProjectName = model.ConnectionPoint[0].Name;
                            StoreSelection(selection);
                            ret.Items.Add(new BIMItemId { Id = selection.Id, Type = BIMItemType.JOINT });

                            // Tables are saved after each stored selection, so ids from the joints
                            // already processed are kept on disk if a later one fails.
                            SaveConversiontTables();

                            numSucc++;
                        }
                    }
                }
                else if (requestedType == RequestedItemsType.SELECTEDMEMBER)
                {
                    SelectedItemsInTS memberSelection = teklaSelection.GetSelectionMember(true);
                    // The member's beams are copied into ConnectionParts, so the stored selection
                    // and a later ActivateInBIM treat the beams as the member's parts too.
                    memberSelection.ConnectionParts = new List<Part>(memberSelection.SelectedBeams);

                    model = GetOpenModelMember(countryCode, memberSelection);
                    // The member Id is taken from the first Member1D, so the converted model must
                    // contain at least one; an empty list throws and lands in the general catch.
                    memberSelection.Id = model.Member1D[0].Id;

                    ret.Items.Add(new BIMItemId { Id = memberSelection.Id, Type = BIMItemType.MEMBER });
                    // Every connection point created for the member is reported as a JOINT as
                    // well.
                    foreach (var bar in model.ConnectionPoint)
                    {
                        ret.Items.Add(new BIMItemId { Id = bar.Id, Type = BIMItemType.JOINT });
                    }

                    StoreSelection(memberSelection);

                    SaveConversiontTables();
                }

                // The final conversion runs once over the whole accumulated model, after all
                // selections have been added. A member is already converted by GetOpenModelMember.
                if (!skipConversion && requestedType != RequestedItemsType.SELECTEDMEMBER)
                {
                    var conversionFactory = new ConverseFactory(model, GetCrossectionList(countryCode), GetMaterialList(countryCode));
                    model = conversionFactory.CheckConversion();
                }

                ret.Model = model;
                ret.Results = results;
                ret.Messages = messages;
            }
            catch (ApplicationException ex) when (ex.Message == "User interrupt")
            {
                return null;
            }
            catch (Exception ex)
            {
                ideaLogger.LogError("Tekla Import active failed with error ", ex);

                // The inner exception's message is preferred for the console and the Tekla prompt,
                // while the returned message carries the outer one.
                if (ex.InnerException != null)
                {
                    System.Console.WriteLine(ex.InnerException.Message);
                    Operation.DisplayPrompt(ex.InnerException.Message);
                }
                else
                {
                    System.Console.WriteLine(ex.Message);
                    Operation.DisplayPrompt(ex.Message);
                }

                // The failure result keeps Project and any Items added before the error, but has
                // no model or results and a single unspecified failure message.
                ret.Model = null;
                ret.Results = null;
                ret.Messages = new SyneLin.OpenModel.Message.OpenMessages();
                ret.Messages.Add(SyneLin.OpenModel.Message.OpenMessage.Create(SyneLin.OpenModel.Message.MessageNumber.WS_FAILED_UNSPECIFIED, null, null, ex.Message, null));
                return ret;
            }
            return ret;
        }

        /// <summary>
        /// Creates the selection folder on demand and saves the selection there. The dictionary
        /// entry is then set, so an existing Id is overwritten on disk and in memory.
        /// </summary>
        public void StoreSelection(SelectedItemsInTS selection)
        {
            var selectionDir = GetProjetSelectionPath();
            if (!Directory.Exists(selectionDir))
                Directory.CreateDirectory(selectionDir);
            IxvolixProjectFactory.Save(selection, selectionDir);
            selectionDescriptorDictionary[selection.Id] = selection;
        }

        /// <summary>
        /// Plugin procedure for update of a previously imported selection. The stored selection is refreshed
        /// from the model and converted into a new open model.
        /// </summary>
        /// <param name="countryCode"></param>
        /// <returns></returns>
        protected override ModelBIM ImportSelection(CountryCode countryCode, BIMItemsGroup bIMItemsGroup)
        {
            ApplicationTracking analytics = new ApplicationTracking("UA-000000000-0");
            analytics.TrackEvent(ApplicationName, "Update", Assembly.GetExecutingAssembly().GetName().Name);
            ideaLogger.LogInformation("tekla update");

            SyneLin.OpenModel.OpenModel model;
            OpenModelResult results = new OpenModelResult
            {
                ResultOnMembers = new List<ResultOnMembers> { new ResultOnMembers { } }
            };
            var messages = new OpenMessages();

            try
            {
                ideaLogger.LogInformation($"selection id {bIMItemsGroup.Id}");
                // Updates look the group up by its Id among the stored selections.
                if (!selectionDescriptorDictionary.TryGetValue(bIMItemsGroup.Id, out SelectedItemsInTS selection))
                {
                    // A SELECTEDMEMBER group with Id -1 has no stored selection; one is built from
                    // the ids of its MEMBER items as beams, with no parts and a default point, and
                    // resolved against the current model. This selection is never stored.
                    if(bIMItemsGroup.Type == RequestedItemsType.SELECTEDMEMBER && bIMItemsGroup.Id == -1)
                    {
                        var agp = new IxvolixProject
                        {
                            Beams = new List<Identifier>(),
                            ConnectionPoint = new Point(),
                            Id = bIMItemsGroup.Id,
                            Parts = new List<Identifier>()
                        };

                        bIMItemsGroup.Items.ForEach((x) => { if (x.Type == BIMItemType.MEMBER) { agp.Beams.Add(new Identifier { ID = x.Id }); } });

                        selection = agp.GetSelection(new Model());
                    }
                    else
                    {
                        // Any other missing selection is reported to the user and ends the update
                        // with null.
                        System.Console.WriteLine("ERROR - user selection missing");
                        Operation.DisplayPrompt("ERROR - user selection missing");
                        return null;
                    }
                }

                TeklaToIdeaTool.RefreshItems(selection);

                // Passing null builds a fresh model, so an update never mixes with an earlier
                // model.
                model = GetOpenModel(countryCode, selection, null);
                ideaLogger.LogInformation("created open model done");

                if (!skipConversion)
                {
                    var conversionFactory = new ConverseFactory(model, GetCrossectionList(countryCode), GetMaterialList(countryCode));
                    model = conversionFactory.CheckConversion();
                }

                // For the ad-hoc member case the connection points are cleared, so only member
                // data is returned.
                if (bIMItemsGroup.Type == RequestedItemsType.SELECTEDMEMBER && bIMItemsGroup.Id == -1)
                {
                    model.ConnectionPoint.Clear();
                }

                // Saves the tables after the update has merged its sections and materials.
                SaveConversiontTables();
            }
            catch (Exception ex)
            {
                ideaLogger.LogError("Tekla update active failed with error ", ex);
                System.Console.WriteLine(ex.Message);
                Operation.DisplayPrompt(ex.Message);

                OpenMessages openMessageserr = new OpenMessages();
                openMessageserr.Add(SyneLin.OpenModel.Message.OpenMessage.Create(SyneLin.OpenModel.Message.MessageNumber.WS_FAILED_UNSPECIFIED, null, null, ex.Message, null));
                // Unlike ImportActive's failure result, Items and Project are not set here.
                return new ModelBIM()
                {
                    Model = null,
                    Results = null,
                    Items = null,
                    Messages = openMessageserr
                };
            }
            // The items of the request are echoed back unchanged with the new model.
            return new ModelBIM()
            {
                Items = bIMItemsGroup.Items,
                Model = model,
                Results = results,
                Messages = messages,
                Project = GetProjetPath()
            };
        }

        public override string GetProjetPath()
        {
            var info = new Model().GetInfo();
            // Joins the model folder with the model name; GetOpenModel takes this path's file name
            // without extension as the project name.
            return Path.Combine(info.ModelPath, info.ModelName);
        }

        /// <summary>
        /// Always reports that this application is a CAD application.
        /// </summary>
        public override bool IsCAD()
        {
            return true;
        }
    }
}
