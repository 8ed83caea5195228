/*
 * Adds three groups of features to the tendon designer view model. The first writes the tendon
 * geometry of the current design member to a tab-separated text file. The second writes HTML
 * protocol files into an output folder and opens them in an embedded browser view. The third runs
 * a deflection calculation for the current member on a background task and then rebuilds the
 * deflection ribbon tab. In the deflection run, the command's can-execute check gates the action,
 * the load combinations are prepared first, the calculation runs on a worker thread, and the
 * tendon check and view refresh are dispatched back to the UI thread whether the run completes, is
 * cancelled or fails.
 */
using CI.Common;
using CI.Common.CheckMember;
using CI.Common.CalculationControl;
using CI.DataModel;
using CI.Geometry;
using CI.Geometry2D;
using GALVENO.Graph2D;
using GALVENO.Prestress.TendonDesignerProject;
using GALVENO.Prestress.TendonDesignerProject.Calculation;
using CI.ProjectData;
using GALVENO.Reinforcement;
using GALVENO.ReinfSectPresenter;
using GALVENO.Services.MemberData.Concrete;
using GALVENO.Services.NonConformity.Concrete;
using GALVENO.Services.Prestress;
using GALVENO.Services.Presentation.ShapeCheckData;
using GALVENO.Services.Setup.Concrete.Ec2;
using GALVENO.ServiceTypes.CalculationControl;
using GALVENO.UI.Common;
using GALVENO.UI.Services.Prestress.Settings;
using GALVENO.UI.Services.Prestress.ToolBar.Ribbon;
using GALVENO.UI.Services.Prestress.ToolBar.Ribbon.Common;
using GALVENO.Services.Common;
using GALVENO.Services.Common.ServiceOne;
using GALVENO.StructModel;
using GALVENO.StructModel.EN;
using GALVENO.StructModel.Loading;
using GALVENO.StructModel.Structure;
using GALVENO.ConcServicePresentation.Protocol;
using Fluent;
using SyneLin.Common;
using SyneLin.Controls.Html;
using SyneLin.Services.Concrete.ServiceOne;
using PrideZa.License.Seat;
using PrideZa.License.Tools;
using Prism.Commands;
using Prism.Regions;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shell;
using System.Windows.Threading;
using GALVENO.UI.Services.Prestress.Protocol;
using GALVENO.Services.CheckResults;
using SyneLin.TemplateFileManager;
using GALVENO.UI.Common.HtmlProtocol;
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using GALVENO.Results;
using CI.Geometry3D;
using GALVENO.Concrete.ConcreteSetup.NonConformity;


namespace GALVENO.UI.Services.Prestress
{
    using StructModel = GALVENO.StructModel;
    public partial class TendonDesignerViewModel : NotifyPropertyChangedImpl, IServiceViewModel
    {
        #region Export to TXT

