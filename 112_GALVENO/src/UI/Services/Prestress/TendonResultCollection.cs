/*
 * Builds the load balancing table for prestress tendons and its HTML report. For each tendon
 * result it creates a LoadBalancingViewModel holding that tendon's equivalent load case, the ratio
 * of tendon load to applied load over the whole member and at the current cross-section, and the
 * positive and negative parts of the unbalanced remainder, all in one force direction. The
 * constructor and Refresh store the inputs, hook the CSS and tendons view models, and rebuild the
 * rows through Initialize; a CssPosition change recomputes only the section ratios. Selection
 * properties forward to the tendons view model, and DocumentLoadBalancing writes the concentrated
 * and distributed load tables to an HTML file and returns its path.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Text;
using System.Windows;
using CI.Common;
using CI.Geometry2D;
using CI.Geometry3D;
using GALVENO.Services.Common;
using GALVENO.Services.Common.BsTypes;
using GALVENO.Services.Prestress;
using GALVENO.StructModel.Loading;
using GALVENO.StructModel.Structure;
using GALVENO.UI.Common;
using GALVENO.UI.Common.Helpers;
using GALVENO.UI.Common.HtmlProtocol;
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using GALVENO.UI.Services.Prestress.Properties;
using System.Linq;
using GALVENO.UI.Services.Prestress.Presenters.EquivalentLoad; 

namespace GALVENO.UI.Services.Prestress
{
    /// <summary>
    /// Collection of results that show load balancing of prestress tendons
    /// </summary>
    internal class TendonResultCollection : NotifyPropertyChangedImpl
    {
        #region Members && props

        /// <summary>
        /// Tendon results; Initialize makes one table row per item, in this order.
        /// </summary>
        private IEnumerable<ITendonResult> results;
        /// <summary>
        /// Supplies the member and relative position used for the section ratios; its
        /// PropertyChanged is subscribed for as long as it is held.
        /// </summary>
        private CssViewModel actualCss;
        /// <summary>
        /// Applied load case that the tendons balance; its line loads form the denominator of every
        /// ratio.
        /// </summary>
        private ILoadCase load;
        /// <summary>
        /// Row collection; created once and then cleared and refilled, so bindings to Data keep the
        /// same instance.
        /// </summary>
        private ObservableCollection<LoadBalancingViewModel> view;
        /// <summary>
        /// Selects which impulse component (X, Y or Z) every ratio and unbalanced value uses.
        /// </summary>
        private ForceType forceType;
        private TendonsViewModel tendonsVM;
        private TendonDesignerViewModel mainViewModel;
        private bool existInfinityValue;

        #endregion

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="mainViewModel"></param>
        /// <param name="results">Results of tendons</param>
        /// <param name="tendonsVm">View models of tendons</param>
        /// <param name="actualCss">View model of actual CSS. There are used loads for loadbalansing in position due to design member given by CSS</param>
        /// <param name="load">Load that shoud be balanced</param>
        /// <param name="forceType">Direction of load that should balance</param>
        public TendonResultCollection(
            TendonDesignerViewModel mainViewModel,
            IEnumerable<ITendonResult> results,
            TendonsViewModel tendonsVm,
            CssViewModel actualCss,
            ILoadCase load,
            ForceType forceType)
        {
            this.results = results;
            this.actualCss = actualCss;
            // Subscribed so that moving the section (CssPosition) recomputes LoadBalancingSections
            // without rebuilding the rows; Refresh moves the subscription when a different CSS
            // object arrives.
            this.actualCss.PropertyChanged += OnActualCssPropertyChanged;
            this.load = load;
            this.forceType = forceType;
            this.mainViewModel = mainViewModel;

            this.tendonsVM = tendonsVm;
            // Registration lets a change of the load balancing tab regenerate the report through
            // TendonsVMPropertyChanged.
            if (tendonsVM != null)
                this.tendonsVM.RegisterPropertyChanged(TendonsVMPropertyChanged);

            // Must run after all fields are set, since row creation reads results, load,
            // forceType, mainViewModel and actualCss.
            this.Initialize(tendonsVm);
        }

        /// <summary>
        /// Removes the tab-change handler from the tendons view model when this collection is
        /// finalized.
        /// </summary>
        ~TendonResultCollection()
        {
            if (tendonsVM != null)
                this.tendonsVM.UnregisterPropertyChanged(TendonsVMPropertyChanged);
        }

        public void Refresh(
            TendonDesignerViewModel mainViewModel,
            IEnumerable<ITendonResult> results,
            TendonsViewModel tendonsVm,
            CssViewModel actualCss,
            ILoadCase load,
            ForceType forceType)
        {
            // The CSS handler is moved only when the object differs, so passing the same object
            // again does not add a second subscription.
            if (this.actualCss != actualCss)
            {
                this.actualCss.PropertyChanged -= OnActualCssPropertyChanged;
                this.actualCss = actualCss;
                this.actualCss.PropertyChanged += OnActualCssPropertyChanged;
            }

            this.results = results;
            this.load = load;
            this.forceType = forceType;
            this.mainViewModel = mainViewModel;

            // The handler is unregistered from the old tendons view model first, so repeating
            // Refresh with the same view model does not stack handlers.
            if (tendonsVM != null)
                this.tendonsVM.UnregisterPropertyChanged(TendonsVMPropertyChanged);

            this.tendonsVM = tendonsVm;
            if (tendonsVM != null)
                this.tendonsVM.RegisterPropertyChanged(TendonsVMPropertyChanged);

            // Rebuilds every row from the new inputs; the existing Data collection is reused.
            this.Initialize(tendonsVm);
        }


        /// <summary>
        /// Eventhandler PropertyChanged of <see cref="TendonsVM"/>
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void TendonsVMPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only a change of ActualTabLoadBalanceIndex matters; DocumentLoadBalancing depends on
            // that index, so listeners are told to read it again.
            if (e != null &&
                e.PropertyName != null &&
                e.PropertyName.Equals("ActualTabLoadBalanceIndex"))
            {
                RefreshDocumentLoadBalancing();
            }
        }

        #region Public properties

        /// <summary>
        /// Viem model of main window
        /// </summary>
        public TendonDesignerViewModel MainViewModel
        {
            get { return mainViewModel; }
        }

        /// <summary>
        /// Collection of loadbalance results by CS-A
        /// </summary>
        public ObservableCollection<LoadBalancingViewModel> Data
        {
            get { return view; }
        }

        /// <summary>
        /// Data where tendon is a BondedTendonViewModel
        /// </summary>
        public IEnumerable BondedData
        {
            // Filtered lazily on each read, so it follows later changes in view; Initialize raises
            // BondedData so bound lists read it again.
            get { return view.Where(data => data.Tendon is BondedTendonViewModel); }
        }

        /// <summary>
        /// Data where tendon is a PretensionedTendonGroupViewModel
        /// </summary>
        public IEnumerable PretensionedData
        {
            get { return view.Where(data => data.Tendon is PretensionedTendonGroupViewModel); }
        }

        /// <summary>
        /// Actual tendon model
        /// </summary>
        public TendonViewModel ActualTendon
        {
            get
            {
                // The selection lives in the tendons view model; this class only forwards it and
                // returns null when there is none.
                if (tendonsVM == null) return null;
                return tendonsVM.ActualTendon;
            }

            set
            {
                if (tendonsVM == null) return;
                // An equal value stops here, so no notifications fire.
                if (value == tendonsVM.ActualTendon) return;
                tendonsVM.ActualTendon = value;
                // All six selection properties derive from tendonsVM.ActualTendon, so each one is
                // announced after a change.
                OnPropertyChanged("ActualTendon");
                OnPropertyChanged("ActualBondedTendon");
                OnPropertyChanged("ActualPretensionedTendon");
                OnPropertyChanged("ActualBalancingVM");
                OnPropertyChanged("ActualBalancingBondedVM");
                OnPropertyChanged("ActualBalancingPretensionedVM");
            }
        }

        /// <summary>
        /// Actual tendon model - bonded - wrapper property for binding
        /// </summary>
        public TendonViewModel ActualBondedTendon
        {
            // Returns null when the selected tendon is of another kind, so a list of bonded
            // tendons shows no selection.
            get { return ActualTendon as BondedTendonViewModel; }
            // A value that is not bonded becomes null and clears the selection.
            set { ActualTendon = value as BondedTendonViewModel; }
        }

        /// <summary>
        /// Actual tendon model - pretensioned - wrapper property for binding
        /// </summary>
        public TendonViewModel ActualPretensionedTendon
        {
            get { return ActualTendon as PretensionedTendonGroupViewModel; }
            set { ActualTendon = value as PretensionedTendonGroupViewModel; }
        }

        /// <summary>
        /// View model due to actual tendon model
        /// </summary>
        public LoadBalancingViewModel ActualBalancingVM
        {
            get
            {
                if (Data == null) return null;
                // The row is found by reference between its Tendon and the selected tendon; with
                // no match the result is null.
                return Data.FirstOrDefault(d => d.Tendon == ActualTendon);
            }

            set
            {
                if (Data == null) return;
                // Rows are matched by reference, so null or a view model not contained in Data
                // clears the selection instead of keeping the old one.
                var tendon = Data.FirstOrDefault(d => d == value);
                if (tendon != null)
                    ActualTendon = tendon.Tendon;
                else
                    ActualTendon = null;
            }
        }

        /// <summary>
        /// View model of actual tendon model - bonded - wrapper property for binding
        /// </summary>
        public LoadBalancingViewModel ActualBalancingBondedVM
        {
            get
            {
                var result = ActualBalancingVM;
                // Hides the selected row when its tendon is not bonded, matching
                // ActualBondedTendon.
                return result == null || !(result.Tendon is BondedTendonViewModel) ? null : result;
            }

            set
            {
                // Passing null or a row whose tendon is not bonded clears the selection.
                ActualBalancingVM = value != null && value.Tendon is BondedTendonViewModel ? value : null;
            }
        }

        /// <summary>
        /// View model of actual tendon model - pretensioned - wrapper property for binding
        /// </summary>
        public LoadBalancingViewModel ActualBalancingPretensionedVM
        {
            get
            {
                var result = ActualBalancingVM;
                // Hides the selected row unless its tendon is a pretensioned group.
                return result == null || !(result.Tendon is PretensionedTendonGroupViewModel) ? null : result;
            }

            set
            {
                // Passing null or a row without a pretensioned group clears the selection.
                ActualBalancingVM = value != null && value.Tendon is PretensionedTendonGroupViewModel ? value : null;
            }
        }

        public TendonsViewModel TendonsVM
        {
            get
            {
                return tendonsVM;
            }
        }

        /// <summary>
        /// Listeners then read DocumentLoadBalancing again, which rebuilds and rewrites the HTML
        /// file.
        /// </summary>
        public void RefreshDocumentLoadBalancing()
        {
            OnPropertyChanged("DocumentLoadBalancing");
        }

        /// <summary>
        /// Collects the concentrated loads of the merged load case that the main view model
        /// prepares for the report. With ResultType All the lines get no tendon; otherwise they get
        /// the main view model's actual tendon. Lines come back sorted by Position and numbered 1,
        /// 2, 3 in that order, or null when there is no main view model.
        /// </summary>
        List<LoadBalancingConcentracedDocumentLine> LoadBalancingConcentracedDocumentLines()
        {
            TendonResultCollection self = this;

            if (self != null && self.MainViewModel != null)
            {
                List <LoadBalancingConcentracedDocumentLine> lines = null;
     
                var mergedLoads = self.MainViewModel.PrepareLoadBalancingForDocument();

                if (self.MainViewModel.LoadBalancingSett.ResultType == TendonResultType.All)
                {
                    lines = PrintLoadBalancingConcentatracedTendonResult(mergedLoads, null, self.MainViewModel);
                }
                else
                {
                    lines =
                        PrintLoadBalancingConcentatracedTendonResult(mergedLoads, self.MainViewModel.ActualTendon,
                            self.MainViewModel);
                }

                // Numbers given during creation follow load order. After sorting, positions 4.0,
                // 1.5 and 2.0, created as 1, 2 and 3, become 1.5 as 1, 2.0 as 2 and 4.0 as 3.
                return ReNumbering(lines.OrderBy(c => c.Position));
            }

            return null;
        }


        /// <summary>
        /// Print all loads in point of load case
        /// </summary>
        /// <param name="mergedLoads"></param>
        /// <param name="tendon"></param>
        /// <param name="tendonDesignerViewModel"></param>
        List<LoadBalancingConcentracedDocumentLine> PrintLoadBalancingConcentatracedTendonResult(ILoadCase mergedLoads,
            ITendon tendon,
            TendonDesignerViewModel tendonDesignerViewModel)
        {
            // Each point load must have IPointOnLine geometry; otherwise the cast yields null and
            // reading PolyLine throws.
            IList<IMember1D> members = tendonDesignerViewModel.ActualDesignMember.Members.OfType<IMember1D>().ToList();
            List<LoadBalancingConcentracedDocumentLine> lines = new List<LoadBalancingConcentracedDocumentLine>();

            DesignMemberWrapper wrapper = new DesignMemberWrapper(tendonDesignerViewModel.ActualDesignMember);

            int pointNumber = 1;
            foreach (ILoadInPoint loadInPoint in mergedLoads.LoadsInPoint)
            {
                // The member is the one whose geometry is the same object as the polyline the
                // point lies on.
                var member = members.FirstOrDefault(c => c.Geometry == (loadInPoint.Geometry as IPointOnLine).PolyLine);

                // Relative position 0 on the member, scaled by the design member length, gives the
                // distance of the member start along the design member; a member starting at
                // relative 0.25 of a 20 m design member gives 5 m. The point's offset within its
                // member is not added here.
                double positionInTendonDesigner = wrapper.GetRelativePosition(member, 0) * wrapper.Length;

                // The running number is provisional; ReNumbering replaces it after sorting.
                LoadBalancingConcentracedDocumentLine line = new LoadBalancingConcentracedDocumentLine(pointNumber++,
                    loadInPoint,
                    positionInTendonDesigner,
                    tendon);
                lines.Add(line);
            }

            return lines;
        }

        List<LoadBalancingConcentracedDocumentLine> ReNumbering(IEnumerable<LoadBalancingConcentracedDocumentLine> linesConcentrated)
        {
            // ToList materializes the ordered sequence once, so numbering follows the sorted
            // order; the same line objects are changed, not copies.
            var rvm = linesConcentrated.ToList();
            for (int i = 0; i < rvm.Count; i++)
            {
                rvm[i].PointNumber = i + 1;
            }
            return rvm;
        }

        /// <summary>
        /// Same flow as the concentrated version, but for line loads, sorted by BeginPosition.
        /// </summary>
        List<LoadBalancingDistributedDocumentLine> LoadBalancingDistributedDocumentLines()
        {
            TendonResultCollection self = this;

            if (self != null && self.MainViewModel != null)
            {
                List<LoadBalancingDistributedDocumentLine> lines = null;

                var mergedLoads = self.MainViewModel.PrepareLoadBalancingForDocument();

                if (self.MainViewModel.LoadBalancingSett.ResultType == TendonResultType.All)
                {
                    lines = PrintLoadBalancingDistrributedTendonResult(mergedLoads, null, self.MainViewModel);
                }
                else
                {
                    lines =
                        PrintLoadBalancingDistrributedTendonResult(mergedLoads, self.MainViewModel.ActualTendon,
                            self.MainViewModel);
                }

                return ReNumbering(lines.OrderBy(c => c.BeginPosition));
            }

            return null;
        }

        /// <summary>
        /// Print all loads on line of load case
        /// </summary>
        /// <param name="loadCase"></param>
        /// <param name="tendon"></param>
        /// <returns></returns>
        List<LoadBalancingDistributedDocumentLine> PrintLoadBalancingDistrributedTendonResult(ILoadCase loadCase,
            ITendon tendon,
            TendonDesignerViewModel tendonDesignerViewModel)
        {
            IList<IMember1D> members = tendonDesignerViewModel.ActualDesignMember.Members.OfType<IMember1D>().ToList();
            List<LoadBalancingDistributedDocumentLine> lines = new List<LoadBalancingDistributedDocumentLine>();

            DesignMemberWrapper wrapper = new DesignMemberWrapper(tendonDesignerViewModel.ActualDesignMember);

            int pointNumber = 1;
            foreach (ILoadOnLine loadOnLine in loadCase.LoadsOnLine)
            {
                // Concentrated line loads are skipped; only distributed loads belong in this
                // table.
                if (loadOnLine.Type == LoadType.Concentrated)
                    continue;

                // Matched by reference to the load's polyline, as for point loads; the recorded
                // position is again the member start along the design member.
                var member = members.FirstOrDefault(c => c.Geometry == loadOnLine.GeometryPolyLine);

                double positionInTendonDesigner = wrapper.GetRelativePosition(member, 0) * wrapper.Length;

                LoadBalancingDistributedDocumentLine line = new LoadBalancingDistributedDocumentLine(pointNumber++, tendon,
                    loadOnLine, positionInTendonDesigner);
                lines.Add(line);
            }

            return lines;
        }

        List<LoadBalancingDistributedDocumentLine> ReNumbering(IEnumerable<LoadBalancingDistributedDocumentLine> linesConcentrated)
        {
            // Same renumbering as the concentrated overload: 1-based, in the order received.
            var rvm = linesConcentrated.ToList();
            for (int i = 0; i < rvm.Count; i++)
            {
                rvm[i].PointNumber = i + 1;
            }
            return rvm;
        }
        #region create protocol properties

        public string DocumentLoadBalancing
        {
            get
            {
                // Nothing is built unless the load balancing tab at index 4 is active; other tabs
                // get an empty string.
                if (TendonsVM.ActualTabLoadBalanceIndex != 4)
                {
                    return string.Empty;
                }

                StringBuilder sb = new StringBuilder();
                bool fillAll = false;
                // Writes the HTML header into sb before any chapter content; the closing body and
                // end markup are appended after the chapter.
                TendonDesignerViewModel.StartGenerateHtmlDocument(sb, fillAll);

                HtmlProtocolChapter chapter = new HtmlProtocolChapter();

                // One resource dictionary is passed to both table builders.
                ResourceDictionary rd = new ResourceDictionary()
                {
                    Source = new System.Uri("pack://application:,,,/GALVENO.PrestressUI;component/Presenters/EquivalentLoad/DictionaryEquivalentload.xaml")
                };
                
                // Each read of this getter rebuilds both line lists from a fresh
                // PrepareLoadBalancingForDocument result.
                var simpleTableConcentraced = new HtmlLoadBalancingConcentracedTable(rd, LoadBalancingConcentracedDocumentLines()).Table();
                var simpleTableDistributed = new HtmlLoadBalancingDistributedTable(rd, LoadBalancingDistributedDocumentLines()).Table();

                // The chapter caption is added only when at least one table is missing; when both
                // exist they appear only under their own table captions.
                if (simpleTableDistributed == null || simpleTableConcentraced == null)
                {
                    chapter.AddChapterDestription(Resources.LoadBalancing, 1);
                }

                if (simpleTableConcentraced != null)
                {
                    chapter.AddTable(simpleTableConcentraced, Resources.LoadBalancingConcentraced);
                }

                if (simpleTableDistributed != null)
                {
                    chapter.AddTable(simpleTableDistributed, Resources.LoadBalancingDistributed);
                }


                chapter.AddChapterToStringBuilder(sb);

                sb.AppendLine("</body>");
                sb.Append(ProtocolHelpersCs.WriteEndHtml());

                // The getter has side effects: each read copies the support files into the project
                // output directory and overwrites LoadBalancing.html there, then returns its full
                // path.
                var outputDir = MainViewModel.Project.GetOutputHtmlDirectory();

                String documentName = outputDir + "\\" + "LoadBalancing.html";


                ProtocolHelpersCs.CopyFiles(outputDir, false);

                // Written after the support files are copied; the builder is cleared once the text
                // is on disk.
                System.IO.File.WriteAllText(documentName, sb.ToString());
                sb.Clear();

                return documentName;
            }
        }
        #endregion

        /// <summary>
        /// True when is received infinite (or undefined) load balancing.
        /// Is cannot be balancing of load in CS (load balancing load == 1).
        /// </summary>
        public bool ExistInfinityValue
        {
            // Reset to false at the start of each full pass (Initialize or a section change) and
            // set true when any row's section ratio divides a nonzero tendon load by a zero
            // applied load.
            get { return existInfinityValue; }
            set
            {
                // The notification fires only on an actual change.
                if (existInfinityValue != value)
                {
                    existInfinityValue = value;
                    OnPropertyChanged("ExistInfinityValue");
                }
            }
        }
        #endregion

        #region Static help methods

        /// <summary>
        /// Calculates sum of all loads
        /// </summary>
        /// <param name="load"></param>
        /// <returns></returns>
        static LoadImpulse Sum(IEnumerable<ILoadOnLine> load)
        {
            // Integrates each line load with the trapezoid rule: the mean of begin and end impulse
            // times the loaded length, which is the polyline length times the covered relative
            // span. Bimp.Z 2 and Eimp.Z 4 over relative 0.2 to 0.7 of a 10 m line give 3 × 5 = 15.
            // Empty input returns a zero impulse.
            LoadImpulse sum = new LoadImpulse();
            foreach (ILoadOnLine loadOnLine in load)
            {
                LoadImpulse average = Add(loadOnLine.Bimp, loadOnLine.Eimp);
                MultiplyAssign(ref average, 0.5);

                // Abs makes the length independent of the order of the begin and end positions.
                double length = loadOnLine.GeometryPolyLine.GetLength()*
                                Math.Abs(loadOnLine.RelativeEndPosition - loadOnLine.RelativeBeginPosition);
                MultiplyAssign(ref average, length);
                AddAssign(ref sum, ref average);
            }

            return sum;
        }

        /// <summary>
        /// Calculates sum of all loads negative, positive values
        /// </summary>
        /// <param name="positive"></param>
        /// <param name="load"></param>
        /// <param name="negative"></param>
        static void SumPositiveNegative(IEnumerable<ILoadOnLine> load, out LoadImpulse positive, out LoadImpulse negative)
        {
            // Positive and negative areas are kept apart per component, so parts of opposite sign
            // do not cancel as they do in Sum.
            positive = new LoadImpulse();
            negative = new LoadImpulse();
            
            double positiveX, negativeX;
            double positiveY, negativeY;
            double positiveZ, negativeZ;

            foreach (ILoadOnLine loadOnLine in load)
            {
                // Loaded length as in Sum: polyline length times the absolute relative span.
                double length = loadOnLine.GeometryPolyLine.GetLength()*
                                Math.Abs(loadOnLine.RelativeEndPosition - loadOnLine.RelativeBeginPosition);

                GetPositiveNegative(loadOnLine.Bimp.X, loadOnLine.Eimp.X, length, out positiveX, out negativeX);
                     positive.X += positiveX;
                     negative.X += negativeX;

                GetPositiveNegative(loadOnLine.Bimp.Y, loadOnLine.Eimp.Y, length, out positiveY, out negativeY);
                positive.Y += positiveY;
                negative.Y += negativeY;

                GetPositiveNegative(loadOnLine.Bimp.Z, loadOnLine.Eimp.Z, length, out positiveZ, out negativeZ);
                positive.Z += positiveZ;
                negative.Z += negativeZ;
            }
        }

        /// <summary>
        /// Calc mean impulse (positive and negative) in some direction on load
        /// </summary>
        /// <param name="v1"></param>
        /// <param name="v2"></param>
        /// <param name="length"></param>
        /// <param name="positive"></param>
        /// <param name="negative"></param>
        static void GetPositiveNegative(double v1, double v2, double length, out double positive, out double negative)
        {
            // Splits the trapezoid area between v1 and v2 over length into a positive and a
            // negative part. When both ends share a sign, the whole area goes to one side, with
            // zero counting as positive; otherwise the line crosses zero and forms two triangles.
            positive = negative = 0;
            if (v1 < 0 && v2 < 0)
            {
                // linear --
                negative = 0.5*(v1 + v2)*length;
                return;
            }

            if (v1 >= 0 && v2 >= 0)
            {
                // linear ++
                positive = 0.5*(v1 + v2)*length;
                return;
            }

            // linear -+ or +-
            // length1/length2 = v1/v2
            double length1 = Math.Abs(v1)*length/Math.Abs(v1 - v2);

            // value of position:  length1
            double value1 = 0.5*v1*length1;
            // The zero crossing lies at length1 = |v1|·length/|v1−v2|, leaving two triangles. For
            // v1 = −2, v2 = 4 and length 3: length1 = 1, value1 = −1, value2 = 4. The signs differ
            // here, so v1 − v2 is never zero.
            double value2 = 0.5*v2*(length - length1);

            // The negative triangle goes to negative, so in that example positive is 4 and
            // negative is −1.
            positive = value1 < 0 ? value2 : value1;
            negative = value1 < 0 ? value1 : value2;
        }

        /// <summary>
        /// Add impulses and return as new structure
        /// </summary>
        /// <returns></returns>
        static LoadImpulse Add(LoadImpulse load1, LoadImpulse load2)
        {
            return new LoadImpulse()
            {
                X = load1.X + load2.X,
                Y = load1.Y + load2.Y,
                Z = load1.Z + load2.Z
            };
        }

        /// <summary>
        /// Calculate sum load on lines (they have not point location)
        /// in specified member
        /// </summary>
        /// <param name="load"></param>
        /// <param name="member"></param>
        /// <param name="section"></param>
        /// <returns></returns>
        static LoadImpulse LoadsInSection(IEnumerable<ILoadOnLine> load, IMember1D member, double section)
        {
            // Sums the line-load intensity at one relative section of the given member, not an
            // integrated total. Only loads on the member's own polyline whose span includes the
            // section, inclusive at both ends, contribute; a null member or no match gives zero.
            LoadImpulse sum = new LoadImpulse();

            if (member == null) return sum;

            foreach (ILoadOnLine loadOnLine in load.Where(l => l.GeometryPolyLine == member.Geometry))
            {
                if (loadOnLine.RelativeBeginPosition <= section &&
                    section <= loadOnLine.RelativeEndPosition)
                {
                    sum += loadOnLine.GetImpulseOnPosition(section);
                }
            }

            return sum;
        }

        /// <summary>
        /// Add impulses
        /// </summary>
        static void AddAssign(ref LoadImpulse load1, ref LoadImpulse load2)
        {
            load1.X += load2.X;
            load1.Y += load2.Y;
            load1.Z += load2.Z;
        }

        /// <summary>
        /// Multiply impulse
        /// </summary>
        /// <param name="load1"></param>
        /// <param name="multiplier"></param>
        static void MultiplyAssign(ref LoadImpulse load1, double multiplier)
        {
            load1.X *= multiplier;
            load1.Y *= multiplier;
            load1.Z *= multiplier;
        }
        #endregion

        /// <summary>
        /// Create new instances of LoadBalancingViewModel with load balancing values
        /// </summary>
        /// <param name="tendonsVm"></param>
        private void Initialize(TendonsViewModel tendonsVm)
        {
            // The collection is kept across rebuilds so that bindings to Data stay attached to the
            // same instance.
            if (view == null)
            {
                view = new ObservableCollection<LoadBalancingViewModel>();
            }
            else
            {
                view.Clear();
            }

            // Reset before the rows are built, so the flag reflects only the section ratios of
            // this pass.
            ExistInfinityValue = false;
            foreach (var result in this.results)
            {
                // The tendon view model is matched by reference to the result's tendon, null if
                // none; TendonLoad is the equivalent load case of this one tendon alone, built
                // from a single-item array.
                LoadBalancingViewModel vm = new LoadBalancingViewModel()
                {
                    Result = result,
                    Tendon = tendonsVm.FirstOrDefault(t => t.Tendon == result.Tendon),
                    Load = this.load,
                    TendonLoad =
                        TendonDesignerViewModel.PreparePrestressLoadCase(new[] { result },
                            mainViewModel.ActualDesignMember, mainViewModel.LoadBalancingSett, false,
                            mainViewModel.Project.StructuralModel)
                };

                // Whole-member values first, then section values; both read TendonLoad.
                UpdateTendonLoadBalancing(vm);
                UpdateSectionLoadBalancing(vm);

                // Parent is set so that Index can report the 1-based position within view.
                vm.Parent = view;
                view.Add(vm);
            }

            // Every bound property is announced, since both the rows and the selection may have
            // changed.
            OnPropertyChanged("Data");
            OnPropertyChanged("BondedData");
            OnPropertyChanged("PretensionedData");
            OnPropertyChanged("ActualTendon");
            OnPropertyChanged("ActualBondedTendon");
            OnPropertyChanged("ActualPretensionedTendon");
            OnPropertyChanged("ActualBalancingVM");
            OnPropertyChanged("ActualBalancingBondedVM");
            OnPropertyChanged("ActualBalancingPretensionedVM");
            OnPropertyChanged("Document");
        }

        /// <summary>
        /// Update fields of model that are due to tendon for whole member.
        /// </summary>
        /// <param name="vm"></param>
        private void UpdateTendonLoadBalancing(LoadBalancingViewModel vm)
        {
            // Whole-member ratio: minus the integrated tendon load over the integrated applied
            // load in the chosen direction. Tendon Z sum −80 and applied Z sum 100 give 0.8, i.e.
            // 80 % balanced. An applied sum of zero gives an infinite or NaN ratio here, and
            // ExistInfinityValue is not changed.
            if (vm.TendonLoad != null)
            {
                LoadImpulse tendon = Sum(vm.TendonLoad.LoadsOnLine);
                LoadImpulse load = Sum(this.load.LoadsOnLine);

                vm.LoadBalancing = -GetLoadInDirection(tendon, forceType)/GetLoadInDirection(load, forceType);

                // Merging with factors 1 and 1 adds the tendon load to the applied load, giving
                // the unbalanced remainder; its positive and negative areas are then integrated
                // separately.
                var resultLoad = vm.TendonLoad.Merge(1, this.load, 1, new LoadingItemFactoryEC(null));

                // If the merge yields null, the unbalanced values stay as they were, zero on a new
                // row.
                if (resultLoad != null)
                {
                    LoadImpulse positive, negative;
                    SumPositiveNegative(resultLoad.LoadsOnLine, out positive, out negative);
                    vm.UnbalancedLoadPositive = GetLoadInDirection(positive, forceType);
                    vm.UnbalancedLoadNegative = GetLoadInDirection(negative, forceType);
                }
            }
            else
            {
                // Without a tendon load case, all whole-member values are zero.
                vm.LoadBalancing = 0;
                vm.UnbalancedLoadPositive = 0;
                vm.UnbalancedLoadNegative = 0;
            }
        }
        #region update sections

        void OnActualCssPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only a change of CssPosition triggers this, and only the section ratios of the
            // existing rows are recomputed.
            if (e.PropertyName == "CssPosition")
            {
                UpdateSectionLoadBalancing();
            }
        }

        /// <summary>
        /// Update fields of model that are due to section.
        /// </summary>
        private void UpdateSectionLoadBalancing()
        {
            // The flag is reset once before the loop, so it stays true if any row hits a zero
            // applied load.
            ExistInfinityValue = false;
            foreach (LoadBalancingViewModel vm in view)
            {
                UpdateSectionLoadBalancing(vm);
            }
        }

        /// <summary>
        /// Update fields of model that are due to section.
        /// </summary>
        /// <param name="vm"></param>
        private void UpdateSectionLoadBalancing(LoadBalancingViewModel vm)
        {
            // Relative position on the actual member, shifted inward by 1E-6 when at or beyond an
            // end: 0 becomes 0.000001 and 1 becomes 0.999999, so the evaluated point lies inside
            // the member.
            double section = actualCss.PositionOnActualMember;
            if (section <= 0)
            {
                section += 1E-6;
            }
            else if (section >= 1)
            {
                section -= 1E-6;
            }

            if (vm.TendonLoad != null)
            {
                // Intensities at the section, not integrated totals, so this ratio can differ from
                // the whole-member LoadBalancing.
                LoadImpulse tendon = LoadsInSection(vm.TendonLoad.LoadsOnLine, actualCss.ActualMember, section);
                LoadImpulse load = LoadsInSection(this.load.LoadsOnLine, actualCss.ActualMember, section);

                double lload = GetLoadInDirection(load, forceType);
                double ltendon = GetLoadInDirection(tendon, forceType);
                // With zero applied load at the section, a tendon load that is also zero makes the
                // denominator 1, so the ratio comes out as about zero instead of NaN; otherwise
                // the flag is set and the division yields an infinite value.
                if (lload.IsZero())
                {
                    if (ltendon.IsZero())
                    {
                        // when divide 0 by 0, then retur 1.0
                        lload = 1; 
                    }
                    else
                    {
                        ExistInfinityValue = true;
                    }
                }

                // Tendon −6 and applied 8 give 0.75.
                vm.LoadBalancingSections = -ltendon / lload;
            }
            else
            {
                // No tendon load case means a section ratio of zero.
                vm.LoadBalancingSections = 0;
            }
        }
        #region helpers         


        /// <summary>
        /// Returns force component in desired direction.
        /// If direction is something different that Fx, Fy, or Fz returns Fx.
        /// </summary>
        /// <param name="load"></param>
        /// <param name="force"></param>
        /// <returns></returns>
        double GetLoadInDirection(LoadImpulse load, ForceType force)
        {
            // Fy and Fz map to Y and Z; every other ForceType value falls back to X.
            switch (force)
            {
                case ForceType.Fy:
                    return load.Y;
                case ForceType.Fz:
                    return load.Z;
                case ForceType.Fx:
                default:
                    return load.X;
            }
        }
        #endregion
        #endregion
    }
}
