/*
 * Turns an open-model description into a structural model inside an IServiceInputParam, and builds
 * substructures from selected BIM items of that model. The file-based Import stores its arguments
 * in fields and then calls DoImportWork directly. DoImportWork reads the model XML, builds the
 * model inside an opening transaction, and then loads the optional result file whose path is the
 * source path plus "R". The in-memory Import takes already deserialized objects and goes through
 * DoImporOpenModel instead. SubStructureGenerator collects design members and connection points,
 * then AddSubStructure reuses or creates a substructure and fills its geometry, rebar groups and
 * member data.
 */
using System;
using System.Xml;
using System.Linq;
using System.ComponentModel;
using System.Threading;
using CI.Common;
using CI.Common.CheckMember;
using CI.DataModel;
using CI.ProjectData;
using GALVENO.StructModel;
using GALVENO.StructModel.Conversion;
using GALVENO.StructModel.Structure;
using GALVENO.Imports;
using GALVENO.Services.Common;
using SyneLin.MPRL;
using SyneLin.OpenModel.Message;
using CI.BasicTypes;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using StructuralModelTools;
using StructuralModelTools.Creator;
using SyneLin.IdeaProject;
using PrideZa.Plugin;
using PrideZa.Diagnostics;
using PrideZa.Translation;
using OpenModel = SyneLin.OpenModel;


namespace SyneLin.StucturalModelFromOpenModel
{
    using System.Globalization;
    using System.Threading;

    public partial class IDEAOpenFormatModelGenerator : IStructModelGenerator, IIdeaOpenModelConverter
    {
        /// <summary>
        /// The logger category is the lower-cased class name appended to a fixed prefix, giving
        /// "synelin.stucturalmodelfromopenmodel.ideaopenformatmodelgenerator".
        /// </summary>
        readonly IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger(
            "synelin.stucturalmodelfromopenmodel." + nameof(IDEAOpenFormatModelGenerator).ToLower());
        /// <summary>
        /// The file-based Import sets workingPath, mprl and sourceFilePath, and DoImportWork then
        /// reads them, so Import must run first.
        /// </summary>
        private string workingPath;
        private IMprlManager mprl;
        private String sourceFilePath;
        /// <summary>
        /// Holds the model being filled across calls; a null serviceInputParam passed to Import
        /// leaves the previously stored value in place.
        /// </summary>
        private IServiceInputParam serviceInputData;


        private System.Threading.ManualResetEvent mre;
        /// <summary>
        /// Import resets this to null before DoImportWork, so a non-null value afterwards means
        /// DoImportWork stored a failure.
        /// </summary>
        private ImportResult result;
        private bool showUI;
        /// <summary>
        /// When null, OpenIdeaProjectFromIdeaOpenModel opens the project with
        /// IdeaProjectTools.OpenProjectFromDir instead of this factory.
        /// </summary>
        private IStructModelFactory smFactory;
        /// <summary>
        /// Set from importSettingParam with "as", so it becomes null when the settings object is of
        /// another type; when set, its CountryCode decides the design code.
        /// </summary>
        private IIOMSettings IIOMSettings;

