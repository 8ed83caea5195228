/*
 * Builds the member-check editor for SIA data: a member editor plus column, beam and time-axis
 * tabs, each either a single editor or a per-span list editor. Every data context change runs
 * SetChildrenBinding. It caches the first span's column, beam and time-axis data, wraps the member
 * in new view models, binds each child editor and picks single or list tabs by entry count. When
 * the member editor raises a type change, MemberTypeChanged recomputes which tabs are visible. It
 * adds rules for member type, SLS functionality, stage and fatigue flags. Both methods write the
 * same six visibility properties, so whichever runs last decides what is shown.
 */
using GALVENO.Services.Concrete.SIA;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using GALVENO.Services.MemberData.Concrete.SIA;
using GALVENO.StructModel.Structure;
using GALVENO.Concrete.SingleCheckProject;
using CI.Common;
using GALVENO.Services.MemberData.Concrete;

namespace GALVENO.UI.Concrete.ServicePoint.AddData
{
    /// <summary>
    /// Interaction logic for CheckMemberSIAControl.xaml
    /// </summary>
	public partial class CheckMemberSIAControl : GALVENO.UI.Common.ObjectViewModelControlBase
    {

        #region Properties
        /// <summary>
        /// Gets the member data.
        /// </summary>
        /// <value>
        /// The member data.
        /// </value>
		public GALVENO.Services.MemberData.Concrete.IConcreteMemberData MemberData { get; private set; }

        /// <summary>
        /// Gets the member beam data.
        /// </summary>
        /// <value>
        /// The member beam data.
        /// </value>
        public IBeamDataSIA MemberBeamData { get; private set; }

        /// <summary>
        /// Gets the member column data.
        /// </summary>
        /// <value>
        /// The member column data.
        /// </value>
		public IColumnDataSIA MemberColumnData { get; private set; }

        /// <summary>
        /// Gets the member time axis.
        /// </summary>
        /// <value>
        /// The member time axis.
        /// </value>
		public GALVENO.Services.Concrete.ITimeAxis MemberTimeAxis { get; private set; }
        #endregion
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="CheckMemberSIAControl"/> class.
        /// </summary>
		public CheckMemberSIAControl()
            : base()
        {
            // InitializeComponent creates the named child controls, so it must run before the
            // handler below touches concreteMemberDataSIAControl1.
            this.InitializeComponent();
            // Every later assignment of DataContext rebinds all child editors through
            // SetChildrenBinding.
            this.DataContextChanged += new DependencyPropertyChangedEventHandler(OnDataContextChanged);
            // A member type picked in the member editor changes which data tabs this control
            // shows.
            concreteMemberDataSIAControl1.MemberTypeChanged += new ConcreteMemberDataSIAControl.MemberTypeChangedEvent(MemberTypeChanged);
        }

        #endregion

        #region Methods

        /// <summary>
        /// The handler is registered only on this control's own DataContextChanged, so the sender
        /// is the control whose context changed.
        /// </summary>
        private static void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            CheckMemberSIAControl ctrl = sender as CheckMemberSIAControl;
            ctrl.SetChildrenBinding();
        }

