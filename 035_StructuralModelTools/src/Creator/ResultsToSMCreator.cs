/*
 * Converts member internal-force results from an OpenModelResult into the structural model's FEM
 * analysis model. The public entry point picks or creates the FEM analysis model descriptor. When
 * the input holds no section results it stops, and it also clears stored results if a service
 * input parameter is set. Otherwise, with a service parameter present, it first pulls the existing
 * solver results of members the input does not cover into a dictionary keyed by element id and
 * relative position. AddInternalForces then merges the input over that dictionary and writes
 * binary index and force records, which AddNewResults reads back into the structural model before
 * saving the analysis model. The nested provider class wraps the solver's result provider and
 * returns six internal-force components per section and load case.
 */
using CI.DataModel;
using CI.ServicesCommon;
using GALVENO.StructModel;
using GALVENO.StructModel.Loading;
using GALVENO.StructModel.Results;
using PrideZa.Diagnostics;
using StructuralModelTools.Creator.Settings;
using System;
using System.Collections.Generic;
using System.Linq;
using AnalysisModel;
using CI.Common;
using GALVENO.Results;
using SyneLin.OpenModel.Result;
using GALVENO.ResultsIOM;
using FileSeekFemElem1D = GALVENO.Results.FileSeekFemElem1D;
using System.IO;
using GALVENO.StructModel.Services;
using System.Xml.Linq;
using GALVENO.StructModel.Structure;
using CI.Geometry3D;
using GALVENO.Services.Common;

namespace StructuralModelTools.Creator
{
    /// <summary>
    /// Holds the structural model and working directory given at construction. Every conversion
    /// goes through CreateFromSimpleModel, which rewrites the FEM analysis model's stored results
    /// in place.
    /// </summary>
    public class ResultsToSMCreator
    {
        /// <summary>
        /// Static so the nested results provider can log through the same logger.
        /// </summary>
        private static IIdeaLogger ideaLogger = IdeaLogger.CreateLogger(Constants.ToolsLogger, default(LoggerCreationOptions));
        /// <summary>
        /// Target model; every conversion reads and changes its analysis model manager, load cases
        /// and member containers.
        /// </summary>
        private IStructuralModel structuralModel;
        /// <summary>
        /// Root for the analysis model directory and for the result .dat and .len files that
        /// AddNewResults reads back.
        /// </summary>
        private string workingDirectory = string.Empty;

        /// <summary>
        /// Only stores its arguments. ServiceInputParam starts null and must be set afterwards to
        /// enable reading existing results and reusing the service's analysis model.
        /// </summary>
        public ResultsToSMCreator(IStructuralModel sm, string workingDirectory)
        {
            ideaLogger.LogMessage("cisla1 new ResultsToSMCreator (" + workingDirectory + ")", null);
            ServiceInputParam = null;
            structuralModel = sm;
            this.workingDirectory = workingDirectory;
        }

        /// <summary>
        /// When null, a fresh analysis model is created and disposed for each conversion, and no
        /// existing results are read or cleared. When set, its analysis model is reused, then
        /// disposed and reset to null after a normal return.
        /// </summary>
        public IServiceInputParam ServiceInputParam { get; set; }

        /// <summary>
        /// Public entry point; the whole conversion runs synchronously in ResultsFromOpenModel.
        /// </summary>
        public void CreateFromSimpleModel(OpenModelResult openModelResult)
        {
            ResultsFromOpenModel(openModelResult);
        }