        /// <summary>
        /// Only items of type ConnectionPoint are handled; each one found in the model's container
        /// is passed to ConnectionDataSet with true and returned in the list, while unknown ids and
        /// other item types are skipped.
        /// </summary>
        public IList<IConnectionPoint> ConnectionDataUpdate(
            List<BIMItemId> items,
            IServiceInputParam serviceInputParam)
        {

            IList<IConnectionPoint> allConnectionPoints = new List<IConnectionPoint>();
            IContainer<IConnectionPoint> cps = serviceInputParam.StructuralModel.ContainerStorage.GetContainer<IConnectionPoint>();


            // Check if the connection is contained into model containers
            CheckMemberFactory checkMemberFactory =
                new CheckMemberFactory(serviceInputParam.StructuralModel.ContainerStorage);

            IConnectionPoint cp= null;
            foreach (var item in items) {
                switch (item.Type)
                {
                    case BIMItemType.ConnectionPoint:
                        {
                            cps.TryGetValue(item.Id, ref cp);
                            if (cp != null)
                            {
                                ConnectionDataSet(serviceInputParam, checkMemberFactory, cp, true);
                                allConnectionPoints.Add(cp);
                            }
                        }
                        break;
                }
            }

            return allConnectionPoints;
        }
        /// <summary>
        /// Convenience overload that works on the structural model held by the service input.
        /// </summary>
        public ISubStructure SubStructureGenerator(
            List<BIMItemId> items,
            IServiceInputParam serviceInputParam)
        {
            return SubStructureGenerator(items, serviceInputParam.StructuralModel);
        }
        /// <summary>
        /// Returns null when no Member1D item is selected, because AddSubStructure requires at
        /// least one real member. Selected beams become real members. Every other design member
        /// attached to a selected connection point becomes a theoretical member.
        /// </summary>
        public ISubStructure SubStructureGenerator(
            List<BIMItemId> items,
            IStructuralModel structModel)
        {

            CheckMemberFactory checkMemberFactory = new CheckMemberFactory(structModel.ContainerStorage);
            IContainer<IMember1D> members = structModel.ContainerStorage.GetContainer<IMember1D>();
            IList<IDesignMember> selBeams = new List<IDesignMember>();
            IList<IDesignMember> selBeamsTeoretical = new List<IDesignMember>();
            List<IConnectionPoint> selConns = new List<IConnectionPoint>();
            IList<IConnectionPoint> allConnectionPoints = new List<IConnectionPoint>();
            IContainer<IConnectionPoint> cps = structModel.ContainerStorage.GetContainer<IConnectionPoint>();
            IContainer<ISubStructure> connSub = structModel.ContainerStorage.GetContainer<ISubStructure>();

            IContainer<IConnectionPoint> containerConnectionPoint = structModel.ContainerStorage.GetContainer<IConnectionPoint>();

            foreach (var item in items)
            {
                switch (item.Type)
                {
                    // Each selected 1D member is mapped to its design member; Contains keeps the
                    // list free of duplicates when two selected beams share one design member.
                    case BIMItemType.Member1D:
                        {
                            IMember1D beam;
                            members.GetElements().TryGetValue(item.Id, out beam);
                            // Members without any 1D elements are skipped and contribute nothing
                            // to the substructure.
                            if (beam.Elements1D.Count == 0)
                                continue;

                            IDesignMember cb =
                                MemberDesignGroupTools.GetDesignMemberSafe(
                                    structModel.ContainerStorage, beam);
                            // When the beam belongs to no design member yet, a new one is created
                            // with the beam's id and name, holding only that beam.
                            if (cb == null)
                            {
                                cb = checkMemberFactory.CreateDesignMember(beam.Id);
                                cb.Name = beam.Name;
                                cb.AddMember(beam, structModel.ContainerStorage);
                            }
                            if (!selBeams.Contains(cb))
                                selBeams.Add(cb);
                        }
                        break;

                    case BIMItemType.ConnectionPoint:
                        {
                            IConnectionPoint cp;
                            containerConnectionPoint.GetElements().TryGetValue(item.Id, out cp);

                            if (!selConns.Contains(cp))
                                selConns.Add(cp);
                        }
                        break;
                }
            }

            // A member joined to two selected connection points is added here twice.
            // AddSubStructure later keeps only one entry per design member id.
            foreach (var item in selConns)
            {
                foreach (var cm in item.ConnectedMembers)
                {
                    // The type pattern also skips connected members whose DesignMember is null or
                    // is not an IDesignMember.
                    if (cm.DesignMember is IDesignMember design &&
                        !selBeams.Contains(design))
                    {
                        selBeamsTeoretical.Add(cm.DesignMember as IDesignMember);
                    }
                }
            }

            return AddSubStructure(connSub, selBeams, selBeamsTeoretical, selConns, structModel);
        }

