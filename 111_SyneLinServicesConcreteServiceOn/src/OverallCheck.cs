/*
 * Runs an overall concrete check on compound 1D members under one of two design codes, chosen from
 * the country code (ECEN or CHSIA). Run first prepares the result classes. Calculate then keeps
 * only the members whose stored results are missing or incomplete, builds a single-check project
 * for them, runs the code-specific calculation service and passes the outcome to
 * CalculateFinished. While it works, it swaps the service input's check item list and RCS export
 * strategy for temporary values and puts them back before returning. Progress goes out as
 * fractions: 0.1 to 0.2 while the sections are built, and 0.2 to 1.0 across the calculation steps.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Runtime.InteropServices;
//
using CI.DataModel;
using GALVENO.Services.Common;
using GALVENO.Services.Common.ServiceOne;
using CI.Common;
using CI.Common.CalculationControl;
using CI.Geometry3D;
using CI.ServiceTypes;
using GALVENO.ServiceTypes.CalculationControl;
using GALVENO.Concrete.BasicTypes;
using CI.ServicesCommon;
using GALVENO.Concrete.Calculations;
using GALVENO.Concrete.SingleCheckProject;
using GALVENO.Concrete.SingleCheckProject.Builder;
using GALVENO.Concrete.Concrete;
using GALVENO.Concrete.ReinforcedSection.Proxy;
using GALVENO.Concrete.ConcreteSetup;
using GALVENO.StructModel;
using GALVENO.StructModel.Structure;
using CI.StructuralElements;
using CI.Math;
using GALVENO.StructModel.Loading;
using CI.Loading;
using CI.Geometry2D;
using GALVENO.Results.Checks;
using GALVENO.Results;
using GALVENO.Analysis;
using CI.MaterialBasis.Interactions;
using CI.ReinforcedSection.Interface;
using CI.ReinforcedSection;
using GALVENO.Concrete.ReinforcedSection;
//
using GALVENO.StructModel.Extensions;
using GALVENO.Services.NonConformity;
using GALVENO.Services.Concrete;
using CI.CheckResultStorage;
using GALVENO.Services.Concrete.ServicePoint;
using GALVENO.Services.Concrete.SectionModel;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.Services.CheckResults;
using GALVENO.Services.MemberData.Concrete;
using CI.CalcServices.Servises.ConcSectionCalcService;
using GALVENO.Services.Concrete.ServiceOne.Results;
using GALVENO.Services.Concrete.ServicePoint.Results;
using GALVENO.Services.Concrete.ServicePoint.Calculations;
using CI.CalcServices.Servises.ConcSectionCalcService.SIA;
using CI.CalcServices.Servises.ConcSectionCalcService.Ec2;
using GALVENO.Services.Setup;




namespace SyneLin.Services.Concrete.ServiceOne
{
	/// <summary>
	/// Class to run concrete service measured value
	/// </summary>
	[Guid("86B74A81-7A99-4B3B-8161-E0D0C8425E61")]
    public partial class OverallCheck
    {
        /// <summary>
        /// Fixed key for this service's results in the check result storage. Every lookup and
        /// removal below uses it, so results stored under any other key would not be found by these
        /// lookups.
        /// </summary>
        private static readonly Guid ResOverAllGUID = new Guid("5bbfb9cc-185b-45b2-ba24-960e1fc57d38");
        /// <summary>
        /// Shared by every step of a run: it supplies the check items, the stored results, the
        /// result providers, the section builder and the country code.
        /// </summary>
        protected IServiceInputParam serviceInputParam;

        /// <summary>
        /// provider
        /// </summary>
        protected ISystemLengthProvider systemLengthProvider;
        
        /// <summary>
        /// status
        /// </summary>
        protected ICalculationStatus calculationStatus;
   
        /// <summary>
        /// Delegete funct to run method to recive progress from server in percent
        /// </summary>
        public Action<double, string> ProgressAction = null;

        /// <summary>
        /// .ctor of OverallCheck
        /// </summary>
        /// <param name="serviceInputParam">input param for service</param>
        /// <param name="calculationStatus">status</param>
        public OverallCheck(IServiceInputParam serviceInputParam, ICalculationStatus calculationStatus, ISystemLengthProvider systemLengthProvider)
        {
            this.serviceInputParam = serviceInputParam;
            this.systemLengthProvider = systemLengthProvider;
            this.calculationStatus = calculationStatus;
        }

        /// <summary>
        /// Get Overall Check calculator of columns instance
        /// </summary>
        /// <param name="serviceInputParam">input param for service</param>
        /// <param name="progressAction">delegate for serice progress</param>
        /// <returns></returns>
        public static IOverallCheckColumns GetColumnsCalculator(IServiceInputParam serviceInputParam, Action<double, string> progressAction)
        {
            // Stays null for any country code other than ECEN or CHSIA, and that null is what the
            // method returns.
            IOverallCheckColumns overallCheckColumns = null;
            switch (serviceInputParam.GetServiceInputParamContainer().CountryCode)
            {
                case CountryCode.ECEN:
                    OverallCheckColumnsEc2 sOverallCheckColumnsEc2 = new OverallCheckColumnsEc2(serviceInputParam);
                    // The load case diagram is prepared before the calculator is returned, so
                    // callers receive it ready to use, with preparation progress sent through
                    // progressAction.
                    sOverallCheckColumnsEc2.PrepareLoadCasesDiagram(progressAction);
                    overallCheckColumns = sOverallCheckColumnsEc2;
                    break;

                case CountryCode.CHSIA:
                    OverallCheckColumnsSIA sOverallCheckColumnsSIA = new OverallCheckColumnsSIA(serviceInputParam);
                    sOverallCheckColumnsSIA.PrepareLoadCasesDiagram(progressAction);
                    overallCheckColumns = sOverallCheckColumnsSIA;
                    break;
            }

            return overallCheckColumns;
        }

        /// <summary>
        /// Start process
        /// </summary>
        public virtual void Run()
        {
            // Result classes must exist before Calculate runs, because Calculate returns at once
            // when no MeasuredSection1DZone result class is registered.
            PrepareCheckResultClasses(this.serviceInputParam);
            Calculate();
        }

        #region methods

        /// <summary>
        /// Calculate
        /// </summary>
        private void Calculate()
        {
            if (ProgressAction != null)
            {
                ProgressAction(0, Resource.serviceNameOverAllCheck);
            }

            // If no result class for measured 1D zones is registered, nothing is computed and the
            // check item list is left untouched.
            IResultClassProviderDictionary memberResProviderAll = serviceInputParam.GetServiceInputParamContainer().ResultProviders.GetCheckResultProviderDictionary();
            IResultClass resultClass = null;
            memberResProviderAll.ResultClasses.TryGetValue(TypeResultsClass.MeasuredSection1DZone, out resultClass);
            if (resultClass == null) return;

            // The original list is kept in checkItemsPrep and the service gets an empty list. Only
            // members that need recalculation are added back, so the section builder sees just
            // those. The original list is restored before each return that follows and before the
            // handled exceptions are rethrown.
            IList<IModelItem> checkItemsPrep = serviceInputParam.GetCheckItems();
            serviceInputParam.SetCheckItems(new List<IModelItem>());

            // The foreach casts each item to a compound member. Null items pass the cast and are
            // skipped below, as are compounds that have no elements.
            foreach (ICompoundCheckMember1D compoundMember in checkItemsPrep)
            {
                if (compoundMember == null || compoundMember.Elements.Count == 0)
                {
                    continue;
                }

                // A result stored for the compound as a whole is checked first. Per-member results
                // are looked at only when no compound-level key exists.
                ICheckResult1DKey resultKey = serviceInputParam.GetCheckResults().GetResult(ResOverAllGUID, compoundMember, resultClass);
                if (resultKey != null)
                {
                    // A key is valid only when it holds at least one result and every result is a
                    // ResultOverallCheck with a non-null Result. For example, a key with two
                    // results whose second Result is null is invalid, so it is removed and the
                    // compound is queued again.
                    bool isValid = resultKey.Results.Count != 0;
                    foreach (IResultCheckBase res in resultKey.Results)
                    {
                        ResultOverallCheck resOverall = res as ResultOverallCheck;
                        if (resOverall == null || resOverall.Result == null)
                        {
                            isValid = false;
                            break;
                        }
                    }

                    if (!isValid)
                    {
                        serviceInputParam.GetCheckResults().Remove(resultKey);
                        serviceInputParam.GetCheckItems().Add(compoundMember);
                    }
                }
                else
                {
                    // The counter starts at the member count and drops by one for each member with
                    // a complete result. Members with no key are skipped and so keep it above
                    // zero. An incomplete member forces it to 1 and ends the loop. Example: with
                    // three members, two complete and one without a key, the count ends at 1 and
                    // the compound is recomputed. With all three complete it ends at 0 and the
                    // compound is skipped.
                    int notValidCount = compoundMember.Members.Count();
                    foreach (IModelItem memberItem in compoundMember.Members)
                    {
                        ICheckResult1DKey memberKey = serviceInputParam.GetCheckResults().GetResult(ResOverAllGUID, memberItem, resultClass);
                        if (memberKey == null)
                        {
                            continue;
                        }

                        bool isValid = memberKey.Results.Count != 0;
                        foreach (IResultCheckBase res in memberKey.Results)
                        {
                            ResultOverallCheck resOverall = res as ResultOverallCheck;
                            if (resOverall == null || resOverall.Result == null)
                            {
                                isValid = false;
                                break;
                            }
                        }

                        if (isValid)
                        {
                            notValidCount--;
                        }
                        else
                        {
                            notValidCount = 1;
                            break;
                        }
                    }

                    if (notValidCount != 0)
                    {
                        // Every existing member key is removed before the compound is queued
                        // again, so old partial results do not sit next to the new compound
                        // result.
                        foreach (IModelItem memberItem in compoundMember.Members)
                        {
                            ICheckResult1DKey memberKey = serviceInputParam.GetCheckResults().GetResult(ResOverAllGUID, memberItem, resultClass);
                            if (memberKey != null)
                            {
                                serviceInputParam.GetCheckResults().Remove(memberKey);
                            }
                        }

                        serviceInputParam.GetCheckItems().Add(compoundMember);
                    }
                }
            }

            // When nothing needs recalculating, the original list is restored and progress jumps
            // straight to finished.
            if (serviceInputParam.GetCheckItems().Count == 0)
            {
                serviceInputParam.SetCheckItems(checkItemsPrep);
                if (ProgressAction != null)
                {
                    ProgressAction(1, Resource.serviceNameFinalizing);
                }
                return;
            }

            // The position map is filled by the section builder and is later handed to
            // CalculateFinished to place the results.
            CheckPositionMap checkPosCache = new CheckPositionMap();
            SectionBuilderParam sectionBuildParam = new SectionBuilderParam();            
            sectionBuildParam.AnchorageZonesExtractorService = null;
            sectionBuildParam.RCSSectionDefinitionProvider = systemLengthProvider;
            // Progress and cancellation stay null while the column calculator is prepared. They
            // are attached only just before the build and cleared again in the finally block.
            sectionBuildParam.ProgressAction = null;
            sectionBuildParam.CancellationTokenSource = null;
            sectionBuildParam.RCSExportCheckReportData = null;
            // The current export strategy is saved and switched to None for the section build. The
            // finally block below restores it whether the build succeeds or throws.
            RCSExportStrategy exportRcsFullGraphTemp = serviceInputParam.GetRCSExportStrategy();
            serviceInputParam.SetRCSExportStrategy(RCSExportStrategy.None);

            if (ProgressAction != null)
            {
                ProgressAction(0.1, Resource.serviceNamePrepare);
            }

            IOverallCheckColumns overallCheckColumns = null;
            // Column checks are prepared only when at least one queued compound reports the Column
            // member type. Otherwise overallCheckColumns stays null, and that null is passed on to
            // CalculateFinished.
            bool hasColumn = serviceInputParam.GetCheckItems().Any(x => (x as ICompoundCheckMember1D)?.GetMemberType() == Member1DType.Column);
            if (hasColumn)
            {
                overallCheckColumns = GetColumnsCalculator();
                overallCheckColumns.PrepareToPosition(sectionBuildParam, 1.0, false);
                // The same columns calculator also serves as the compression check provider used
                // by the section builder.
                sectionBuildParam.CompressionCheckProvider = overallCheckColumns;
            }

            Action<double, string> progr = (double d, string msg) =>
            {
                if (ProgressAction != null)
                {
                    // Maps the builder's own progress d, from 0 to 1, into the 0.1 to 0.2 band.
                    // For example, d = 0.5 gives 0.15. The builder's message is replaced by the
                    // preparation text.
                    double cd = 0.1 + 0.1 * d;
                    ProgressAction(cd, Resource.serviceNamePrepare);
                }
            };

            sectionBuildParam.ProgressAction = progr;
            sectionBuildParam.CancellationTokenSource = calculationStatus.CancellationTokenSource;            

            SingleCheckProject rcsProject = null;
            try
            {
                // The as cast yields null when the builder returns anything other than a
                // SingleCheckProject. That case is handled after the try block.
                rcsProject = serviceInputParam.SectionBuilder(sectionBuildParam, checkPosCache) as SingleCheckProject;

            if (ProgressAction != null)
            {
                ProgressAction(0.2, Resource.serviceNamePrepare);
            }
            }
            catch
            {
                // On a build failure the original check items are restored before rethrowing. The
                // export strategy is restored by the finally block.
                serviceInputParam.SetCheckItems(checkItemsPrep);
                throw;
            }
            finally
            {
                // The delegate and token are detached so the builder parameter holds no reference
                // to this run's progress or cancellation after the build.
                sectionBuildParam.ProgressAction = null;
                sectionBuildParam.CancellationTokenSource = null;
                serviceInputParam.SetRCSExportStrategy(exportRcsFullGraphTemp);
            }

            // A null project ends the run here. The export strategy has already been restored
            // above, and the check items are put back before returning.
            if (rcsProject == null)
            {
                serviceInputParam.SetCheckItems(checkItemsPrep);
                return;
            }
            
            ReinforcedSectModelCache modelCache = new ReinforcedSectModelCache();
            // The model creator factory is chosen by the same country code switch, and it returns
            // null for other codes.
            ReinforcedSectModelFactory modelFactory = new ReinforcedSectModelFactory(GetModelCreatorFactory(serviceInputParam, rcsProject.CalculationSetup), modelCache);

            CalculatorManager calculatorManager = new CalculatorManager(rcsProject.CalculationSetup, rcsProject.SteelCodeFactory, rcsProject.SteelMemberProvider, modelFactory);

            // Only the first element storage of the single-check section container is checked.
            SectionSelection checkSection = new SectionSelection(rcsProject.Model.GetContainer<ISingleCheckSection>().ElementsStorage.First(), null);
            calculationStatus.Initialize(0);
            // The step count is the number of check sections. CalculationChanged divides by it to
            // place each step within the 0.2 to 1.0 band.
            calculationStatus.SetNumStep(checkSection.GetNumCheckSection());
            (calculationStatus as CalulationStatusImpl).Changed += CalculationChanged;

            try
            {
                // Wait blocks until the asynchronous check finishes. Exceptions raised by the task
                // reach the catch wrapped in an AggregateException.
                GetCalculationController(serviceInputParam).Check(calculationStatus, calculatorManager, checkSection, rcsProject.ProcessOptions).Wait();
            }
            catch
            {
                // On a calculation failure the original check items are restored before
                // rethrowing. The handler is still detached by the finally block.
                serviceInputParam.SetCheckItems(checkItemsPrep);
                throw;
            }
            finally
            {
                (calculationStatus as CalulationStatusImpl).Changed -= CalculationChanged;
                CancellationToken token = calculationStatus.CancellationTokenSource.Token;
                // Cancellation is raised only after the handler has been detached. When the user
                // cancelled, the check items are restored and the exception skips result processing.
                if (token.IsCancellationRequested)
                {
                    serviceInputParam.SetCheckItems(checkItemsPrep);
                }
                // If a calculation exception is already propagating, a cancellation exception
                // thrown here takes its place.
                token.ThrowIfCancellationRequested();
            }

            // Only the first command-line argument that starts with the result file parameter,
            // compared case-insensitively, is used. When none matches, Find returns null and no
            // message is sent.
            string resultFileInfo = Array.Find<string>(Environment.GetCommandLineArgs(), s => s.StartsWith(Resource.parResultFile, StringComparison.InvariantCultureIgnoreCase));
            if (!string.IsNullOrEmpty(resultFileInfo))
                rcsProject.Message(modelFactory, resultFileInfo.Substring(8) + "start=");

            // Stores the results under the same key and result class used for the validity checks
            // above. The return value records whether the user cancelled during finishing.
            bool userCancelRun = CalculateFinished(ResOverAllGUID, serviceInputParam, resultClass, rcsProject, checkPosCache, overallCheckColumns, modelFactory, null);

            IContainer<ISingleCheckSection> singleCheckSectionContainer = rcsProject.Model.GetContainer<ISingleCheckSection>();
            // Both containers are renewed and then have auto-refresh switched off. Section proxies
            // renew their section references first, so the container renewal works with current
            // references.
            singleCheckSectionContainer.RenewContainer();
            singleCheckSectionContainer.AutoRefresh = false;

            IContainer<IReinforcedSection> section = rcsProject.Model.GetContainer<IReinforcedSection>();

            foreach (ReinfSectionProxy item in section.ElementsStorage.First().OfType<ReinfSectionProxy>())
            {
                item.RenewSectionRef();
            }

            section.RenewContainer();
            section.AutoRefresh = false;

            // The original list, including members that were skipped as already complete, is given
            // back to the service.
            serviceInputParam.SetCheckItems(checkItemsPrep);

            if (ProgressAction != null)
            {
                ProgressAction(1, Resource.serviceNameFinalizing);
            }

            // Stored results are cancelled only after progress has been reported as finished.
            if (userCancelRun)
                serviceInputParam.GetCheckResults().Cancel();
        }


     

        /// <summary>
        /// Method to provide cross section results provider settings
        /// </summary>
        /// <param name="rcsProject">checked RC section project</param>
        /// <param name="sect">cross section position on element</param>
        /// <param name="extr">extreme on cross section</param>
        /// <param name="memberData">memberData</param>
        /// <returns></returns>
        protected virtual ResultProviderSettings GetResultProviderSettings(SingleCheckProject rcsProject, SingleCheckSectionPosition sect, ISectionExtremeBase extr, IConcreteMemberData memberData)
        {
            // The staged flag comes from the section type and the positive-only flag from the
            // extreme. Derived classes can override this method to supply different settings.
            return new ResultProviderSettings(memberData.GeometryCSys2(),
                                           rcsProject.SteelMemberProvider,
                                           rcsProject.SteelCodeFactory,
                                           memberData.GetZonesDesignInSect(),
                                           sect.Section is IStagedSection,
                                           extr.Extreme.IsPositiveOnly,
                                           false,
                                           false
                                           );
        }

        /// <summary>
        /// Method to provide check results
        /// </summary>
        /// <param name="absPos">position on element</param>
        /// <param name="resOverall">result</param>
        /// <param name="importIssues">issues</param>
        /// <param name="location">loacaton</param>
        /// <param name="idStage">construction stage</param>
        /// <param name="addResult">additional result</param>
        /// <returns></returns>
        protected virtual ResultOverallCheck GetResult(double absPos, IResultCheckBase resOverall, INonConformityIssues importIssues, SectionLocation location, int idStage, IResultCheckBase addResult)
        {
            // The base implementation ignores addResult. Derived classes can override this method
            // to use it.
            return new ResultOverallCheck(absPos, resOverall, importIssues, location, idStage);
        }

        /// <summary>
        /// method to get csolumns calculator
        /// </summary>
        /// <returns></returns>
        private IOverallCheckColumns GetColumnsCalculator()
        {
            // Passes this instance's ProgressAction, so column preparation reports through the
            // same delegate as the rest of the run.
            return GetColumnsCalculator(serviceInputParam, ProgressAction);
        }

        /// <summary>
        /// method to prepare check result classes if CIS file contains results
        /// </summary>
        /// <param name="serviceInputParam">service input param</param>
        private void PrepareCheckResultClasses(IServiceInputParam serviceInputParam)
        {
            // The session id is taken from the "ModelOrigin" container provider only when it is a
            // StructuralModelOrigin whose Data is WSStructModelGeneratorData. In any other case an
            // empty string is passed on.
            var containerProviders = serviceInputParam.GetServiceInputParamContainer().Container.ContainerProviders;
            object obj = null;
            bool success = containerProviders.TryGetValue("ModelOrigin", out obj);
            var origin = obj as StructuralModelOrigin;
            string guid = string.Empty;
            if (origin != null)
            {
                var data = origin.Data as WSStructModelGeneratorData;
                if (data != null)
                    guid = data.SessionId;
            }
            serviceInputParam.PrepareCheckResultClasses(false, guid);
        }

        /// <summary>
        /// Method to provide model creator factory
        /// </summary>
        /// <param name="serviceInputParam"></param>
        /// <param name="calculationSetup"></param>
        /// <returns></returns>
        private IModelCreatorFactory GetModelCreatorFactory(IServiceInputParam serviceInputParam, ICalculationSetup calculationSetup)
        {
            // Returns null for any country code other than ECEN or CHSIA.
            switch (serviceInputParam.GetServiceInputParamContainer().CountryCode)
            {
                case CountryCode.ECEN:
                    return new ModelCreatorFactoryEc2(calculationSetup);

                case CountryCode.CHSIA:
                    return new ModelCreatorFactorySia(calculationSetup);
            }
            return null;
        }

        /// <summary>
        /// Method to provide calculation service depends on code.
        /// </summary>
        /// <param name="serviceInputParam">service input param</param>
        /// <returns></returns>
        private IConcSectionCalcService GetCalculationController(IServiceInputParam serviceInputParam)
        {
            // Uses the same country code switch as the model factory, so the calculation service
            // and the models always follow the same code. Returns null for other codes.
            switch (serviceInputParam.GetServiceInputParamContainer().CountryCode)
            {
                case CountryCode.ECEN:
                    return new ConcSectionCalcServiceEc2();

                case CountryCode.CHSIA:
                    return new ConcSectionCalcServiceSIA();
            }
            return null;
        }

        /// <summary>
        /// method to be attached to the status to get changes
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="statusWhenOccured"></param>
        /// <param name="status"></param>
        /// <param name="calculatedItem"></param>
        private void CalculationChanged(object sender, CalculationStatus statusWhenOccured, ICalculationStatus status, object calculatedItem)
        {
            if (ProgressAction != null)
            {
                double complete = 1.0;
                // Progress is 0.2 plus 0.8 times Step divided by NumStep. For example, step 5 of
                // 20 gives 0.4. When NumStep is zero the division is skipped and 1.0 is reported.
                if (status.NumStep > 0)
                {
                    complete = 0.2 + 0.8 * ((double)status.Step / (double)status.NumStep);
                }
                ProgressAction(complete, Resource.serviceNameCalculation);
            }
        }




        #endregion
        #region static methods

        /// <summary>
        /// Gets reinforced section instance to check
        /// </summary>
        /// <param name="section">section position</param>
        /// <param name="modelFactory">model factory</param>
        /// <param name="result">result can be null</param>
        /// <returns></returns>
        internal static IMatDiagramConcreteParam GetMatDiagramConcreteParam(ISingleCheckSection section, IReinforcedSectModelFactory modelFactory, IResultCheckBase result)
        {
            // Returns null unless the section is an ISectionExtremeBase whose section base carries
            // IConcreteMemberData.
            if (section != null)
            {
                if (section is ISectionExtremeBase)
                {
                    var extreme = section as ISectionExtremeBase;
                    var memberData = ((IMemberAttributes)extreme.SectionBase).GetAttribute<IConcreteMemberData>();
                    if (memberData != null)
                    {
                        if (section is IStagedSection ismtd)
                        {
                            if (result is IResOneCombiBase rr)
                            {
                                var stageID = rr.StageID();
                                var realSectionStateId = rr.RealSectionState();
                            }
                            // Staged sections pass the loads found in the check section, together
                            // with a null history component.
                            var loadsInSection = extreme.GetLoadsInSectionFromCheckSection();

                            IHistoryComponentInitial historyComponent = null;

                            return memberData.GetMatDiagramConcreteParam(extreme.CheckMember, extreme.Position, extreme.Section as ISectionBase, historyComponent, loadsInSection as ILoadsInSection, 0, 0, TypeOfAnchorageZoneData.None);
                        }

                        // Non-staged sections pass no history and no loads. The zero arguments and
                        // the None anchorage type match the staged call.
                        return memberData.GetMatDiagramConcreteParam(extreme.CheckMember, extreme.Position, extreme.Section as ISectionBase, null, null, 0, 0, TypeOfAnchorageZoneData.None);
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the actual LCS rotation from the section's presentation attribute, or 0 when no
        /// such attribute is present.
        /// </summary>
        private static double SelectedSingleCheckSectionLcsRotation(ISingleCheckSection selectedCheckSection)
        {
            var attr = (selectedCheckSection as IMemberAttributes).GetAttribute<IPresentationAttribute>();

            if (attr != null)
            {
                return attr.ActualLCSRotation;
            }
            return 0;
        }
        #endregion
    }
}