        /// <summary>
        /// The steps run in a fixed order: resolve the analysis model directory, validate the
        /// input, collect existing results for members the input does not cover, then write the
        /// merged results. Each validation failure clears stored results and returns without
        /// writing.
        /// </summary>
        private void ResultsFromOpenModel(OpenModelResult openModelResult)
        {
            ideaLogger.LogMessage("cisla1 ResultsFromOpenModel", null);

            // Get default analysis model
            string amDirectory;
            var amManager = structuralModel.GetAnalysisModelManager();

            // Only the first FEM descriptor is used; any further FEM descriptors are ignored.
            IAnalysisModelDescriptor amDesc = amManager.GetDescriptors(AnalysisType.FEM).FirstOrDefault();
            if (amDesc == null)
            {
                // No FEM descriptor exists yet, so a K2 one is registered with the K2 default
                // result location.
                amDesc = new AnalysisModelDescriptor();
                amDesc.SetSolver(SolverType.K2);
                amDesc.SetResultsPathLocal(DefaultFileNames.K2SolverRelativeResultLocation);
                amDirectory = Path.Combine(workingDirectory, DefaultFileNames.AnalysisModelDirectory, amDesc.Rid);
                // Any directory left under the new descriptor's Rid is deleted recursively before
                // the descriptor is added, so old files cannot mix with the new results.
                if (Directory.Exists(amDirectory))
                {
                    Directory.Delete(amDirectory, true);
                }
                amManager.AddDescriptor(amDesc);
            }
            else
            {
                amDirectory = Path.Combine(workingDirectory, DefaultFileNames.AnalysisModelDirectory, amDesc.Rid);
            }

            if (ServiceInputParam != null)
            {
                ServiceInputParam.GetCalculationProvider().GetSolver_ResultManager();
            }

            // Check if results are present
            if (openModelResult == null || openModelResult.GetResultOnMembers_List() == null)
            {
                // A null input or a null group list counts as having no results.
                ideaLogger.LogMessage("No results to calculate", null);
                ClearAnalysisModel(amDirectory);
                return;
            }

            if (!openModelResult.GetResultOnMembers_List().Any())
            {
                ideaLogger.LogMessage("No results to calculate", null);
                ClearAnalysisModel(amDirectory);
                return;
            }

            // Only the first group and, below, its first member are inspected. A first member
            // without sections stops the conversion even if later groups carry data.
            if (!openModelResult.GetResultOnMembers_List().FirstOrDefault().ResultOnMember_List.Any())
            {
                ideaLogger.LogMessage("No results to calculate", null);
                ClearAnalysisModel(amDirectory);
                return;
            }

            if (!openModelResult.GetResultOnMembers_List().FirstOrDefault().ResultOnMember_List.FirstOrDefault().ResultOnSection_List.Any())
            {
                ideaLogger.LogMessage("No results to calculate", null);
                ClearAnalysisModel(amDirectory);
                return;
            }

            // Accumulator keyed by structural element id, then by relative position along that
            // element, holding one force vector per load case. ReadOldResult fills it with
            // existing results, and AddInternalForces overlays the new ones.
            IDictionary<int, IDictionary<float, IList<ResultVectorBeam>>> resImpulses = new Dictionary<int, IDictionary<float, IList<ResultVectorBeam>>>();

            // Existing results can only be read through the service's calculation provider.
            // Without ServiceInputParam the accumulator stays empty and only the input's members
            // are written.
            if (ServiceInputParam != null)
            {
                if (ServiceInputParam.GetAnalysisModel() == null)
                {
                    ServiceInputParam.SetAnalysisModel(new AnalysisModelK2(amDirectory));
                }
                // Elements that belong to no member are pruned before existing results are read.
                RemoveUnusedElement1D(ServiceInputParam);

                var members_Results = openModelResult.GetResultOnMembers_List().FirstOrDefault();
                var localSystemType = ResultLocalSystemType.Local;
                if (members_Results != null)
                {
                    // The coordinate system for reading existing results follows the first member
                    // of the first group. AddNewResults makes the same choice when it reads the
                    // files back.
                    localSystemType = members_Results.ResultOnMember_List.FirstOrDefault().ResultLocalSystemType;
                }

                // Reads from the solver only those members that have no Member1D entry in the
                // input.
                ReadOldResult(openModelResult, resImpulses, localSystemType);
            }

            // Without a service parameter the analysis model lives only for this call and is
            // disposed even when writing throws.
            if (ServiceInputParam == null)
            {
                // Add results to analysis model
                IAnalysisModel analysisModel = new AnalysisModelK2(amDirectory);
                try
                {
                    AddNewResults(openModelResult, resImpulses, analysisModel);
                }
                finally
                {
                    if (analysisModel != null)
                    {
                        analysisModel.Dispose();
                    }
                }
            }
            else
            {
                // Add results to analysis model
                if (ServiceInputParam.GetAnalysisModel() == null)
                {
                    ServiceInputParam.SetAnalysisModel(new AnalysisModelK2(amDirectory));
                }
                ServiceInputParam.GetAnalysisModel().GetSectionMultiplyer(true);

                // Disposal and the reset to null follow only a normal return from AddNewResults,
                // so a later call with the same service creates a new analysis model.
                AddNewResults(openModelResult, resImpulses, ServiceInputParam.GetAnalysisModel());
                ServiceInputParam.GetAnalysisModel().Dispose();
                ServiceInputParam.SetAnalysisModel(null);
            }
        }