        /// <summary>
        /// An existing substructure is reused when its real members equal dmListReal as a set of
        /// ids. Otherwise a new one is created. Its geometry is then rebuilt from scratch: real
        /// members with rebar groups and member data, then theoretical members and connection
        /// points, then the real or theoretical role of every connected member.
        /// </summary>
        private ISubStructure AddSubStructure(
            IContainer<ISubStructure> connSub,
            IList<IDesignMember> dmListReal,
            IList<IDesignMember> selBeamsTeoretical,
            IList<IConnectionPoint> connectionPoints,
            IStructuralModel structModel)
        {

            IReinforcedDesignMember rdm = null;
            IStructureItemFactory origCSfactory = structModel.StructureItemFactory;

            ISubStructure subStructureSel = null;

            if (!dmListReal.Any())
                return null;



            // Example: a selection of design members 3 and 7 matches a substructure whose real
            // members are {7, 3}, but not one with {3, 7, 9}, because the counts differ.
            foreach (ISubStructure sub in connSub)
            {
                if (sub.Geometry.RealMembers.Count != dmListReal.Count)
                {
                    continue;
                }

                var eq = true;
                foreach (var rm in sub.Geometry.RealMembers)
                {
                    // The comparison uses the wrapper's Id, which the loop further down sets to
                    // the design member's Id, so a wrapper and its design member compare equal.
                    var single = dmListReal.FirstOrDefault(c => c.Id == rm.Id);
                    if (single == null)
                    {
                        eq = false;
                        break;
                    }
                }
                if (eq)
                {
                    subStructureSel = sub;
                    break;
                }
            }

            if (subStructureSel == null)
            {
                // A new substructure takes the first real member's id and is named by joining the
                // member names, for example "B1, B2".
                subStructureSel = origCSfactory.CreateSubstructure(
                        dmListReal.FirstOrDefault().Id);

                // not configured substructure must be initialized to avoid ups with comboboxes
                subStructureSel.IsConfigured = false;
                subStructureSel.Name = string.Join(", ", dmListReal.Select(i => i.Name));
            }
            else
            {
                // A reused substructure keeps its identity and settings, but all four geometry
                // lists are emptied, so members deselected since the last call disappear.
                subStructureSel.Geometry.TheoreticalMembers.Clear();
                subStructureSel.Geometry.RealMembers.Clear();
                subStructureSel.Geometry.ConnectionPoints.Clear();
                subStructureSel.Geometry.Supports.Clear();

            }

            IContainer<IRebarSingle> rebarSingleContainer = structModel.ContainerStorage.GetContainer<IRebarSingle>();
            IContainer<IRebarStirrups> rebarStirrupContainer = structModel.ContainerStorage.GetContainer<IRebarStirrups>();
            IContainer<IReinforcedDesignMember> rebarDesignMemberContainer = structModel.ContainerStorage.GetContainer<IReinforcedDesignMember>();
            IDesignMemberInSubStructure dm = null;

            foreach (IDesignMember member in dmListReal)
            {
                dm = origCSfactory.CreateDesMemInSubStructure(member.Id);
                dm.DesignMember = member;
                dm.Type = ConnectedMemberType.RealMember;
                subStructureSel.Geometry.RealMembers.Add(dm);

                // Ids of the 1D members inside this design member, used to pick the rebars whose
                // allocation element is one of them.
                IEnumerable<int> members1Ditems = dm.DesignMember.Members.Select(it => it.Id);

                // An existing reinforced design member with the same id is reused; otherwise a new
                // one is created and bound to this design member.
                if (!rebarDesignMemberContainer.TryGetValue(member.Id, ref rdm))
                {
                    rdm = origCSfactory.CreateReinforcedDesignMember(member.Id);

                    rdm.DesignMember = dm.DesignMember;
                }

                CreateMemberData(dm, structModel);

                IDesignMemberReinforcedSection designMemberReinforcedSection = new DesignMemberReinforcedSection(rdm as ReinforcedDesignMember);

                // Each matching single rebar gets its own group, named after the rebar and
                // registered under the rebar's id.
                foreach (IRebarSingle rebarSingle in rebarSingleContainer)
                {
                    if (rebarSingle.RebarAllocationElement != null && members1Ditems.Contains(rebarSingle.RebarAllocationElement.Id))
                    {
                        IRebarSingleGroup rebarSingleGroup = new RebarSingleGroup(designMemberReinforcedSection);
                        rebarSingleGroup.Name = rebarSingle.Name;
                        rdm.AddRebarSingleGroup(rebarSingle.Id, rebarSingleGroup);
                        rebarSingleGroup.AddRebarSingle(rebarSingle);
                    }
                }
                // Stirrups are handled like single rebars, except the stirrup is handed to the
                // group constructor rather than added afterwards.
                foreach (IRebarStirrups rebarStirrup in rebarStirrupContainer)
                {
                    if (rebarStirrup.RebarAllocationElement != null && members1Ditems.Contains(rebarStirrup.RebarAllocationElement.Id))
                    {
                        IRebarStirrupGroup rebarSingleGroup = new RebarStirrupGroup(rebarStirrup, designMemberReinforcedSection);
                        rebarSingleGroup.Name = rebarStirrup.Name;
                        rdm.AddRebarStirrupGroup(rebarStirrup.Id, rebarSingleGroup);
                    }
                }
            }

            // Theoretical members are added only when no entry with the same design member id
            // exists, which collapses the duplicates gathered by SubStructureGenerator.
            foreach (IDesignMember item in selBeamsTeoretical)
            {
                IDesignMemberInSubStructure itemss = subStructureSel.Geometry.TheoreticalMembers.FirstOrDefault(c => c.DesignMember.Id == item.Id);
                if (itemss == null)
                {
                    dm = origCSfactory.CreateDesMemInSubStructure(item.Id);
                    dm.DesignMember = item;
                    dm.Type = ConnectedMemberType.TheoreticalMember;
                    subStructureSel.Geometry.TheoreticalMembers.Add(dm);
                }
            }




            // Connection points are added once each, even if the caller's list repeats one.
            foreach (IConnectionPoint conn in connectionPoints)
            {
                if (subStructureSel.Geometry.ConnectionPoints.Contains(conn) == false)
                    subStructureSel.Geometry.AddConnectionPoint(conn);
            }

            foreach (DesignMemberInSubStructure dmInSs in subStructureSel.Geometry.RealMembers)
            {

                // Forces the wrapper id to equal the design member id, which the matching loop
                // above relies on when this substructure is reused later.
                dmInSs.Id = dmInSs.DesignMember.Id;
                dmInSs.Type = ConnectedMemberType.RealMember;

                foreach (IConnectionPoint connectionPoint in subStructureSel.Geometry.ConnectionPoints)
                {
                    // Example: point C joins real members A and B and a third member D. While A is
                    // processed, A is marked real and D theoretical, and B is left for its own
                    // pass. C is then added to A's sorted connections.
                    bool designMemberFound = false;

                    // Within a connection point, connected members matching this real member are
                    // marked real and those matching no real member theoretical.
                    foreach (IConnectedMember cm in connectionPoint.ConnectedMembers)
                    {
                        if (dmInSs.DesignMember.Id == cm.DesignMember.Id)
                        {
                            cm.MemberType = ConnectedMemberType.RealMember;
                            designMemberFound = true;
                        }
                        else if (!subStructureSel.Geometry.RealMembers.Any(r => r.DesignMember.Id == cm.DesignMember.Id))
                        {
                            cm.MemberType = ConnectedMemberType.TheoreticalMember;
                        }
                    }

                    if (designMemberFound)
                    {
                        // The point is attached to the member only once, even when the
                        // substructure is rebuilt.
                        if (dmInSs.SortedConnections.FirstOrDefault(c => c.Id == connectionPoint.Id) == null)
                        {
                            dmInSs.AddPoint(connectionPoint);
                        }
                    }
                }
            }

            // Called after all geometry changes so the substructure registers them as one
            // modification.
            subStructureSel.Modify();

            return subStructureSel;
        }