        /// <summary>
        /// The sender is not read; SetChildrenBinding calls this with null. A data context that is
        /// not a ConcreteMemberDataVM leaves all tabs unchanged.
        /// </summary>
        private void MemberTypeChanged(object sender, MemberType newType)
        {
            if (this.DataContext != null && this.DataContext is ConcreteMemberDataVM)
            {
				var member = (this.DataContext as ConcreteMemberDataVM);

                // Columns show only column data. Example: with three column entries the list tab
                // shows and the single tab hides; with one entry or a null list the single tab
                // shows.
                if (newType == MemberType.Column)
                {
					var list = (member.MemberData as IConcreteMemberDataSIA).ColumnDataList;
                    if (list != null && list.Count > 1)
                    {
                        ColumnData.Visibility = Visibility.Collapsed;
                        ColumnDataList.Visibility = Visibility.Visible;
                    }
                    else
                    {
                        ColumnData.Visibility = Visibility.Visible;
                        ColumnDataList.Visibility = Visibility.Collapsed;
                    }

                    BeamData.Visibility = Visibility.Collapsed;
                    BeamDataList.Visibility = Visibility.Collapsed;

                    TimeAxis.Visibility = Visibility.Collapsed;
                    TimeAxisList.Visibility = Visibility.Collapsed;
                }
                else if (newType == MemberType.Stage)
                {
                    // Stage hides all six data tabs.
                    ColumnData.Visibility = Visibility.Collapsed;
                    ColumnDataList.Visibility = Visibility.Collapsed;

                    BeamData.Visibility = Visibility.Collapsed;
                    BeamDataList.Visibility = Visibility.Collapsed;

                    TimeAxis.Visibility = Visibility.Collapsed;
                    TimeAxisList.Visibility = Visibility.Collapsed;

                }
                else
                {
                    // Any other type shows beam data instead of column data.
                    ColumnData.Visibility = Visibility.Collapsed;
                    ColumnDataList.Visibility = Visibility.Collapsed;

                    // With no RcsModeler, beam tabs stay allowed. With a modeler, they stay
                    // allowed only if it offers SLS or the SLS beam deflection check uses the
                    // frequent combination.
                    bool makeVisible = true;
                    if (member.RcsModeler != null)
                    {
                        // The empty block keeps makeVisible true; only the else branch clears it.
                        if (member.RcsModeler.GetFunctionality().Any(c => c == RcsFuncion.SLS)
                            || member.MemberData.GetCalculationSetup().SLSBeamDeflectionCheck == DeflectionCheckType.FrequentCombination)
                        { }
                        else
                        {
                            makeVisible = false;
                        }
                    }
					// The count rule matches the column case. When makeVisible is false, both beam
					// tabs end up collapsed whatever the count.
					var list = (member.MemberData as IConcreteMemberDataSIA).BeamDataList;
                    if (list != null && list.Count > 1)
                    {
                        BeamData.Visibility = Visibility.Collapsed;
                        BeamDataList.Visibility = makeVisible ? Visibility.Visible : Visibility.Collapsed;
                    }
                    else
                    {
                        BeamData.Visibility = makeVisible ? Visibility.Visible : Visibility.Collapsed;
                        BeamDataList.Visibility = Visibility.Collapsed;
                    }
                    // IsStage overrides the beam choice just made and hides both beam tabs. The
                    // time axis then shows as a list for more than one entry, otherwise as a
                    // single editor.
                    if (member.IsStage)
                    {
                        BeamData.Visibility = Visibility.Collapsed;
                        BeamDataList.Visibility = Visibility.Collapsed;
                        var timeList = member.MemberData.TimeAxisList;
                        if (timeList != null && timeList.Count > 1)
                        {
                            TimeAxis.Visibility = Visibility.Collapsed;
                            TimeAxisList.Visibility = Visibility.Visible;
                        }
                        else
                        {
                            TimeAxis.Visibility = Visibility.Visible;
                            TimeAxisList.Visibility = Visibility.Collapsed;
                        }
                        // If entry 1011 exists in DE.Instance.Data and its value, read as uint, is
                        // 0, both time-axis tabs are hidden. A missing entry leaves value null and
                        // the choice above stands.
                        object value;
                        ((IDictionary<int, object>)DE.Instance.Data).TryGetValue(1011, out value);
                        if (value != null && (uint)value < 1)
                        {
                            TimeAxis.Visibility = Visibility.Collapsed;
                            TimeAxisList.Visibility = Visibility.Collapsed;
                        }
                    }
                    else
                    {
                        // For non-stage members the time-axis tabs appear only when IsFatigue is
                        // true. The list-versus-single choice still follows the entry count.
                        bool makeVisibleTimeAxis = member.IsFatigue;
                        var timeList = member.MemberData.TimeAxisList;
                        if (timeList != null && timeList.Count > 1)
                        {
                            TimeAxis.Visibility = Visibility.Collapsed;
                            TimeAxisList.Visibility = makeVisibleTimeAxis ? Visibility.Visible : Visibility.Collapsed;
                        }
                        else
                        {
                            TimeAxis.Visibility = makeVisibleTimeAxis ? Visibility.Visible : Visibility.Collapsed;
                            TimeAxisList.Visibility = Visibility.Collapsed;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Rebinds every child editor to the first span (index 0) of the current member and picks
        /// single or per-span tabs. Any data context other than a ConcreteMemberDataVM leaves the
        /// tabs as they are.
        /// </summary>
        private void SetChildrenBinding()
        {
            // Caches span 0's data for the single editors. An entry of a non-SIA type becomes null
            // through the as casts.
            if (this.DataContext is ConcreteMemberDataVM)
            {
                MemberData = (this.DataContext as ConcreteMemberDataVM).MemberData;
                MemberBeamData = (this.DataContext as ConcreteMemberDataVM).MemberData.GetBeamData(0, false) as IBeamDataSIA;
				MemberColumnData = (this.DataContext as ConcreteMemberDataVM).MemberData.GetColumnData(0) as IColumnDataSIA;
				MemberTimeAxis = (this.DataContext as ConcreteMemberDataVM).MemberData.GetTimeAxis(0);
            }
            // An empty path binds the target property to the Source object itself rather than to a
            // member of it.
            var memberBinding = new System.Windows.Data.Binding("");
            GALVENO.Services.MemberData.Concrete.IConcreteMemberData originalMember = null;
            if (this.DataContext is ConcreteMemberDataVM )
            {
                // The original member data goes to the member editor's Model property, and the
                // current MemberData goes to its DataContext. Each is wrapped in its own new
                // ConcreteMemberDataBaseSIAVM.
                originalMember = (this.DataContext as ConcreteMemberDataVM).OriginalMemberData;
            }
            // For other contexts nothing is rebound, tab visibility stays as it was, and the
            // cached properties keep their earlier values.
            if (!(this.DataContext is ConcreteMemberDataVM))
            {
                return;
            }
            memberBinding.Source = new ConcreteMemberDataBaseSIAVM(originalMember, (this.DataContext as ConcreteMemberDataVM).RcsModeler);
			concreteMemberDataSIAControl1.SetBinding(ConcreteMemberDataSIAControl.ModelProperty, memberBinding);

            var memberDataBinding = new System.Windows.Data.Binding("");
            memberDataBinding.Source = new ConcreteMemberDataBaseSIAVM(this.MemberData, (this.DataContext as ConcreteMemberDataVM).RcsModeler);
			concreteMemberDataSIAControl1.SetBinding(ConcreteMemberDataSIAControl.DataContextProperty, memberDataBinding);


            var columnBinding = new System.Windows.Data.Binding("");
            columnBinding.Source = MemberColumnData;
            // The column editor gets the modeler directly as well as the column data through its
            // binding.
            columnDataSIAControl1.RcsModeler = (this.DataContext as ConcreteMemberDataVM).RcsModeler;
			columnDataSIAControl1.SetBinding(ColumnDataSIAControl.DataContextProperty, columnBinding);

            var beamBinding = new System.Windows.Data.Binding("");
            beamBinding.Source = MemberBeamData;
            beamDataSIAControl1.SetBinding(BeamDataSIAControl.DataContextProperty, beamBinding);

            var axisBinding = new System.Windows.Data.Binding("");
            // The time-axis view model carries the stage, fatigue and CanFix2D flags and the
            // modeler, alongside span 0's time axis.
            axisBinding.Source = new TimeAxisControlVM(MemberTimeAxis, (this.DataContext as ConcreteMemberDataVM).IsStage, (this.DataContext as ConcreteMemberDataVM).IsFatigue, (this.DataContext as ConcreteMemberDataVM).CanFix2D, (this.DataContext as ConcreteMemberDataVM).RcsModeler);
			timeAxisControl1.SetBinding(TimeAxisControl.DataContextProperty, axisBinding);

            if (this.DataContext is ConcreteMemberDataVM)
            {
				// List editors are bound only when there is more than one entry. Otherwise the
				// span-0 single editors bound above are shown, and the list controls keep whatever
				// they held before.
				var list = (this.DataContext as ConcreteMemberDataVM).MemberData as IConcreteMemberDataSIA;

				var columnList = list.ColumnDataList;
                if (columnList != null && columnList.Count > 1)
                {
                    var columnListBinding = new System.Windows.Data.Binding("");
                    columnListBinding.Source = columnList;
                    columnDataListSIAControl1.RcsModeler = (this.DataContext as ConcreteMemberDataVM).RcsModeler;
					columnDataListSIAControl1.SetBinding(ColumnDataListSIAControl.DataContextProperty, columnListBinding);
                    ColumnData.Visibility = Visibility.Collapsed;
                    ColumnDataList.Visibility = Visibility.Visible;
                }
                else
                {
                    ColumnData.Visibility = Visibility.Visible;
                    ColumnDataList.Visibility = Visibility.Collapsed;
                }

				var beamList = (this.DataContext as ConcreteMemberDataVM).MemberData as IConcreteMemberDataSIA;
				var beamDataList = beamList.BeamDataList;
				// Example: two beam entries bind the list control to the whole list and show
				// BeamDataList. A single entry shows BeamData with span 0.
				if (beamDataList != null && beamDataList.Count > 1)
                {
                    var beamListBinding = new System.Windows.Data.Binding("");
					beamListBinding.Source = beamDataList;
                    beamDataListSIAControl.SetBinding(BeamDataListSIAControl.DataContextProperty, beamListBinding);

                    BeamData.Visibility = Visibility.Collapsed;
                    BeamDataList.Visibility = Visibility.Visible;

                }
                else
                {
                    BeamData.Visibility = Visibility.Visible;
                    BeamDataList.Visibility = Visibility.Collapsed;
                }


				var timeAxisList = (this.DataContext as ConcreteMemberDataVM).MemberData.TimeAxisList;
				if (timeAxisList != null && timeAxisList.Count > 1)
                {

					// The list control gets the same flags and modeler as the single time-axis
					// view model, set before its DataContext binding.
					timeAxisListControl.IsStage = (this.DataContext as ConcreteMemberDataVM).IsStage;
					timeAxisListControl.IsFatigue = (this.DataContext as ConcreteMemberDataVM).IsFatigue;
					timeAxisListControl.CanFix2D = (this.DataContext as ConcreteMemberDataVM).CanFix2D;
					timeAxisListControl.RcsModeler = (this.DataContext as ConcreteMemberDataVM).RcsModeler;
                    var timeAxisListBinding = new System.Windows.Data.Binding("");
                    timeAxisListBinding.Source = timeAxisList;
                    timeAxisListControl.SetBinding(TimeAxisListControl.DataContextProperty, timeAxisListBinding);

                    TimeAxis.Visibility = Visibility.Collapsed;
                    TimeAxisList.Visibility = Visibility.Visible;
                }
                else
                {
                    TimeAxis.Visibility = Visibility.Visible;
                    TimeAxisList.Visibility = Visibility.Collapsed;
                }

            }

            // The visibility set above depends only on entry counts. A Stage member reruns
            // MemberTypeChanged so all data tabs collapse. Other types keep the count-based result
            // until the member editor raises a type change.
            if (MemberData.MemberType == MemberType.Stage)
            {
                this.MemberTypeChanged(null, MemberType.Stage);
            }

            if (this.tabControl1 != null)
            {
                // After every rebinding the first tab is selected again.
                tabControl1.SelectedIndex = 0;
            }
        }

        #endregion
    }
}