        /// <summary>
        /// Removes the stored results and temporary data of the service's analysis model, first
        /// creating that model for amDirectory when the service holds none. Does nothing when
        /// ServiceInputParam is null.
        /// </summary>
        private void ClearAnalysisModel(string amDirectory)
        {
            ideaLogger.LogMessage("cisla1 ClearAnalysisModel", null);

            if (ServiceInputParam != null)
            {
                if (ServiceInputParam.GetAnalysisModel() == null)
                {
                    ServiceInputParam.SetAnalysisModel(new AnalysisModelK2(amDirectory));
                }
                var analysisModel = ServiceInputParam.GetAnalysisModel();
                analysisModel.RemoveResults();
                analysisModel.RemoveTempData();
            }
        }
        /// <summary>
        /// Deletes every 1D element of the service's structural model that no member lists among
        /// its elements. The check compares element ids, so the cost grows with elements times
        /// members times elements per member.
        /// </summary>
        private void RemoveUnusedElement1D(IServiceInputParam serviceInputParam)
        {
            IContainer<IMember1D> mem1dContainer = serviceInputParam.GetStructuralModel().GetDataModel().GetContainer<IMember1D>();
            IContainer<IElement1D> el1dContainer = serviceInputParam.GetStructuralModel().GetDataModel().GetContainer<IElement1D>();

            IList<IElement1D> elementsForRemove = new List<IElement1D>();

            foreach (var el in el1dContainer.Values.Values)
            {
                bool elemInMemberFound = false;
                foreach (var mem1d in mem1dContainer.Values.Values)
                {
                    if (mem1d.GetElements1D().FirstOrDefault(c => c.Id == el.Id) != null)
                    {
                        elemInMemberFound = true;
                        break;
                    }
                }
                if (!elemInMemberFound)
                {
                    elementsForRemove.Add(el);
                }
            }
            // Removal happens after the scan so the container is not changed while its values are
            // being enumerated.
            foreach (var el in elementsForRemove)
            {
                el1dContainer.Remove(el);
            }
        }
        /// <summary>
        /// Rewrites the analysis model's results. It clears the model's current results and load
        /// cases, writes the merged forces into binary records, reads them back into the structural
        /// model and saves. resImpulses must already hold the existing results of members the input
        /// does not cover.
        /// </summary>
        private void AddNewResults(OpenModelResult openModelResult, IDictionary<int, IDictionary<float, IList<ResultVectorBeam>>> resImpulses, IAnalysisModel analysisModel)
        {
            ideaLogger.LogMessage("cisla1 AddNewResults", null);

            StructuralModelFromXML ext = new StructuralModelFromXML();

            var analysisModelSolverType = analysisModel.Solver;

            // These three calls run before any file is written. AddInternalForces then sizes every
            // force list from the load case container as these calls leave it.
            structuralModel.ApplyAnalysisModelResultToSM(analysisModel);

            IDictionary<string, int> existingLCIdByName = structuralModel.RemoveLoadCases();

            structuralModel.RemoveAnalysisModelResult(analysisModel);

            // add new results
            AddInternalForces(openModelResult, structuralModel, analysisModel, resImpulses, LocalPrinciple.local);
            // The two passes differ only in the LocalPrinciple value passed in; each one opens
            // both record files and writes them completely.
            AddInternalForces(openModelResult, structuralModel, analysisModel, resImpulses, LocalPrinciple.principle);

            // Which file pair is read back depends on the first member's coordinate system. A
            // value other than Local or Principle reads nothing back.
            var members_Results = openModelResult.GetResultOnMembers_List().FirstOrDefault();
            var localSystemType = ResultLocalSystemType.Local;
            if (members_Results != null)
            {
                localSystemType = members_Results.ResultOnMember_List.FirstOrDefault().ResultLocalSystemType;
            }

            // FillSeeker fills this from the header and index entries of the chosen .dat file.
            IDictionary<int, FileSeekFemElem1D> fileSeeker = new Dictionary<int, FileSeekFemElem1D>();

            if (localSystemType == ResultLocalSystemType.Local)
            {
                string fileData = Path.Combine(workingDirectory, DefaultFileNames.AnalysisModelDirectory, DefaultFileNames.K2SolverRelativeResultLocation, "ResultsLocal.dat");
                string fileLength = Path.Combine(workingDirectory, DefaultFileNames.AnalysisModelDirectory, DefaultFileNames.K2SolverRelativeResultLocation, "ResultsLocal.len");
                long posForNorm = FillSeeker(fileData, fileSeeker);
                // Reads the local results into the structural model from the data and length files
                // under the working directory's analysis model path.
                ReadResultOldIOM.ReadResultsLocal(fileData, fileLength, structuralModel, analysisModel);
            }
            if (localSystemType == ResultLocalSystemType.Principle)
            {
                string fileData = Path.Combine(workingDirectory, DefaultFileNames.AnalysisModelDirectory, DefaultFileNames.K2SolverRelativeResultLocation, "ResultsPrincipal.dat");
                string fileLength = Path.Combine(workingDirectory, DefaultFileNames.AnalysisModelDirectory, DefaultFileNames.K2SolverRelativeResultLocation, "ResultsPrincipal.len");
                FillSeeker(fileData, fileSeeker);
                ReadResultOldIOM.ReadResultsPrincipal(fileData, fileLength, structuralModel, analysisModel);
            }

            // The cast after this call requires analysisModel to be an AnalysisModelK2. With any
            // other type the as-cast gives null and the call throws NullReferenceException.
            ReadResultOldIOM.InsertInternalForceToFemOld(structuralModel, analysisModel);

            (analysisModel as AnalysisModelK2).CleanUnusedResultInternalForces1D();
            // Saving comes last, so a failure in any earlier step leaves the analysis model
            // unsaved.
            analysisModel.Save();
        }

        /// <summary>
        /// Reads a binary index file made of two Int64 header values, a count and a position total.
        /// Each entry after that holds three Int64 values (key, section count, seek offset), which
        /// are narrowed to Int32. Returns the position total, or 0 when the file is missing, in
        /// which case fileSeeker stays empty.
        /// </summary>
        private static long FillSeeker(string names, IDictionary<int, FileSeekFemElem1D> fileSeeker)
        {
            if (!File.Exists(names))
            {
                return 0;
            }

            FileStream fs = File.Open(names, FileMode.Open);
            BinaryReader br = new BinaryReader(fs);

            // Example: a header of 2 and 480 followed by the entries (5, 3, 0) and (7, 4, 240)
            // yields keys 5 and 7 and a return value of 480.
            long num = br.ReadInt64();
            long posSum = br.ReadInt64();

            bool minusOne = false;
            for (int ii = 0; ii < num; ii++)
            {
                // Entries past the end of the stream are skipped rather than read, so a header
                // count larger than the stored entries does not throw EndOfStreamException.
                if (br.BaseStream.Length <= br.BaseStream.Position)
                {
                    if (minusOne == false)
                    {
                        minusOne = true;
                    }
                }
                else
                {
                    FileSeekFemElem1D fem2 = new FileSeekFemElem1D();
                    // Convert.ToInt32 throws OverflowException for values outside the Int32 range.
                    int posFem1D = Convert.ToInt32(br.ReadInt64());
                    fem2.NumSection = Convert.ToInt32(br.ReadInt64());
                    fem2.Seek = Convert.ToInt32(br.ReadInt64());
                    // A repeated key makes Dictionary.Add throw ArgumentException.
                    fileSeeker.Add(posFem1D, fem2);
                }
            }

            // Closing the BinaryReader also closes the FileStream it wraps.
            br.Close();

            return posSum;
        }


        /// <summary>
        /// Selects the structural members that have no Member1D result in any input group, so that
        /// their existing solver results can be carried over, and hands them to ReadResults.
        /// </summary>
        private void ReadOldResult(OpenModelResult openModelResult, IDictionary<int, IDictionary<float, IList<ResultVectorBeam>>> resImpulses, ResultLocalSystemType localSystemType)
        {
            var collectionOfMember1DStruc = structuralModel.GetDataModel().GetContainer<IMember1D>();
            List<IMember1D> memsStructure = new List<IMember1D>();
            foreach (IMember1D item in collectionOfMember1DStruc)
            {
                bool containResultOnMemberForMembers = false;
                foreach (ResultOnMembers coBeam in openModelResult.GetResultOnMembers_List())
                {
                    // Matching is by member id and requires MemberType.Member1D; an Element1D
                    // entry with the same id does not count.
                    if (coBeam.ResultOnMember_List.FirstOrDefault(c => c.Member.Id == item.Id && c.Member.MemberType == MemberType.Member1D) != null)
                    {
                        containResultOnMemberForMembers = true;
                    }
                }
                if (!containResultOnMemberForMembers)
                {
                    memsStructure.Add(item);
                }
            }

            ReadResults(memsStructure, this.ServiceInputParam, resImpulses, localSystemType);
        }