        /// <summary>
        /// Member data is assigned only to concrete members. The check uses the material of the
        /// first component of the begin cross-section of the first element of the first member.
        /// Beams and columns share the first existing member data of their type, or a new one is
        /// created and added. Any other member type, a non-concrete material or a
        /// NotSupportedException or NotImplementedException leaves MemberData null.
        /// </summary>
        private void CreateMemberData(IDesignMemberInSubStructure dmInSs, IStructuralModel structuralModel)
        {
            IContainer<IMemberData> memDataCont = structuralModel.ContainerStorage.GetContainer<IMemberData>();

            IMemberData memDt = null;

            try
            {
                IMember1D member = dmInSs.DesignMember.Members[0] as IMember1D;

                if (member != null)
                {
                    // Is concrete memeber
                    if (member.Elements1D[0].CrossSectionBegin.Components.Items[0].Material is GALVENO.StructModel.Libraries.Material.IMatConcrete)
                    {
                        switch (member.Member1DType)
                        {
                            case Member1DType.Beam:
                                memDt = memDataCont.FirstOrDefault(it => it.MemberType == MemberType.Beam);

                                if (memDt == null)
                                {
                                    memDt = structuralModel.MemberDataFactory.CreateBeamData();
                                    // GetNextId is read before Add, so the name is the Beam
                                    // resource text followed by the id the new entry is about to
                                    // receive.
                                    memDt.Name = String.Format("{0} {1}", Resources.Beam, structuralModel.MemberDataFactory.GetNextId());

                                    structuralModel.MemberDataFactory.Add(memDt);
                                }

                                break;
                            case Member1DType.Column:
                                memDt = memDataCont.FirstOrDefault(it => it.MemberType == MemberType.Column);

                                if (memDt == null)
                                {
                                    memDt = structuralModel.MemberDataFactory.CreateColumnData();
                                    // Same pattern as for beams, using the Column resource text
                                    // and column data.
                                    memDt.Name = String.Format("{0} {1}", Resources.Column, structuralModel.MemberDataFactory.GetNextId());

                                    structuralModel.MemberDataFactory.Add(memDt);
                                }

                                break;
                        }
                    }
                }
            }
            catch (NotSupportedException)
            {
                memDt = null;
            }
            catch (NotImplementedException)
            {
                memDt = null;
            }

            dmInSs.MemberData = memDt;
        }

        /// <summary>
        /// Without a factory, missing service input is later created from the working directory.
        /// </summary>
        public IDEAOpenFormatModelGenerator()
        {
            mre = new ManualResetEvent(initialState: false);
            showUI = false;
        }

        /// <summary>
        /// With a factory, OpenIdeaProjectFromIdeaOpenModel creates missing service input through
        /// smFactory.Create.
        /// </summary>
        public IDEAOpenFormatModelGenerator(IStructModelFactory smFactory)
        {
            this.smFactory = smFactory;
            mre = new ManualResetEvent(initialState: false);
            showUI = false;
        }