        /// <summary>
        /// Writes nothing but an empty file when there is no design member or it has no tendons.
        /// Otherwise it writes three header lines: how X is measured, how Y is measured, and how Z
        /// is measured. Then it writes one block of X, Y and Z rows per tendon, using the
        /// presentation settings for the grid spacing and the reference edge.
        /// </summary>
        private void SaveToTXT(string fileName)
        {
            using (StreamWriter file = new StreamWriter(fileName))
            {
                IPrestressedAttribute attr = (ActualDesignMember == null) ? null : PrestressedDesignMemberTools.GetPrestressedAttribute(null, ActualDesignMember, false);
                if (attr != null && attr.Tendons != null && attr.Tendons.Count > 0)
                {
                    TendonPresentationSettings ts = GetTendonPresentationSettings(PresentationSettings);
                    // A zero grid spacing is replaced by 1.0 so the point sampling always gets a
                    // positive step.
                    double distX = ts.TendonDimGridDistX.IsZero() ? 1.0 : ts.TendonDimGridDistX;
                    double localDir = GetLocalScale(ActualDesignMember);
                    string dist = (ts.TendonDimPositionXFrom == PositionXFrom.DesignMember) ? Properties.Resources.DistXFromDM : Properties.Resources.DistXFromTendon;
                    file.WriteLine(dist);

                    dist = string.Format(Properties.Resources.PosTendonCentreExpl, "Y");
                    // For X or Xr the positions are measured from the tendon centre, so the centre
                    // explanation stays. Any other reference is an edge: Top and Front measure in
                    // the +Y direction, and every other edge measures in -Y.
                    if (ts.TendonDimGridXVertDist != StructModel.Structure.VerticalDistanceFrom.X && ts.TendonDimGridXVertDist != StructModel.Structure.VerticalDistanceFrom.Xr)
                    {
                        string sign = (ts.TendonDimGridXVertDist == StructModel.Structure.VerticalDistanceFrom.Top || ts.TendonDimGridXVertDist == StructModel.Structure.VerticalDistanceFrom.Front) ? "+Y" : "-Y";
                        dist = string.Format(Properties.Resources.PosTendonEdgeExpl, "Y", sign);
                    }
                    file.WriteLine(dist);

                    // The Z header depends on what the vertical position refers to. It is the
                    // tendon centre in the first branch and the spacer bar in the else branch.
                    // Within each branch the centre/edge and sign choice uses the same rule as for
                    // Y.
                    if (ts.TendonVerticalPositionRelatedTo == TendonOnXBeamDistRelatedTo.TendonCenter)
                    {
                        dist = string.Format(Properties.Resources.PosTendonCentreExpl, "Z");
                        if (ts.TendonDimGridXVertDist != StructModel.Structure.VerticalDistanceFrom.X && ts.TendonDimGridXVertDist != StructModel.Structure.VerticalDistanceFrom.Xr)
                        {
                            string sign = (ts.TendonDimGridXVertDist == StructModel.Structure.VerticalDistanceFrom.Top || ts.TendonDimGridXVertDist == StructModel.Structure.VerticalDistanceFrom.Front) ? "+Z" : "-Z";
                            dist = string.Format(Properties.Resources.PosTendonEdgeExpl, "Z", sign);
                        }
                    }
                    else
                    {
                        dist = string.Format(Properties.Resources.PosSpacerBarCentreExpl, "Z");
                        if (ts.TendonDimGridXVertDist != StructModel.Structure.VerticalDistanceFrom.X && ts.TendonDimGridXVertDist != StructModel.Structure.VerticalDistanceFrom.Xr)
                        {
                            string sign = (ts.TendonDimGridXVertDist == StructModel.Structure.VerticalDistanceFrom.Top || ts.TendonDimGridXVertDist == StructModel.Structure.VerticalDistanceFrom.Front) ? "+Z" : "-Z";
                            dist = string.Format(Properties.Resources.PosSpacerBarEdgeExpl, "Z", sign);
                        }
                    }
                    file.WriteLine(dist);

                    // Tendons are written from the last one in the list to the first. Each block
                    // is preceded by an extra newline, so blocks are separated by blank lines.
                    for (int i = attr.Tendons.Count - 1; i >= 0; i--)
                    {
                        file.WriteLine("\n");
                        GALVENO.StructModel.Structure.ITendon tendon = attr.Tendons[i];
                        // The Z projection's points carry the vertical coordinate in their Y. The
                        // Y projection's points give X and the horizontal Y.
                        IList<System.Windows.Point> tendonPoints2 = TendonOperation.GetTendonPositionYZByX(ActualDesignMember, tendon, Projection2D.TD_YZ_Z, ts.TendonDimPositionXFrom,
                            ts.TendonDimGridXVertDist, distX, localDir, ts.TendonVerticalPositionRelatedTo, ts.GridBarDiameter);
                        IList<System.Windows.Point> tendonPoints1 = TendonOperation.GetTendonPositionYZByX(ActualDesignMember, tendon, Projection2D.TD_YZ_Y, ts.TendonDimPositionXFrom,
                            ts.TendonDimGridXVertDist, distX, localDir, ts.TendonVerticalPositionRelatedTo, ts.GridBarDiameter);
                        // A tendon is skipped without output when either projection returns null
                        // or the two lists differ in length, because rows are paired by index.
                        if (tendonPoints2 != null && tendonPoints1 != null && tendonPoints2.Count == tendonPoints1.Count)
                        {
                            dist = string.Format("{0}: {1}", Properties.Resources.Tendon, tendon.Name);
                            file.WriteLine(dist);
                            dist = string.Format("X\tY\tZ");
                            file.WriteLine(dist);

                            // tendon points
                            for (int j = 0; j < tendonPoints2.Count; j++)
                            {
                                file.WriteLine(string.Format("{0:0.0000}\t{1:0.0000}\t{2:0.0000}", tendonPoints1.ElementAt(j).X, tendonPoints1.ElementAt(j).Y, tendonPoints2.ElementAt(j).Y));
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns -1.0 when the cosine of the cross-section rotation of the first element of the
        /// first member is negative, otherwise 1.0. A member without a presentation attribute also
        /// gets 1.0. The rotation goes to Math.Cos, so it is taken as radians: PI gives cos -1 and
        /// returns -1.0, while PI/2 gives a tiny positive cosine and returns 1.0.
        /// </summary>
        private double GetLocalScale(CI.Common.CheckMember.IDesignMember actualDesignMember)
        {
            // local coordinate determination
            IPresentationAttribute mem1D = ((actualDesignMember.Members[0] as IMember1D).Elements1D[0] as IMemberAttributes).GetAttribute<IPresentationAttribute>();
            if (mem1D != null && Math.Sign(Math.Cos(mem1D.CssRotation)) < 0)
            {
                return -1.0;
            }
            return 1.0;
        }

        #region PROTOCOL

        /// <summary>
        /// Creates the folder on the first call, under the system temp path in a SyneLin subfolder
        /// with a new GUID name, and stores it in tmpPath. Later calls return the stored path
        /// without checking that the folder still exists.
        /// </summary>
        public string GetTmpDir()
        {
            if (string.IsNullOrEmpty(tmpPath))
            {
                tmpPath = Path.Combine(Path.GetTempPath(), "SyneLin", Guid.NewGuid().ToString());
                if (!Directory.Exists(tmpPath))
                    Directory.CreateDirectory(tmpPath);
            }
            return tmpPath;
        }

        /// <summary>
        /// Writes a page with an empty body to Td.html in outputDir, after
        /// ProtocolHelpersCs.CopyFiles has run for that folder, and navigates the view to it. Any
        /// exception while copying, writing or navigating is swallowed, so the view then keeps
        /// whatever it showed before.
        /// </summary>
        public static void EmptyHtmlDocument(HtmlControlIE requiredView, string outputDir)
        {
            StringBuilder stringBuilder = new StringBuilder();
            stringBuilder.Append(ProtocolHelpersCs.WriteBeginHtml());
            stringBuilder.AppendLine("<body>");
            stringBuilder.AppendLine("</body>");
            stringBuilder.Append(ProtocolHelpersCs.WriteEndHtml());

            try
            {
                string fileName = outputDir + "\\Td.html";
                ProtocolHelpersCs.CopyFiles(outputDir, false);
                File.WriteAllText(fileName, stringBuilder.ToString());
                stringBuilder.Clear();
                requiredView.Navigate(fileName);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Opens a protocol document that EndGenerateHtmlDocument must later close with the same
        /// builder and the same content flag. A null builder is ignored.
        /// </summary>
        public static void StartGenerateHtmlDocument(StringBuilder stringBuilder, bool content = false)
        {
            if (stringBuilder == null)
            {
                return;
            }

            stringBuilder.Append(ProtocolHelpersCs.WriteBeginHtml());
            stringBuilder.Append(ProtocolHelpersCs.WriteHead("Idea TD", Thread.CurrentThread.CurrentUICulture, null));
            stringBuilder.AppendLine("<body>");
            if(content)
            {
                // With content enabled, a table-of-contents placeholder and a page break come
                // before the body. EndGenerateHtmlDocument later fills them in from the finished
                // document.
                CalcProtocolBuilder.CreateEmptyTableOfContent(stringBuilder);
                stringBuilder.Append("<div style=\"page-break-after: always;\"/>");
            }
        }

        /// <summary>
        /// Closes the document started by StartGenerateHtmlDocument, writes it to Td.html in
        /// outputDir and shows it in the view. The builder is cleared after a successful write, so
        /// its text cannot be reused afterwards. Write and navigation errors are swallowed, as in
        /// EmptyHtmlDocument.
        /// </summary>
        public static void EndGenerateHtmlDocument(StringBuilder stringBuilder, HtmlControlIE requiredView, string outputDir, IProjectData projectData, bool content = false)
        {
            if (stringBuilder == null)
            {
                return;
            }

            stringBuilder.AppendLine("</body>");
            stringBuilder.Append(ProtocolHelpersCs.WriteEndHtml());

            if(content)
            {
                // The table of contents can only be built from the complete document, so the HTML
                // is closed first. The builder is then refilled with a new head, the project
                // header and footer, and the body extracted from the result.
                string contentHtml = WsReportAssembler.CreateTableOfContent(stringBuilder);
                stringBuilder.Clear();
                stringBuilder.Append(ProtocolHelpersCs.WriteBeginHtml());
                stringBuilder.Append(ProtocolHelpersCs.WriteHead("Idea TD", Thread.CurrentThread.CurrentUICulture, null));
                stringBuilder.AppendLine("<body>");
                CalcProtocolBuilder.CreateHeaderFooter(stringBuilder, projectData);
                stringBuilder.Append(HtmlHelpers.GetHtmlBodyFromText(contentHtml));
                CalcProtocolBuilder.FinishHeaderFooter(stringBuilder);
                stringBuilder.AppendLine("</body>");
                stringBuilder.Append(ProtocolHelpersCs.WriteEndHtml());
            }

            try
            {
                string fileName = outputDir + "\\Td.html";
                ProtocolHelpersCs.CopyFiles(outputDir, false);
                File.WriteAllText(fileName, stringBuilder.ToString());
                stringBuilder.Clear();
                requiredView.Navigate(fileName);
            }
            catch
            {
            }
        }
        #endregion

        #endregion

        #region Deflection
        /// <summary>
        /// Runs when the command parameter is "RunActual". It can execute only for that parameter,
        /// and only when all FEM results exist and the actual design member is valid for the check.
        /// </summary>
        public DelegateCommand<object> DeflectionCommand { get; set; }
        /// <summary>
        /// Must run before the command is bound, because DeflectionCommand stays null until then.
        /// </summary>
        private void DeflectionConstructor()
        {
            DeflectionCommand = new DelegateCommand<object>(DeflectionAction, CanDeflectionAction);
        }

        /// <summary>
        /// Turns on the SLS beam deflection check in the member's calculation setup before the
        /// plugin task is activated. This makes the calculation of additional configurations
        /// include deflections. Without a current design member or concrete member data, only the
        /// activation happens.
        /// </summary>
        internal void ActivateDeflectionTask()
        {
            // force activation of calculation of additional configurations !!!!
            if (DesignMembers != null && DesignMembers.ActualDesignMember != null)
            {
                IConcreteMemberData cmdata = DesignMembers.ActualDesignMember.ConcreteMemberData;
                if (cmdata != null)
                {
                    cmdata.GetCalculationSetup().SLSBeamDeflectionCheck = DeflectionCheckType.Enabled;
                }
            }

            ActivatePluginTask(deflectionTask);
        }

        internal void DeactivateDeflectionTask()
        {
            DeactivatePluginTask();
        }

        /// <summary>
        /// The parameter array is not read; the call only activates the deflection task.
        /// </summary>
        private void DoDeflection(object[] p)
        {
            ActivateDeflectionTask();
        }

        /// <summary>
        /// The command's can-execute check returns false for null, so under the command this is
        /// only reached with a non-null parameter. Any value other than "RunActual" does nothing.
        /// </summary>
        private void DeflectionAction(object obj)
        {
            if (obj.ToString() == "RunActual")
            {
                if (this.DesignMembers != null && this.DesignMembers.ActualDesignMember != null)
                {
                    // The calculation works on a proxy over the project's structural model and
                    // container storage rather than on the model passed to the scene.
                    StructuralModelProxy sceneStructModelProxy = new StructuralModelProxy(
                        new GALVENO.Concrete.SingleCheckProject.RcsContainerStorageProxy(Project.StructuralModel.ContainerStorage, false, false), Project.StructuralModel);

                    // The check result storage is created on first use. The analysis model and
                    // results directories under the working directory are created first, so the
                    // storage has a folder to use.
                    if (this.Project.ServiceInputParam.CheckResultStorage == null)
                    {
                        string modelDir = DefaultFileNames.GetAnalysisModelDir(this.Project.ServiceInputParam.StructModelWorkingDirectory);
                        // create working diretory if not exist
                        if (!Directory.Exists(modelDir))
                        {
                            Directory.CreateDirectory(modelDir);
                        }

                        string resultDir = DefaultFileNames.GetCheckResultsDirectory(this.Project.ServiceInputParam.StructModelWorkingDirectory);
                        if (!Directory.Exists(resultDir))
                        {
                            Directory.CreateDirectory(resultDir);
                        }
                        string path = DefaultFileNames.GetCheckResultsPath(this.Project.ServiceInputParam.StructModelWorkingDirectory);
                        this.Project.ServiceInputParam.CheckResultStorage = CheckResultStorageFactory.GetCheckResultStorage(path);
                    }

                    // The input parameters are a copy of the project's parameters. It points at
                    // the proxy model and selects only the current check member.
                    IServiceInputParam inputParams = new ServiceInputData(this.Project.ServiceInputParam) { StructuralModel = sceneStructModelProxy };
                    inputParams.SelectedItems = new List<IModelItem> { this.DesignMembers.ActualDesignMember.CheckMember };
                    IList<CombiDescription> combiDescriptions = PrepareCombinationForDeflectionCheck(this.DesignMembers.ActualDesignMember.CheckMember);
                    // Without any combination there is nothing to calculate. The method returns
                    // before any status, progress or storage is touched.
                    if (combiDescriptions.Count <= 0)
                    {
                        return;
                    }

                    DesignCodeBase designCode = inputParams.StructuralModel.DesignCode;
                    IContainerStorage containerStorage = inputParams.StructuralModel.ContainerStorage;
                    StructModelFactoriesEN factoryEn = new StructModelFactoriesEN(null, null);

                    NonConformityDeflectionBuilder nonConformity = new NonConformityDeflectionBuilder(this.Project.ConcreteSetup.NonConformity);

                    double tolerance = (Project.ConcreteSetup as IConcSetupECEN).MaxLengthOfZone;

                    // The shared status object is reset and used for the stiffness calculator and
                    // the deflection run. A second status with the same cancellation source drives
                    // the status bar, so cancelling from either one stops the calculation.
                    CalulationStatusImpl cs = lazycalcStatus.Value;
                    cs.Reset();
                    cs.Total = 1;
                    var token = cs.Cancellation.Token;

                    Control statusBar = regionManager.Regions["StatusBarRegion"].GetView("MainStatusBar") as Control;
                    CalcProgressStatusItem calcStatusBarItem = CommonUIHelper.FindChild<CalcProgressStatusItem>(statusBar, "CalcStatusBarItem");
                    CalulationStatusImpl calcDeflectionStatus = new CalulationStatusImpl(cs.Cancellation);
                    calcDeflectionStatus.Reset();
                    // The progress scale is 1,000,000, so a reported progress of 0.25 shows as
                    // 250000.
                    calcDeflectionStatus.Total = 1000000;
                    calcStatusBarItem.ObservedCalculation = calcDeflectionStatus;
                    CommonUIHelper.FindChild<TextBlock>(statusBar, "statusBarTxt").Text = "Deflection calculation";
                    MainWindow.TaskbarItemInfo.ProgressState = TaskbarItemProgressState.Normal;

                    // The system length provider is built once with fixed settings, such as no
                    // sway and a maximum buckling length ratio of 10, and reused on later runs.
                    if (systemLengthProvider == null)
                    {
                        SystemLengthProviderData prov = new SystemLengthProviderData();
                        prov.UseLTBForZZandYZ = false;
                        prov.SupressBucklingInvestigation = false;
                        prov.SwayZZ = false;
                        prov.SwayYY = false;
                        prov.MaxRatioBucklingLength = 10;
                        systemLengthProvider = new SystemLengthProvider(this.Project.ServiceInputParam, prov);
                    }

                    InputParamDeflections inputParamsDeflect = new InputParamDeflections
                    {
                        SelectedCombinations = combiDescriptions,
                        ServiceInputParam = inputParams,
                        LoadingItemFactory = factoryEn.LoadingFactory,
                        NonConformityBuilder = nonConformity,
                        SystemLengthProvider = systemLengthProvider
                    };

                    SyneLin.Services.Concrete.ServiceOne.Deflections deflections = new Deflections(new StiffnessCalculatorEc2(cs), cs);

                    // Earlier check results are cleared and committed before the run, so the
                    // storage holds only this run's results.
                    this.Project.ServiceInputParam.CheckResultStorage.Clear();
                    this.Project.ServiceInputParam.CheckResultStorage.Commit();

                    CurrentCalculationStatus = CalculationStatus.Running; // this has to be here to change status AppFrame

                    MainWindow.TaskbarItemInfo.ProgressValue = 0.1;
                    // The culture is taken on the calling thread, because the progress callback
                    // runs on a worker thread whose UI culture may differ.
                    var culture = Thread.CurrentThread.CurrentUICulture;

                    // The task is only created here. It starts after the seat reservation below.
                    var t = new Task(() =>
                    {
                        try
                        {
                            calcDeflectionStatus.Status = CalculationStatus.Running;
                            deflections.Run(inputParamsDeflect, (progress, message) =>
                            {
                                calcDeflectionStatus.Process = ((int)(1000000 * progress));
                                if (calcDeflectionStatus.Process >= 1000000 || progress >= 1)
                                { calcDeflectionStatus.Process = ((int)(1000000 * progress)); }
                                calcDeflectionStatus.StatusDescription = CalculationStatusImpl.GetStatusDescription(message, culture);
                            });
                            calcDeflectionStatus.Status = CalculationStatus.Completed;
                        }
                        catch (OperationCanceledException)
                        {
                            calcDeflectionStatus.Status = CalculationStatus.Cancelled;
                        }
                        catch (AggregateException ex)
                        {
                            // Cancellation wrapped in an AggregateException is reported as
                            // Cancelled like a direct cancellation. Any other failure rethrows the
                            // first inner exception on the worker thread.
                            if (ex.InnerExceptions.Any(e => e is OperationCanceledException))
                            {
                                calcDeflectionStatus.Status = CalculationStatus.Cancelled;
                            }
                            else
                            {
                                var exc = ex.InnerExceptions.FirstOrDefault();
                                if (exc != null)
                                {
                                    throw exc;
                                }
                            }
                        }
                        finally
                        {
                            // Runs after completion, cancellation or failure alike. On the UI
                            // thread it sets the taskbar progress to full, runs the check of
                            // additional configurations so the deflection results reach the tendon
                            // design, and refreshes the view.
                            MainWindow.Dispatcher.BeginInvoke(DispatcherPriority.Normal, (ThreadStart)delegate ()
                            {
                                MainWindow.TaskbarItemInfo.ProgressValue = 1.0;
                                // pass deflections result to tendon design
                                Check(Tag.AdditionalConfigurations);
                                UpdateView();
                            });
                        }
                    });
                    // Ensure seat is reserved in case the application is running without SEAT.
                    ISeatStatusProvider seatStatusProvider = LicenseObjectFactory.CreateInstance<ISeatStatusProvider>();
                    seatStatusProvider.EnsureSeatReserved();

                    t.Start();
                }
            }
        }

        /// <summary>
        /// Runs a prepared deflection calculation with the given status, with the same progress
        /// scaling, cancellation handling and final UI update as the task in DeflectionAction. The
        /// culture here is read from whichever thread runs this method.
        /// </summary>
        private void DeflectionCalculationTask(InputParamDeflections inputParams, Deflections deflections, CancellationToken cancellationToken, CalulationStatusImpl cs)
        {
            try
            {
                cs.Status = CalculationStatus.Running;
                deflections.Run(inputParams, (progress, message) =>
                {
                    cs.Process = ((int)(1000000 * progress));
                    if (cs.Process >= 1000000 || progress >= 1)
                    { cs.Process = ((int)(1000000 * progress)); }
                    cs.StatusDescription = CalculationStatusImpl.GetStatusDescription(message, Thread.CurrentThread.CurrentUICulture);
                });
                cs.Status = CalculationStatus.Completed;
            }
            catch (OperationCanceledException)
            {
                cs.Status = CalculationStatus.Cancelled;
            }
            catch (AggregateException ex)
            {
                if (ex.InnerExceptions.Any(e => e is OperationCanceledException))
                {
                    cs.Status = CalculationStatus.Cancelled;
                }
                else
                {
                    var exc = ex.InnerExceptions.FirstOrDefault();
                    if (exc != null)
                    {
                        throw exc;
                    }
                }
            }
            finally
            {
                MainWindow.Dispatcher.BeginInvoke(DispatcherPriority.Normal, (ThreadStart)delegate ()
                {
                    MainWindow.TaskbarItemInfo.ProgressValue = 1.0;
                    // pass deflections result to tendon design
                    Check(Tag.AdditionalConfigurations);
                    UpdateView();
                });
            }
        }

        /// <summary>
        /// Null, incomplete FEM results, any parameter other than "RunActual", or no actual design
        /// member all give false.
        /// </summary>
        private bool CanDeflectionAction(object arg)
        {
            if (arg == null)
                return false;

            if (!Project.FemCalcManager.IsAllCalculated)
                return false;

            if (arg.ToString() == "RunActual" && this.DesignMembers != null && this.DesignMembers.ActualDesignMember != null)
            {
                return this.DesignMembers.ActualDesignMember.IsValidForCheck;
            }
            return false;
        }

        /// <summary>
        /// Returns the dangerous load combinations for the deflection check of the given compound
        /// member. It returns an empty list when the model has no combination input or the provider
        /// finds none. The member must be an ICompoundCheckMember1D, whose group members supply the
        /// beams.
        /// </summary>
        private IList<CombiDescription> PrepareCombinationForDeflectionCheck(ICheckMember member)
        {
            List<CombiDescription> comboToCheck = new List<CombiDescription>();

            // get a structural model from IProject interface
            IEnumerable<ICombiInput> combiDescriptions = Project.StructuralModel.ContainerStorage.GetContainer<ICombiInput>().OfType<ICombiInput>();
            if (combiDescriptions == null || combiDescriptions.Count() < 1)
            {
                return comboToCheck;
            }

            IEnumerable<CI.Common.CheckMember.IDesignMember> beamDesignMember = (member as ICompoundCheckMember1D).GroupMembers.OfType<CI.Common.CheckMember.IDesignMember>();

            ///from design Membrers create results class
            IResultClassProvider resultClassProvider = new ResultClassProvider(new ResultClassProviderData(Project.StructuralModel));
            IResultClass resultClassDesignCombi = resultClassProvider.GetResultsClass(TypeResultsClass.Deflections, false);

            // On the first run a "Deflection" result class is created, registered with the model
            // and the provider, and filled with the stand-alone class's items. Those items must
            // also be part of the design combination.
            if (resultClassDesignCombi == null)
            {
                ///create Result clas
                resultClassDesignCombi = Project.StructuralModel.LoadingFactory.CreateResultClass();
                resultClassDesignCombi.Name = "Deflection";
                resultClassDesignCombi.TypeResultClass = TypeResultsClass.Deflections;
                Project.StructuralModel.ModelChanges.NotifyItemAdd(resultClassDesignCombi);
                resultClassProvider.SetResultsClass(resultClassDesignCombi, TypeResultsClass.Deflections);

                // copy all items from stand alone result class, as stand alones have to be present in design combination as well
                IResultClass resultClassStandAlone = resultClassProvider.GetResultsClass(TypeResultsClass.StandAlone, false);
                if (resultClassStandAlone != null)
                {
                    foreach (ISelectionItemForResults item in resultClassStandAlone.Items)
                    {
                        resultClassDesignCombi.AddItem(new SelectionItemForResults(item.LoadItem, item.Coeff, true));
                    }
                }

                // adjust result class to have same values as results class 
                (resultClassDesignCombi as IModelItem).Modify();
            }
            ///load 
            List<IModelItem> members = new List<IModelItem>();
            if (resultClassDesignCombi != null)
            {
                foreach (CI.Common.CheckMember.IDesignMember designMember in beamDesignMember)
                {
                    members.AddRange(designMember.Members);
                }
            }
            // Combinations are sought for the extremes of M, V, F, U, Z and TOT, and per
            // construction stage.
            IDangerousCombiSetup dangerousCombiSetup = Project.StructuralModel.GetDangerousCombiProvider().CreateDangerousCombiSetup();
            dangerousCombiSetup.Add(DangerousItem.M);
            dangerousCombiSetup.Add(DangerousItem.V);
            dangerousCombiSetup.Add(DangerousItem.F);
            dangerousCombiSetup.Add(DangerousItem.U);
            dangerousCombiSetup.Add(DangerousItem.Z);
            dangerousCombiSetup.Add(DangerousItem.TOT);
            dangerousCombiSetup.CalcCombiForStage = true;
            IFemResultsProvider resultProvider = Project.ServiceInputParam.ProjectResultManager.GetFirstSolverResultManager().GetResultProvider(project.ServiceInputParam);
            // Missing results settings, or missing global settings, are created so that the force
            // results below can be read.
            if (resultProvider.ResultsSettings == null)
            {
                IResultsSettings resultsSettings = new ResultsSettings();
                resultsSettings.ResultsSettingsGlobal = new ResultsSettingsGlobal();
                resultProvider.ResultsSettings = resultsSettings;
            }
            if (resultProvider.ResultsSettings.ResultsSettingsGlobal == null)
            {
                resultProvider.ResultsSettings.ResultsSettingsGlobal = new ResultsSettingsGlobal();
            }
            resultProvider.ResultsSettings.TypeResults = TypeResults.Force;
            resultProvider.ResultsSettings.ExMultipleResultsItem = false;
            resultProvider.ResultsSettings.MultipleResultsItem = null;
            IResultsStorage resultStorage = resultProvider.GetResultsStorage(TypeResults.Force);

            // Members already in the selection list are not added again, so repeated runs do not
            // duplicate entries.
            foreach (IModelItem item in members)
            {
                if (!resultProvider.ResultsSettings.SelectionItemList.ListUI.Contains(item))
                {
                    resultProvider.ResultsSettings.SelectionItemList.AddItemToSelectionUI(item);
                }
            }

            resultProvider.ReadResults(resultProvider.ResultsSettings);

            IResultClass standAlone = Project.StructuralModel.LoadingFactory.CreateStandAloneResultClass();
            // in case stand alones have no combination, they will be added manually, please see below cycle
            bool manuallyAddedSatndAlone = false;
            // Only combinations of stand-alone type are copied into the new stand-alone class. An
            // item that is not a combination, or a combination of another type, sets the flag. For
            // example, items [stand-alone A, ULS B] set it and pass a class holding only A, while
            // [stand-alone A, stand-alone C] or no items at all pass the deflection class itself.
            foreach (ISelectionItemForResults item in resultClassDesignCombi.Items)
            {
                if (!(item.LoadItem is ICombiInput))
                {
                    manuallyAddedSatndAlone = true;
                    continue;
                }
                var stComb = item.LoadItem as ICombiInput;
                if (stComb.CombiType() == TypeOfCombi.StandAlone)
                {
                    var comb = Project.StructuralModel.LoadingFactory.CreateSelectionItemForResults(stComb, item.Coeff, false);
                    standAlone.AddItem(comb);
                }
                else
                {
                    manuallyAddedSatndAlone = true;
                }
            }
            if (!manuallyAddedSatndAlone)
                standAlone = resultClassDesignCombi;

            IList<CombiDescription> comboResult = Project.StructuralModel.GetDangerousCombiProvider().GetDangerousCombinations(
                Project.StructuralModel,
                resultStorage,
                resultProvider.ResultsSettings,
                members,
                standAlone,
                dangerousCombiSetup);

            // If there are no combinations then the DangerousCombiProvider returns null,
            // return empty instead.
            if (comboResult == null)
            {
                comboResult = new List<CombiDescription>();
            }

            return comboResult;
        }

        /// <summary>
        /// Rebuilds the HomeDeflection tab and keeps only its settingGroup. The plugin groups are
        /// added in order, except undo, action, extreme detailing and recalculation. After a view
        /// settings group come the calculation and deflection groups, and the modeler group closes
        /// the list. The tab must exist, because its lookup result is used without a null check.
        /// </summary>
        private void OnVisibleDeflectionRibbonGroup(SyneLin.Common.PlugIn.IPlugIn sender, IEnumerable<Control> groups)
        {
            RibbonTabItem tab = tabs.FirstOrDefault(t => t != null && t.Name == "HomeDeflection");
            List<RibbonGroupBox> g = tab.Groups.ToList();
            tab.ReduceOrder = string.Empty;
            foreach (var gr in g)
            {
                if (gr.Name != "settingGroup")
                {
                    tab.Groups.Remove(gr);
                }
            }

            List<string> reduceShema = new List<string>();
            int cnt = 0;
            if (groups != null)
            {
                foreach (var item in groups)
                {
                    //  skip unuseble
                    if (item.Name == "undoGroup" || item.Name == "actionGroup" || item.Name == "detailingExtremeGroup" || item.Name == "recalGroup")
                    {
                        continue;
                    }

                    // Controls that are not RibbonGroupBox are ignored. Each accepted group is
                    // renamed PluginGroup plus the running count. Added built-in groups also
                    // advance the count, so a view settings group named PluginGroup0 makes the
                    // next plugin group PluginGroup3.
                    if (item is RibbonGroupBox group)
                    {
                        // process groups from plug ins
                        bool isViewSetting = (item.GetType().Name == "ViewSettingsGroup");
                        group.Uid = "PluginGroup" + cnt.ToString();
                        group.Name = group.Uid;
                        // add size reduce data for plugin
                        for (int i = 0; i < 3; i++)
                        {
                            reduceShema.Add(group.Name);
                        }

                        tab.Groups.Add(group);
                        cnt++;

                        // if it is view setting plugin add CalcGroup and DeflectionGroup too
                        if (isViewSetting)
                        {
                            // calculation group
                            var ugroup = new CalculationGroup();
                            ugroup.Name = "CalculationGroup";
                            for (int i = 0; i < 3; i++)
                            {
                                reduceShema.Add(ugroup.Name);
                            }

                            tab.Groups.Add(ugroup);
                            cnt++;

                            // deflection group
                            var dgroup = new DeflectionGroup();
                            dgroup.Name = "DeflectionGroup";
                            for (int i = 0; i < 3; i++)
                            {
                                reduceShema.Add(dgroup.Name);
                            }

                            tab.Groups.Add(dgroup);
                            cnt++;
                        }
                    }
                }
                // process predifined ribbon groups
                var mg = new ModelerGroup();
                mg.Name = "ModelerGroup";
                for (int i = 0; i < 3; i++)
                {
                    reduceShema.Add(mg.Name);
                }

                tab.Groups.Add(mg);
                cnt++;
            }

            // The reduce order is the comma-joined list, for example
            // "PluginGroup0,PluginGroup0,PluginGroup0,CalculationGroup,...".
            if (cnt > 0)
            {
                // add reduce order to tab item
                tab.Visibility = Visibility.Visible;
                string reduce = string.Join(",", reduceShema);
                tab.ReduceOrder = reduce;
                DependencyObject parent = tab;
                Ribbon ribo = null;
                // Walks up the visual tree to the enclosing Ribbon so the tab can be selected. A
                // tab that is not yet in a ribbon is left unselected.
                while (parent != null)
                {
                    parent = VisualTreeHelper.GetParent(parent);
                    if (parent is Ribbon)
                    {
                        ribo = parent as Ribbon;
                        parent = null;

                    }
                }

                if (ribo == null)
                {
                    return;
                }

                ribo.SelectedTabItem = tab;
            }
        }


        /// <summary>
        /// Combines the prestress equivalent loads of the actual member with the current
        /// load-balancing load, each at a factor of 1. When no load-balancing load exists, an empty
        /// load case takes its place. Line equivalent loads are used when the tendon results use
        /// the line type.
        /// </summary>
        public ILoadCase PrepareLoadBalancingForDocument()
        {
            var underLoadBal = PreparePrestressLoadCase(GenerateEquivalentLoads(LoadBalancingSett.ResultType, TendonResults.EqLoadType == EquivalentLoadType.Line), ActualDesignMember, LoadBalancingSett,TendonResults.EqLoadType == EquivalentLoadType.Line, Project.StructuralModel);

            ILoadCase actLoad;
            if (ActualLoadBalancingLoad != null)
                actLoad = PrepareLoadCase(ActualLoadBalancingLoad, ActualDesignMember.Members.OfType<IMember1D>());
            else
                actLoad = new LoadCase();

            return MergeLoadCases(underLoadBal, actLoad, 1, 1);
        }

        /// <summary>
        /// Returns only the prestress equivalent load case, built the same way as in
        /// PrepareLoadBalancingForDocument but without the load-balancing load.
        /// </summary>
        public ILoadCase PrepareEquivalentLoadForDocument()
        {
            var underLoadBal = PreparePrestressLoadCase(GenerateEquivalentLoads(LoadBalancingSett.ResultType, TendonResults.EqLoadType == EquivalentLoadType.Line), ActualDesignMember, LoadBalancingSett, TendonResults.EqLoadType == EquivalentLoadType.Line, Project.StructuralModel);
            return underLoadBal;
        }
        #endregion
    }
}