        /// <summary>
        /// For each member, reads the existing internal forces at every solver section for each
        /// load case that is neither ULS nor SLS. They are stored in resImpulses under the
        /// section's element id, keyed by relative position along the segment. Afterwards every
        /// element of the member has at least an empty entry.
        /// </summary>
        private void ReadResults(List<IMember1D> memsStructure, IServiceInputParam serviceInputParam, IDictionary<int, IDictionary<float, IList<ResultVectorBeam>>> resImpulses, ResultLocalSystemType localSystemType)
        {
            var collectionOfLoadCases = serviceInputParam.GetStructuralModel().GetDataModel().GetContainer<ILoadCase>();

            ResultsProvider1DInternalForcesForIOM resultsProvider1DInternalForcesForIOM = new ResultsProvider1DInternalForcesForIOM(serviceInputParam);

            // Results are requested in the same direction as the input's coordinate system; for
            // any other value the provider keeps its current direction.
            if (localSystemType == ResultLocalSystemType.Local)
            {
                resultsProvider1DInternalForcesForIOM.ResultsProvider.GetSettings().GetSetting().InternalForces.SetDirection(InternalForceDirection.Local);
            }
            if (localSystemType == ResultLocalSystemType.Principle)
            {
                resultsProvider1DInternalForcesForIOM.ResultsProvider.GetSettings().GetSetting().InternalForces.SetDirection(InternalForceDirection.Principal);
            }

            // One FEMIdent is reused for every section; its index fields are reset before each
            // lookup.
            FEMIdent indexPos = new FEMIdent();
            foreach (IMember1D item in memsStructure)
            {
                IDictionary<float, IList<ResultVectorBeam>> dic1dResult = null;

                // A member with no sections only gets the empty element entries created below.
                int count = resultsProvider1DInternalForcesForIOM.ResultsProvider.GetNumberOfSections(item);
                if (count > 0)
                {
                    for (int i = 0; i < count; i++)
                    {
                        indexPos.SetInx(indexPos: true, indexToGlobalPos: 0);
                        indexPos.Inx = i;
                        indexPos.Inx2 = 0;

                        IIdentSection identSection = null;
                        // identSection must be set by this call; a null value makes the next line
                        // throw.
                        resultsProvider1DInternalForcesForIOM.ResultsProvider.GetIdentSection(TypeResults.InternalForcesInFem, item, indexPos, ref identSection);

                        // A new position dictionary is created only the first time an element id
                        // appears. If the id is already present, dic1dResult keeps its previous
                        // value, which is null for the member's first section, and the block below
                        // runs only when it is non-null.
                        if (!resImpulses.ContainsKey(identSection.ElementId))
                        {
                            dic1dResult = new Dictionary<float, IList<ResultVectorBeam>>();
                            resImpulses.Add(identSection.ElementId, dic1dResult);
                        }

                        if (dic1dResult != null)
                        {
                            IList<ResultVectorBeam> internalForceVectorBeamLst = new List<ResultVectorBeam>();
                            foreach (ILoadCase loadCase in collectionOfLoadCases)
                            {
                                // Load cases with SubType _ULS or _SLS are left out, so each list
                                // holds one vector per remaining load case, in container order.
                                if (loadCase.SubType != LoadCaseSubType._ULS && loadCase.SubType != LoadCaseSubType._SLS)
                                {
                                    ResultVectorBeam internalForceVectorBeam = new ResultVectorBeam();
                                    // The load case's first combination description is passed by
                                    // reference to the provider. Setting the provider's load case
                                    // on the next line selects which case the values belong to.
                                    CombiDescription combiDescription = serviceInputParam.GetStructuralModel().GetLoadCaseResultsManager().GetCombiDescription(serviceInputParam.GetStructuralModel().GetDataModel(), loadCase).FirstOrDefault();
                                    resultsProvider1DInternalForcesForIOM.ResultsProvider.GetSettings().GetSetting().Loading.SetLoadCase(loadCase);
                                    // The int overload is chosen because i is an int, so values
                                    // are read by section index rather than by distance.
                                    resultsProvider1DInternalForcesForIOM.GetResultsVal(item, i, ref combiDescription, out Member1DInternalForces calculateVal);

                                    // When the provider returns nothing, a default-constructed
                                    // vector is still added, so list positions stay aligned with
                                    // load cases.
                                    if (calculateVal != null)
                                    {
                                        internalForceVectorBeam.N = (float)calculateVal.N;
                                        internalForceVectorBeam.Qy = (float)calculateVal.Qy;
                                        internalForceVectorBeam.Qz = (float)calculateVal.Qz;
                                        internalForceVectorBeam.Mx = (float)calculateVal.Mx;
                                        internalForceVectorBeam.My = (float)calculateVal.My;
                                        internalForceVectorBeam.Mz = (float)calculateVal.Mz;
                                    }

                                    internalForceVectorBeamLst.Add(internalForceVectorBeam);
                                }
                            }

                            double lenStrucEl = GeomOperation.GetLength(item.GetGeometry());
                            // A member length of zero makes relPos infinite or NaN. Example: a
                            // section at 3 m on a 12 m member gives 0.25 before it is converted to
                            // a segment-local value.
                            double relPos = identSection.Position / lenStrucEl;
                            double newRe = 0;
                            int segmentIndex = 0;
                            // Converts the member-relative position into the position within the
                            // containing segment and that segment's index; a negative index means
                            // the lookup failed.
                            GeomOperation.GetSegmentAtPosition(item.GetGeometry(), relPos, ref newRe, ref segmentIndex);
                            if (segmentIndex < 0)
                            {
                                // On failure the member-relative position is stored unchanged; a
                                // duplicate key here makes Add throw.
                                dic1dResult.Add((float)relPos, internalForceVectorBeamLst);
                            }
                            else
                            {
                                relPos = newRe;
                                // Values above 1 are clamped to 1 and logged.
                                if (relPos > 1)
                                {
                                    relPos = 1;
                                    ideaLogger.LogMessage("Relative position limited to " + relPos, null);
                                }

                                // Colliding float keys are nudged by 1e-06, 2e-06 or 3e-06, so
                                // coincident sections keep separate entries; for example, two
                                // sections at 0.5 are stored at 0.5 and 0.500001. A fourth
                                // collision makes Add throw.
                                if (!dic1dResult.ContainsKey((float)relPos))
                                {
                                    dic1dResult.Add((float)relPos, internalForceVectorBeamLst);
                                }
                                else if (dic1dResult.ContainsKey((float)(relPos + 1e-06)))
                                {
                                    if (dic1dResult.ContainsKey((float)(relPos + 2e-06)))
                                    {
                                        dic1dResult.Add((float)(relPos + 3e-06), internalForceVectorBeamLst);
                                    }
                                    else
                                    {
                                        dic1dResult.Add((float)(relPos + 2e-06), internalForceVectorBeamLst);
                                    }
                                }
                                else
                                {
                                    dic1dResult.Add((float)(relPos + 1e-06), internalForceVectorBeamLst);
                                }
                            }
                        }
                    }
                }
                // Guarantees an entry for every element of the member, so an element with no read
                // sections is still written, with zero positions.
                foreach (IElement1D item2 in item.GetElements1D())
                {
                    if (!resImpulses.ContainsKey(item2.Id))
                    {
                        dic1dResult = new Dictionary<float, IList<ResultVectorBeam>>();
                        resImpulses.Add(item2.Id, dic1dResult);
                    }
                }
            }
        }