        #region Properties
        /// <summary>
        /// This generator reports no ability to update the origin, update or recalculate the model,
        /// or edit modeler data.
        /// </summary>
        public bool CanUpdateOrigin
        {
            get
            {
                return false;
            }
        }

        public bool CanUpdateModel
        {
            get
            {
                return false;
            }
        }
        public bool CanRecalculateModel
        {
            get
            {
                return false;
            }
        }
        public bool CanEditModelerData
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Overwritten with the current thread's UI culture at the start of each Import overload
        /// that builds a model.
        /// </summary>
        public CultureInfo RequiredCulture { get; set; }
        #endregion

        #region IStructModelGenerator Members


        public void Initialize(object param)
        {
            // nothing to do in this method
        }

        /// <summary>
        /// This overload does no work: it logs a warning, sets serviceInputParam to null and
        /// returns null.
        /// </summary>
        public IImportResult Import(string workingPath, IMprlManager mprl, object importSettingParam, out IServiceInputParam serviceInputParam)
        {
            ideaLogger.LogWarning("public IImportResult " + nameof(Import) + "(string workingPath, string sourceFilePath, SyneLin.MPRL.IMprlManager mprl, object importSettingParam, ref IServiceInputParam serviceInputParam) - NOT implemented method !!! - Remove it");
            serviceInputParam = null;
            return null;
        }

        public bool ShowUI
        {
            get
            {
                return showUI;
            }
            set
            {
                showUI = value;
            }
        }

        /// <summary>
        /// Runs the whole import synchronously on the calling thread, passing null in place of the
        /// worker sender and event arguments. DoImportWork sets result only when opening the model
        /// fails. A non-null result is therefore returned as the failure report, and any other
        /// outcome produces a fresh success result.
        /// </summary>
        public IImportResult Import(string workingPath, string sourceFilePath, IMprlManager mprl, object importSettingParam, ref IServiceInputParam serviceInputParam)
        {
            ideaLogger.LogDebug("public IImportResult " + nameof(Import) + "(string workingPath, string sourceFilePath, SyneLin.MPRL.IMprlManager mprl, object importSettingParam, ref IServiceInputParam serviceInputParam)");
            this.workingPath = workingPath;
            this.mprl = mprl;
            this.sourceFilePath = sourceFilePath;
            this.RequiredCulture = Thread.CurrentThread.CurrentUICulture;
            this.IIOMSettings = importSettingParam as IIOMSettings;

            // A caller-supplied model replaces the stored one. If both are null,
            // OpenIdeaProjectFromIdeaOpenModel creates a new model through the ref argument.
            if (serviceInputParam != null)
            {
                this.serviceInputData = serviceInputParam;
            }

            this.result = null;
            this.DoImportWork(null, null);
            if (this.result != null)
            {
                // The ref parameter is updated even on failure, so the caller sees whatever model
                // was created before the failure.
                serviceInputParam = this.serviceInputData;
                return this.result;
            }

            ImportResult result = new ImportResult();
            result.IsStructModel = true;
            result.AreResults = true;
            // Success is reported whatever the results step returned, because its result is
            // ignored in this path.
            result.Status = ImportStatus.Success;

            serviceInputParam = this.serviceInputData;
            return result;
        }

        /// <summary>
        /// Works on already deserialized objects and needs no file path. Because mprl is cleared
        /// first, the validity check comes down to serviceInputParam alone: null input returns
        /// false.
        /// </summary>
        public bool Import(
            OpenModel.OpenModel ideaOpenModel, OpenModel.Result.OpenModelResult ideaOpenModelResult,
            ref IServiceInputParam serviceInputParam)
        {
            ideaLogger.LogDebug("public bool " + nameof(Import) + "(OpenModel.OpenModel ideaOpenModel, OpenModel.Result.OpenModelResult ideaOpenModelResult, ref IServiceInputParam serviceInputParam)");
            this.mprl = null;

            if ((serviceInputParam == null) && (this.mprl == null))
            {
                ideaLogger.LogWarning("method:" + nameof(Import) + "(); Invalid input arguments");
                return false;
            }
            this.RequiredCulture = Thread.CurrentThread.CurrentUICulture;

            if (serviceInputParam != null)
            {
                this.serviceInputData = serviceInputParam;
            }

            // The field is passed by ref, so a model created further down is kept in
            // serviceInputData.
            return DoImporOpenModel(ideaOpenModel, ideaOpenModelResult, ref this.serviceInputData);
        }
        #endregion