        /// <summary>
        /// Writes the record header as two Int64 values: the FEM element count, then the load case
        /// count.
        /// </summary>
        private void InitIndexElement(int numFemElem, int numLc, BinaryWriter fileWriter)
        {
            long femElem = numFemElem;
            long lc = numLc;
            fileWriter.Write(femElem);
            fileWriter.Write(lc);
        }

        /// <summary>
        /// Counts all load cases, including the ULS and SLS subtypes that ReadResults skips.
        /// </summary>
        private int GetNumLoadCasesSm(IStructuralModel structuralModel)
        {
            return structuralModel.GetDataModel().GetContainer<ILoadCase>().Values.Count;
        }

        /// <summary>
        /// Merges the input with resImpulsesOld into one map from element id to relative position
        /// to per-load-case force vectors. It then writes an index record per mapped element to the
        /// ResultsPrincipal writer and the force data to the ResultsLocal writer. Throws
        /// ArgumentException for any null argument.
        /// </summary>
        private void AddInternalForces(OpenModelResult openModelResult, IStructuralModel structuralModel, IAnalysisModel analysisModel, IDictionary<int, IDictionary<float, IList<ResultVectorBeam>>> resImpulsesOld, LocalPrinciple localPrinciple)
        {
            ideaLogger.LogMessage("cisla2 AddInternalForces: " + localPrinciple, null);


            // Each null check logs its message before throwing, so the log shows which argument
            // was missing.
            if (openModelResult == null)
            {
                string msg = "coConnectionPoint is null";
                ideaLogger.LogMessage(msg, null);
                throw new ArgumentException(msg);
            }

            if (structuralModel == null)
            {
                string msg = "structuralModel is null";
                ideaLogger.LogMessage(msg, null);
                throw new ArgumentException(msg);
            }

            if (analysisModel == null)
            {
                string msg = "analysisModel je null";
                ideaLogger.LogMessage(msg, null);
                throw new ArgumentException(msg);
            }

            if (resImpulsesOld == null)
            {
                string msg = "impulseResElements is null";
                ideaLogger.LogMessage(msg, null);
                throw new ArgumentException(msg);
            }


            // Both writers are closed in the finally block, including when a check below throws.
            BinaryWriter fileWriterLocal = null;
            BinaryWriter fileWriterPrinciple = null;
            try
            {
            if (localPrinciple == LocalPrinciple.local)
            {
                fileWriterLocal = RecordsIOHelper.CreateResultsIOForAnalysisModel("ResultsLocal", structuralModel, analysisModel);
                fileWriterPrinciple = RecordsIOHelper.CreateResultsIOForAnalysisModel("ResultsPrincipal", structuralModel, analysisModel);
            }
            else
            {
                fileWriterLocal = RecordsIOHelper.CreateResultsIOForAnalysisModel("ResultsLocal", structuralModel, analysisModel);
                fileWriterPrinciple = RecordsIOHelper.CreateResultsIOForAnalysisModel("ResultsPrincipal", structuralModel, analysisModel);
            }



            // A shallow copy: the keys are copied, but the inner position dictionaries are the
            // same objects, so adding to an inner dictionary taken from an old entry also changes
            // resImpulsesOld.
            IDictionary<int, IDictionary<float, IList<ResultVectorBeam>>> dicResModel = new Dictionary<int, IDictionary<float, IList<ResultVectorBeam>>>();

            foreach (var keyPair in resImpulsesOld)
            {
                dicResModel.Add(keyPair);
            }


            var collectionOfMember1DStruc = structuralModel.GetDataModel().GetContainer<IMember1D>();
            var collectionOfElement1DStruc = structuralModel.GetDataModel().GetContainer<IElement1D>();
            // Holds the load case count; it goes into the header and is compared with each
            // section's number of force entries.
            int numberOfSect = GetNumLoadCasesSm(structuralModel);
            var collectionOfLoadCases = structuralModel.GetDataModel().GetContainer<ILoadCase>();

            // The header is written to the principal writer before any index record.
            InitIndexElement(analysisModel.GetFemElements1D().Count, numberOfSect, fileWriterPrinciple);

            // ResultsFromOpenModel already returns before this point when the list is null.
            if (openModelResult.GetResultOnMembers_List() == null)
            {
                throw new Exception(Constants.ErrorMessages.ResultAreNull);
            }

            // Index of the group, used only in the skip messages.
            int count_ResultOnMembers = -1;
            foreach (ResultOnMembers coBeam in openModelResult.GetResultOnMembers_List())
            {
                count_ResultOnMembers++;
                if (!coBeam.ResultOnMember_List.Any())
                {
                    ideaLogger.LogInformation("ResultOnMembers_List is empty. Skipped Id " + count_ResultOnMembers, null);
                    continue;
                }
                // A whole group is either taken as internal forces or skipped, based on its first
                // member's ResultType.
                if (coBeam.ResultOnMember_List.FirstOrDefault().ResultType != ResultType.InternalForces)
                {
                    ideaLogger.LogInformation("ResultOnMembers contains no internal forces. Skipped Id " + count_ResultOnMembers, null);
                    continue;
                }

                int count_ResultOnMember = -1;
                foreach (ResultOnMember coMember in coBeam.ResultOnMember_List)
                {
                    count_ResultOnMember++;

                    // Input for an Element1D replaces any existing entry for that element as a
                    // whole.
                    if (coMember.Member.MemberType == MemberType.Element1D)
                    {
                        IDictionary<float, IList<ResultVectorBeam>> dicResEl1d = null;
                        dicResEl1d = new Dictionary<float, IList<ResultVectorBeam>>();

                        // A missing element id leaves el1dStruc null, and the length lookup then
                        // throws.
                        collectionOfElement1DStruc.Values.TryGetValue(coMember.Member.Id, out IElement1D el1dStruc);
                        double lenStrucEl = GeomOperation.GetLength(el1dStruc.Segment);

                        foreach (ResultBase re1 in coMember.ResultOnSection_List)
                        {
                            ResultOnSection res = (ResultOnSection)re1;
                            // One new vector per load case in container order, plus a lookup by
                            // load case id that points to the same objects.
                            IList<ResultVectorBeam> internalForminterceptOMeterForIO = new List<ResultVectorBeam>();
                            Dictionary<int, ResultVectorBeam> internalForSearch = new Dictionary<int, ResultVectorBeam>();
                            foreach (KeyValuePair<int, ILoadCase> loadCase in collectionOfLoadCases.Values)
                            {
                                ResultVectorBeam internalForForOM = new ResultVectorBeam();
                                internalForminterceptOMeterForIO.Add(internalForForOM);
                                internalForSearch.Add(loadCase.Value.Id, internalForForOM);
                            }
                            var internalForces = res.ResultOfInternalForces_List.OfType<ResultOfInternalForces>();
                            // A count mismatch is only logged. Load cases without an entry keep
                            // their new vectors, and surplus entries are dropped by the guard
                            // below.
                            if (internalForces.Count() != numberOfSect)
                            {
                                ideaLogger.LogMessage("Rizeni_ROCSTOCKU is wrongly In API structure", null);
                            }

                            int count = 0;
                            foreach (var internalForOM in internalForces)
                            {
                                ResultVectorBeam internalForForOM = null;

                                // Entries with a known LoadCaseId go to that case's vector; the
                                // others fill the list in order. Example: with three load cases
                                // and entries that carry no ids, the first entry lands in the
                                // first load case's slot and the second in the second's.
                                if (internalForOM.LoadCaseId != null && internalForSearch.ContainsKey(internalForOM.LoadCaseId.ToInt()))
                                {
                                    internalForForOM = internalForSearch[internalForOM.LoadCaseId.ToInt()];
                                }
                                else
                                {
                                    // Entries beyond the number of load cases are skipped.
                                    if (count >= internalForminterceptOMeterForIO.Count)
                                    {
                                        continue;
                                    }
                                    internalForForOM = internalForminterceptOMeterForIO[count];
                                    count++;
                                }

                                internalForForOM.N = (float)internalForOM.N;
                                internalForForOM.Qy = (float)internalForOM.Qy;
                                internalForForOM.Qz = (float)internalForOM.Qz;
                                internalForForOM.Mx = (float)internalForOM.Mx;
                                internalForForOM.My = (float)internalForOM.My;
                                internalForForOM.Mz = (float)internalForOM.Mz;
                            }

                            // Absolute positions are divided by the element length; for example, X
                            // = 1.5 on a 3 m element gives 0.5. A repeated position makes Add
                            // throw.
                            if (res.AbsoluteRelative == AbsoluteRelative.Absolute)
                            {
                                dicResEl1d.Add((float)(res.X / lenStrucEl), internalForminterceptOMeterForIO);
                            }
                            else
                            {
                                dicResEl1d.Add((float)res.X, internalForminterceptOMeterForIO);
                            }
                        }
                        // The element's results replace any existing ones for that id, including
                        // results read from the solver.
                        if (dicResModel.ContainsKey(coMember.Member.Id))
                        {
                            dicResModel[coMember.Member.Id] = dicResEl1d;
                        }
                        else
                        {
                            dicResModel.Add(coMember.Member.Id, dicResEl1d);
                        }
                    }

                    // For a member, any accumulated entries for its elements are dropped first, so
                    // the input replaces earlier results across the whole member.
                    if (coMember.Member.MemberType == MemberType.Member1D)
                    {
                        // A missing member id leaves mem1dStruc null, and GetElements1D then
                        // throws.
                        collectionOfMember1DStruc.Values.TryGetValue(coMember.Member.Id, out IMember1D mem1dStruc);

                        foreach (IElement1D elem in mem1dStruc.GetElements1D())
                        {
                            if (dicResModel.ContainsKey(elem.Id))
                            {
                                dicResModel.Remove(elem.Id);
                            }
                        }

                        double lenStrucEl = GeomOperation.GetLength(mem1dStruc.GetGeometry());
                        IDictionary<float, IList<ResultVectorBeam>> dicResEl1d = null;
                        if (coMember.ResultOnSection_List.Any())
                        {
                            // Absolute positions are normalised to the last section's X rather
                            // than to the member length: rel = member length / last X, so relPos =
                            // X / last X. Example: a 6 m member with a last X of 5 m gives rel
                            // 1.2, and a section at 2.5 m gives 2.5 / 6 × 1.2 = 0.5.
                            double lenResForRel = (double)(coMember.ResultOnSection_List.LastOrDefault() as ResultOnSection).X;
                            double rel = 1;
                            if ((coMember.ResultOnSection_List.LastOrDefault() as ResultOnSection).AbsoluteRelative == AbsoluteRelative.Absolute)
                            {
                                rel = lenStrucEl / lenResForRel;
                            }

                            foreach (ResultBase re1 in coMember.ResultOnSection_List)
                            {
                                ResultOnSection res = (ResultOnSection)re1;
                                double relPos = 0;

                                if (res.AbsoluteRelative == AbsoluteRelative.Absolute)
                                {
                                    relPos = (double)res.X / lenStrucEl * rel;
                                }
                                else
                                {
                                    relPos = (double)res.X;
                                }
                                // Clamped so the segment lookup stays within the member.
                                if (relPos > 1)
                                {
                                    relPos = 1;
                                }


                                double newRe = 0;
                                int count = 0;
                                // Finds the segment at the member-relative position and returns
                                // the position within it and its index. That index is used
                                // directly on GetElements1D, so the element order must match the
                                // geometry's segment order. A negative index skips the section
                                // with a warning.
                                ISegment3D el1d = GeomOperation.GetSegmentAtPosition(mem1dStruc.GetGeometry(), relPos, ref newRe, ref count);
                                if (count < 0)
                                {
                                    ideaLogger.LogWarning("ApiCoBeam.GetEl1d fail", null);
                                    continue;
                                }
                                relPos = newRe;

                                // Sections that fall on the same segment share one position
                                // dictionary for that element.
                                if (!dicResModel.ContainsKey(mem1dStruc.GetElements1D()[count].Id))
                                {
                                    dicResEl1d = new Dictionary<float, IList<ResultVectorBeam>>();
                                    dicResModel.Add(mem1dStruc.GetElements1D()[count].Id, dicResEl1d);
                                }
                                else
                                {
                                    dicResEl1d = dicResModel[mem1dStruc.GetElements1D()[count].Id];
                                }

                                IList<ResultVectorBeam> internalForceVectorBeamLst = new List<ResultVectorBeam>();
                                Dictionary<int, ResultVectorBeam> internalForForOMResult = new Dictionary<int, ResultVectorBeam>();

                                foreach (KeyValuePair<int, ILoadCase> loadCase in collectionOfLoadCases.Values)
                                {
                                    ResultVectorBeam internalForceVectorBeam = new ResultVectorBeam();
                                    internalForceVectorBeamLst.Add(internalForceVectorBeam);
                                    internalForForOMResult.Add(loadCase.Value.Id, internalForceVectorBeam);
                                }

                                var internalForces = res.ResultOfInternalForces_List.OfType<ResultOfInternalForces>();

                                // Same mismatch handling as for elements, but logged as a warning.
                                if (internalForces.Count() != numberOfSect)
                                {
                                    ideaLogger.LogWarning("Rizeni_ROCSTOCKU is wrongly In API structure", null);
                                }

                                int count1 = 0;
                                foreach (var internalForOM in internalForces)
                                {
                                    ResultVectorBeam internalForceVectorBeam = null;

                                    if (internalForOM.LoadCaseId != null && internalForForOMResult.ContainsKey(internalForOM.LoadCaseId.ToInt()))
                                    {
                                        internalForceVectorBeam = internalForForOMResult[internalForOM.LoadCaseId.ToInt()];
                                    }
                                    else
                                    {
                                        if (count1 >= internalForceVectorBeamLst.Count)
                                        {
                                            continue;
                                        }
                                        internalForceVectorBeam = internalForceVectorBeamLst[count1];
                                        count1++;
                                    }

                                    internalForceVectorBeam.N = (float)internalForOM.N;
                                    internalForceVectorBeam.Qy = (float)internalForOM.Qy;
                                    internalForceVectorBeam.Qz = (float)internalForOM.Qz;
                                    internalForceVectorBeam.Mx = (float)internalForOM.Mx;
                                    internalForceVectorBeam.My = (float)internalForOM.My;
                                    internalForceVectorBeam.Mz = (float)internalForOM.Mz;
                                }


                                // Collisions are offset by up to 3e-06, as in ReadResults; here a
                                // fourth coincident section is dropped instead of throwing.
                                if (!dicResEl1d.ContainsKey((float)relPos))
                                {
                                    dicResEl1d.Add((float)relPos, internalForceVectorBeamLst);
                                }
                                else if (dicResEl1d.ContainsKey((float)(relPos + 1e-06)))
                                {
                                    if (dicResEl1d.ContainsKey((float)(relPos + 2e-06)))
                                    {
                                        if (!dicResEl1d.ContainsKey((float)(relPos + 3e-06)))
                                        {
                                            dicResEl1d.Add((float)(relPos + 3e-06), internalForceVectorBeamLst);
                                        }
                                    }
                                    else
                                    {
                                        dicResEl1d.Add((float)(relPos + 2e-06), internalForceVectorBeamLst);
                                    }
                                }
                                else
                                {
                                    dicResEl1d.Add((float)(relPos + 1e-06), internalForceVectorBeamLst);
                                }
                            }
                        }
                    }
                }
            }
            // posForNorm is a running offset into the local data, and each index record stores
            // where its element's forces start. Example: if writing the first element returns 96,
            // the second element's index record gets offset 96.
            long posForNorm = 0;
            long posIndex = 0;
            foreach (KeyValuePair<int, IDictionary<float, IList<ResultVectorBeam>>> res1 in dicResModel)
            {
                // Only elements whose first mapped FEM element has an identifier above 0 are
                // written. All others, including unmapped ones (-1), are left out of both files.
                int numFemEl = GetFemElement1D(res1.Key, analysisModel);
                if (numFemEl > 0)
                {
                    // Each index record holds the FEM element identifier, the number of positions
                    // and the current offset.
                    InternalForce1DHelper.WriteIndex(numFemEl, res1.Value.Count, posForNorm, fileWriterPrinciple);
                    posIndex = InternalForce1DHelper.WriteInternalForces(res1.Value, fileWriterLocal);
                    posForNorm = posForNorm + posIndex;
                }
            }

            }
            finally
            {
                // The null-conditional close also covers a failure while the writers were being
                // opened.
                fileWriterLocal?.Close();
                fileWriterPrinciple?.Close();
            }
        }