        #region private members
        /// <summary>
        /// Converts worker completion arguments into an import result. On an error it stores Failed
        /// with UnknownError and the full exception text. On normal completion it takes e.Result,
        /// which must be an ImportResult or the cast throws.
        /// </summary>
        void RunWorkerCompleteds(object sender, RunWorkerCompletedEventArgs e)
        {
            if ((e.Error != null))
            {
                this.result = new ImportResult()
                {
                    Status = ImportStatus.Failed,
                    Error = ImportError.UnknownError
                };                

                if (e.Error != null)
                {        
                    this.result.ErrorMessage = e.Error.ToString();                   
                }  
                return;
            }
            // Otherwise it completed normally.
            if (e.Cancelled)
            {
                // Next, handle the case where the user canceled the 
                // operation.
                ImportResult result = new ImportResult();
                result.Status = ImportStatus.Cancelled;
            }
            else
            {
                this.result = (ImportResult)e.Result;
            }
        }

        /// <summary>
        /// Both steps run in sequence, and the method returns true only if both report success. The
        /// model step either returns true or throws, so an exception there propagates before the
        /// results step is reached.
        /// </summary>
        private bool DoImporOpenModel(OpenModel.OpenModel ideaOpenModel, OpenModel.Result.OpenModelResult ideaOpenModelResult, ref IServiceInputParam serviceInputData)
        {
            ideaLogger.LogDebug("method:" + nameof(DoImporOpenModel) + "()");
            bool ok = this.OpenIdeaProjectFromIdeaOpenModel(ideaOpenModel, null, ref serviceInputData,  this.workingPath, this.mprl, GALVENO.CountryCode.None);
            // this has to be executed always !!!
            bool ok2 = this.AddResultsIntoIdeaProjectFromIdeaOpenModelResult(ideaOpenModelResult, serviceInputData);
            return (ok2 && ok);
        } 
        #endregion

        /// <summary>
        /// The result file is the source path with "R" appended, so "model.xml" becomes
        /// "model.xmlR". Its return value is ignored, and a missing file only registers empty
        /// results. After loading, the generator's origin is recorded under the "ModelGenerator"
        /// key and the project name is set to the source path.
        /// </summary>
        private void DoImportWork(object sender, DoWorkEventArgs e)
        {
            // A failure to open the model stops the import here, leaving a Failed result for
            // Import to return.
            if (!OpenIdeaProjectFromIdeaOpenModel(sourceFilePath,"",ref serviceInputData,workingPath,mprl))
            {
                this.result = new ImportResult()
                {
                    Status = ImportStatus.Failed,
                    Error = ImportError.UnknownError
                };
                return;
            }
            AddResultsIntoIdeaProjectFromIdeaOpenModelResult(sourceFilePath + "R", serviceInputData, workingPath, mprl);

            
            IDictionary<string, object> map = serviceInputData.StructuralModel.ContainerStorage.NamedInstanceMap;
            StructuralModelOrigin modelOrigin = new StructuralModelOrigin(typeof(IDEAOpenFormatModelGenerator).Namespace, typeof(IDEAOpenFormatModelGenerator).FullName, sourceFilePath);
            map["ModelGenerator"] = modelOrigin;

            ImportResult result = new ImportResult();
            result.IsStructModel = true;
            result.AreResults = true;
            result.Status = ImportStatus.Success;

            this.serviceInputData.ProjectName = sourceFilePath;
        }

        /// <summary>
        /// Any exception from opening, reading or building the model is logged and turned into
        /// false. The model may then have been created or partly filled already.
        /// </summary>
        public bool OpenIdeaProjectFromIdeaOpenModel(string ideaOpenModelProjectPath, string projectName, ref IServiceInputParam serviceInputParam, string workingPath, SyneLin.MPRL.IMprlManager mprl)
        {
            ideaLogger.LogDebug("method:" + nameof(OpenIdeaProjectFromIdeaOpenModel) + "; " + 
                nameof(ideaOpenModelProjectPath) + " = '" +ideaOpenModelProjectPath + "', " + nameof(projectName) + " = '" + projectName +
                "', " + nameof(workingPath) + " = '" + workingPath + "'" );

            bool ok = true;

            try
            {
                using (var isRead = new FileStream(ideaOpenModelProjectPath, FileMode.Open, FileAccess.Read))
                {
                    // CloseInput is false because the FileStream is owned and disposed by the
                    // using block.
                    XmlReaderSettings settings = new XmlReaderSettings
                    {
                        CloseInput = false
                    };

                    XmlReader idaeOpenModelXmlReader = XmlReader.Create(isRead, settings);

                    ok = OpenIdeaProjectFromXMLOpenModel(idaeOpenModelXmlReader, projectName, ref serviceInputParam, workingPath, mprl);
                }
            }
            catch (Exception e)
            {
                ideaLogger.LogWarning("Can not import model from IOM " + nameof(ideaOpenModelProjectPath) + " = '" + ideaOpenModelProjectPath + "'", e);
                ok = false;
            }
            return ok;
        }