        /// <summary>
        /// Maps a structural element id to the FemIdent of the first FEM element the analysis model
        /// lists for it. Returns -1 when the id is unknown or its list is empty.
        /// </summary>
        private int GetFemElement1D(int elemSmId, IAnalysisModel analysisModel)
        {
            if (analysisModel.GetElement1D().ContainsKey(elemSmId))
            {
                var lst = analysisModel.GetElement1D()[elemSmId];
                if (lst.Count > 0)
                {
                    return lst[0].FemIdent;
                }
            }
            return -1;
        }


        /// <summary>
        /// Adapter over the solver's FEM result provider for 1D internal forces. Both GetResultsVal
        /// overloads query InternalForcesInFem and unpack six components in the order N, Qy, Qz,
        /// Mx, My, Mz.
        /// </summary>
        public class ResultsProvider1DInternalForcesForIOM : GALVENO.Results.IResultsProvider1DInternalForces
        {
            /// <summary>
            /// Initialised with global settings in the constructor and passed to the provider.
            /// </summary>
            private IResultsSettings resultsSettings = new ResultsSettings();

            /// <summary>
            /// Gets the solver result manager from the service's calculation provider. If the
            /// manager, or its provider for InternalForcesInFem, is null, ResultsProvider stays
            /// null and any later query throws NullReferenceException.
            /// </summary>
            public ResultsProvider1DInternalForcesForIOM(IServiceInputParam myServiceInputParam)
            {
                ISolverResultManager resultSolver = myServiceInputParam.GetCalculationProvider().GetSolver_ResultManager();
                resultsSettings.SetSetting(new ResultsSettingsGlobal());
                if (resultSolver != null)
                {

                    IFemResultsProvider resultsProvider = resultSolver.GetResultProvider(myServiceInputParam, TypeResults.InternalForcesInFem);
                    ResultsProvider = resultsProvider;
                    // The provider's database is initialised before the settings are attached.
                    if (ResultsProvider != null)
                    {
                        ResultsProvider.InitDataBase();
                        ResultsProvider.SetSettings(resultsSettings);
                    }
                }
            }