        /// <summary>
        /// The deserialized model is built with CountryCode.None, so only IIOMSettings can change
        /// the design code on this path.
        /// </summary>
        public bool OpenIdeaProjectFromXMLOpenModel(XmlReader openModelXML, string projectName, ref IServiceInputParam serviceInputParam, string workingPath, SyneLin.MPRL.IMprlManager mprl)
        {
            var xSer = new System.Xml.Serialization.XmlSerializer(typeof(OpenModel.OpenModel));
            var model = xSer.Deserialize(openModelXML) as OpenModel.OpenModel;

            return OpenIdeaProjectFromIdeaOpenModel(
                    model,
                    projectName,
                    ref serviceInputParam,
                    workingPath,
                    mprl,
                    GALVENO.CountryCode.None);
        }

        /// <summary>
        /// Service input is created when null, through smFactory if set and otherwise from the
        /// working directory. The model is then built inside an opening transaction. The finally
        /// block always commits and ends the transaction, even when creation throws; the exception
        /// still reaches the caller. When no exception occurs, the method returns true.
        /// </summary>
        public bool OpenIdeaProjectFromIdeaOpenModel(
            OpenModel.OpenModel ideaOpenModel,
            string projectName,
            ref IServiceInputParam serviceInputParam,
            string workingPath,
            SyneLin.MPRL.IMprlManager mprl,
            GALVENO.CountryCode ccFromSettings)
        {
            ideaLogger.LogDebug("method:" + nameof(OpenIdeaProjectFromIdeaOpenModel) + "(); " + 
                nameof(projectName) + " = '" + projectName + "', " + nameof(workingPath) + " = '" + workingPath + "'");
            if (serviceInputParam == null)
            {
                if (smFactory == null)
                {
                    serviceInputParam = IdeaProjectTools.OpenProjectFromDir(workingPath, mprl, null, null);
                }
                else
                {
                    serviceInputParam = smFactory.Create(workingPath, mprl);
                }
            }


            serviceInputParam.StructuralModel.ContainerStorage.BeginTransaction(TransactionType.Opening);
            try
            {
                CI.ProjectData.IProjectData projData = null;
                IContainer<IProjectData> cc;
                // Reuses the first project data in the model's container, or creates new project
                // data when the container or its first entry is missing.
                if (!(serviceInputParam.StructuralModel.ContainerStorage.TryGetContainer(out cc) && (projData = cc.FirstOrDefault()) != null))
                {
                    projData = serviceInputParam.StructuralModel.ProjectDataClassFactory.CreateProjectData();
                }

                // 2.9p set CountryCode from OpenModel
                if (this.IIOMSettings != null)
                {
                    // A None code from the settings is replaced by EN_EN after a warning, so a
                    // design code is always set when settings exist.
                    if (this.IIOMSettings.CountryCode == OpenModel.CountryCode.None)
                    {
                        ideaLogger.LogWarning("method:" + nameof(OpenIdeaProjectFromIdeaOpenModel) + "; design code must not be OpenModel.CountryCode.None");
                        projData.Code = GALVENO.CountryCode.EN_EN;

                    }
                    else
                    {
                        // necessary to have DesignCode set before serviceInputParam.StructuralModel.SetDesignCode(...) !!!!
                        projData.Code = (GALVENO.CountryCode)this.IIOMSettings.CountryCode;
                    }
                    serviceInputParam.StructuralModel.SetDesignCode(projData.Code, mprl);
                }
                else
                {
                    // Without settings, the design code is changed only for an explicit code; with
                    // None the model keeps its existing code.
                    if (ccFromSettings != GALVENO.CountryCode.None)
                    {
                        // necessary to have DesignCode set before serviceInputParam.StructuralModel.SetDesignCode(...) !!!!
                        projData.Code = ccFromSettings;
                        serviceInputParam.StructuralModel.SetDesignCode(projData.Code, mprl);
                    }
                }



                StructuralModelCreator modelCreator = new StructuralModelCreator(serviceInputParam.StructuralModel);

                OpenMessages msg = null;

                // Messages from model creation are collected in msg, but this method does not
                // inspect them.
                modelCreator.Create(ideaOpenModel, ref msg);

                // The project name is overwritten only when a non-empty name is given;
                // DoImportWork passes an empty name and sets the name itself afterwards.
                if (serviceInputParam != null && !string.IsNullOrEmpty(projectName))
                {
                    serviceInputParam.ProjectName = projectName;
                }
            }
            finally
            {
                serviceInputParam.StructuralModel.Commit();
                serviceInputParam.StructuralModel.ContainerStorage.EndTransaction();
            }


            return true;
        }