            public IFemResultsProvider ResultsProvider { get; private set; }


            /// <summary>
            /// Queries by distance: the index is marked as not positional, with Inx set to -1, and
            /// dx carries the position.
            /// </summary>
            public void GetResultsVal(CI.DataModel.IModelItem itemSel, double dx, ref GALVENO.StructModel.Loading.CombiDescription combiDescription, out GALVENO.Results.Member1DInternalForces val)
            {
                FEMIdent pos = new FEMIdent();
                pos.SetInx(indexPos: false, indexToGlobalPos: 0);
                pos.Inx = -1;
                pos.Inx2 = 0;
                val = null;

                float[] calculateVal = null;
                // calculateVal is filled by reference; null means the provider returned no values,
                // and val then stays null.
                ResultsProvider.GetInternalForces1DResults(TypeResults.InternalForcesInFem, itemSel, pos, dx, ref combiDescription, ref calculateVal);
                if (calculateVal == null)
                {
                    ResultsToSMCreator.ideaLogger.LogWarning("Getting Results for Stann failed", null);
                    return;
                }
                val = new Member1DInternalForces();
                // The array must hold at least six values.
                val.N = calculateVal[0];
                val.Qy = calculateVal[1];
                val.Qz = calculateVal[2];
                val.Mx = calculateVal[3];
                val.My = calculateVal[4];
                val.Mz = calculateVal[5];
            }

            /// <summary>
            /// Queries by section index with dx set to 0; ReadResults uses this overload.
            /// </summary>
            public void GetResultsVal(CI.DataModel.IModelItem itemSel, int section, ref GALVENO.StructModel.Loading.CombiDescription combiDescription, out GALVENO.Results.Member1DInternalForces val)
            {
                FEMIdent pos = new FEMIdent();
                // Unlike the distance overload, the index is positional and Inx holds the section
                // number.
                pos.SetInx(indexPos: true, indexToGlobalPos: 0);
                pos.Inx = section;
                pos.Inx2 = 0;
                val = null;

                double dx = 0;
                float[] calculateVal = null;
                ResultsProvider.GetInternalForces1DResults(TypeResults.InternalForcesInFem, itemSel, pos, dx, ref combiDescription, ref calculateVal);
                if (calculateVal == null)
                {
                    ResultsToSMCreator.ideaLogger.LogWarning("Getting Results for Stann failed", null);
                    return;
                }
                val = new Member1DInternalForces();
                val.N = calculateVal[0];
                val.Qy = calculateVal[1];
                val.Qz = calculateVal[2];
                val.Mx = calculateVal[3];
                val.My = calculateVal[4];
                val.Mz = calculateVal[5];
            }
        }
    }
}