        /// <summary>
        /// Missing result files are not an error: in that case empty results for the in-process
        /// solver are registered instead. Any exception is logged and reported as false. The caller
        /// in DoImportWork ignores that value.
        /// </summary>
        private bool AddResultsIntoIdeaProjectFromIdeaOpenModelResult(string ideaOpenModelResultProjectPath, IServiceInputParam serviceInputParam, string workingPath, SyneLin.MPRL.IMprlManager mprl)
        {
            // This metod need not ends with success !!!

            ideaLogger.LogDebug("method:" + nameof(AddResultsIntoIdeaProjectFromIdeaOpenModelResult) + "(); " + 
                nameof(ideaOpenModelResultProjectPath) + " = '" + ideaOpenModelResultProjectPath + "', " + nameof(workingPath) + " = '" + workingPath + "'");
            Stream isRead = null;
            XmlReader idaeOpenModelResultXmlReader = null;
            bool ok = true;            

            try
            {
                if (File.Exists(ideaOpenModelResultProjectPath))
                {
                    using (isRead = new FileStream(ideaOpenModelResultProjectPath, FileMode.Open))
                    {
                        // XmlResolver is null, so external resources referenced by the document
                        // are not resolved while reading.
                        idaeOpenModelResultXmlReader = new XmlTextReader(isRead) { XmlResolver = null };

                        ok = AddResultsIntoIdeaProjectFromXMLOpenModelResult(idaeOpenModelResultXmlReader, serviceInputParam);
                    }

                }
                else
                {
                    // 2.9p - add empty registration Results

                    IAnalysisModelManager analysisModelManager = serviceInputParam.StructuralModel.AnalysisModelManagerData;

                    // Registers a results descriptor at the default relative result location, with
                    // nothing loaded into it.
                    AnalysisModelDescriptor amd = new AnalysisModelDescriptor();
                    amd.AnalysisSolverType = GALVENO.Results.SolverType.KerInDll;
                    amd.RelativePath = DefaultFileNames.K2SolverRelativeResultLocation;


                    string path2Res = Path.Combine(serviceInputParam.StructModelWorkingDirectory, DefaultFileNames.AnalysisModelDirectory, amd.RelativePath);
                    // Deletes any existing results directory at that location so results from an
                    // earlier model are not picked up with the new descriptor.
                    if (Directory.Exists(path2Res))
                        Directory.Delete(path2Res, true);


                    analysisModelManager.AddDescriptor(amd);
                }
            }
            catch (Exception e)
            {
                ideaLogger.LogWarning("method:" + nameof(AddResultsIntoIdeaProjectFromIdeaOpenModelResult) + "(); ERROR", e);
                ok = false;
            }
            finally
            {
                // Closes the reader and stream on every path, including when parsing throws inside
                // the using block.
                if (idaeOpenModelResultXmlReader != null)
                {
                    idaeOpenModelResultXmlReader.Close();
                }
                if (isRead != null)
                {
                    isRead.Close();
                }
            }            

            return ok;
        }

        /// <summary>
        /// Returns false for null service input before any XML is read; deserialization errors are
        /// not caught here.
        /// </summary>
        public bool AddResultsIntoIdeaProjectFromXMLOpenModelResult(XmlReader openModelResultXML, GALVENO.Services.Common.IServiceInputParam serviceInputParam)
        {
            if (serviceInputParam == null)
            {
                return false;
            }
            
            var xSer = new System.Xml.Serialization.XmlSerializer(typeof(OpenModel.Result.OpenModelResult));
            var modelResult = xSer.Deserialize(openModelResultXML) as OpenModel.Result.OpenModelResult;

            return this.AddResultsIntoIdeaProjectFromIdeaOpenModelResult(modelResult, serviceInputParam);
        }

        /// <summary>
        /// Result creation uses the model and the working directory of the service input; the
        /// method returns true unless ResultsToSMCreator throws.
        /// </summary>
        public bool AddResultsIntoIdeaProjectFromIdeaOpenModelResult(OpenModel.Result.OpenModelResult openModelModelResult, IServiceInputParam serviceInputParam)
        {
            ideaLogger.LogDebug("method:" + nameof(AddResultsIntoIdeaProjectFromIdeaOpenModelResult) + "();");

            ResultsToSMCreator rmCreator = new ResultsToSMCreator(serviceInputParam.StructuralModel, serviceInputParam.StructModelWorkingDirectory);
            rmCreator.ServiceInputParam = serviceInputParam;

            rmCreator.CreateFromSimpleModel(openModelModelResult);
            return true;

        }
    }
}
