/*
 * Drives a WPF panel that edits one concrete member. Each time its DataContext becomes a
 * ConcreteMemberDataVM, SetChildrenBinding takes the member's first-span column, beam, wall, slab
 * and time-axis objects, binds each to its child editor, and picks the single or list editor by
 * entry count. When the header editor reports a new member type, MemberTypeChanged works out which
 * panels to show. It uses the type, the slab subtype, the fire-resistance setting, the modeler's
 * functionality list and the stage and fatigue flags. Both methods read the same DataContext, and
 * SetChildrenBinding calls MemberTypeChanged itself only for slabs.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Linq;
using CI.Common;
using CI.DataModel;
using CI.ProjectData;
using GALVENO.Services.MemberData.Concrete;
using GALVENO.Services.MemberData.Concrete.Ec2;
using GALVENO.StructModel.Structure;
using GALVENO.UI.Common;
using GALVENO.Concrete.SingleCheckProject;
using GALVENO.Services.Concrete.Ec2;
using GALVENO.Services.Concrete;

namespace GALVENO.UI.Concrete.ServicePoint.AddData
{
	/// <summary>
	/// Interaction logic for CheckMemberEc2Control.xaml
	/// </summary>
	public partial class CheckMemberEc2Control : ObjectViewModelControlBase
	{
		public CheckMemberEc2Control()
		{
			InitializeComponent();
			// With this handler, every DataContext swap rebuilds all child bindings, and the next
			// line makes every type change raised by the header editor recompute panel visibility.
			DataContextChanged += OnDataContextChanged;

			concreteMemberDataEc2Control1.MemberTypeChanged += new ConcreteMemberDataEc2Control.MemberTypeChangedEvent(MemberTypeChanged);
		}
      
		/// <summary>
		/// These are set only by SetChildrenBinding, from the member held by the current view
		/// model; the per-span items are always the ones at index 0.
		/// </summary>
		public IConcreteMemberData MemberData { get; private set; }
		public IBeamDataEc2 MemberBeamData { get; private set; }
		public IColumnDataEc2 MemberColumnData { get; private set; }
		public IWallDataEc2 MemberWallData { get; private set; }
		public ISlabDataEc2 MemberSlabData { get; private set; }
		public ITimeAxis MemberTimeAxis { get; private set; }

		/// <summary>
		/// The handler is static, so it gets the instance from sender; it is attached only in this
		/// class's constructor, so sender is this control.
		/// </summary>
		private static void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
            (sender as CheckMemberEc2Control).SetChildrenBinding();
		}

        /// <summary>
        /// Sets the Visibility of each data panel for the given member type and two-way slab
        /// subtype. Nothing changes unless the DataContext is a ConcreteMemberDataVM. Sender is not
        /// read, which lets SetChildrenBinding call it with null.
        /// </summary>
        private void MemberTypeChanged(object sender,MemberType newType, TwoWaySlabType newTwoWayType)
        {
			// The null-conditional chain yields null when ContainerStorage is missing, and
			// FirstOrDefault yields null when no IProjectData container is registered.
			IProjectData projectData = ContainerStorage?.GetContainer<IProjectData>().FirstOrDefault();
			ICodeDependentData codeData = projectData?.CodeDependentData;
            if (DataContext != null && DataContext is ConcreteMemberDataVM dataContext)
            {
                // Column: exactly one column panel is shown. The list editor is used when there is
                // more than one column entry (for example 3 entries), and the single editor when
                // there are 0 or 1 entries or the list is null. Every beam, wall, slab and
                // time-axis panel is hidden.
                if (newType == MemberType.Column)
                {
                    IConcreteMemberDataEc2 memberData = (dataContext.MemberData as IConcreteMemberDataEc2);
                    var result = memberData.ColumnDataList;
                    if (result != null && result.Count > 1)
                    {
                        ColumnData.Visibility = System.Windows.Visibility.Collapsed;
                        ColumnDataList.Visibility = System.Windows.Visibility.Visible;
                    }
                    else
                    {
                        ColumnData.Visibility = System.Windows.Visibility.Visible;
                        ColumnDataList.Visibility = System.Windows.Visibility.Collapsed;
                    }
                
                    BeamData.Visibility = System.Windows.Visibility.Collapsed;
                    WallData.Visibility = System.Windows.Visibility.Collapsed;
                    SlabData.Visibility = System.Windows.Visibility.Collapsed;
					BeamDataList.Visibility = System.Windows.Visibility.Collapsed;
                    TimeAxis.Visibility = System.Windows.Visibility.Collapsed;
                    TimeAxisList.Visibility = System.Windows.Visibility.Collapsed;
                }
                else if (newType == MemberType.Slab)
                {
                    ColumnData.Visibility = System.Windows.Visibility.Collapsed;
                    ColumnDataList.Visibility = System.Windows.Visibility.Collapsed;
            
                    BeamData.Visibility = System.Windows.Visibility.Collapsed;
					BeamDataList.Visibility = System.Windows.Visibility.Collapsed;
                    TimeAxis.Visibility = System.Windows.Visibility.Collapsed;
                    TimeAxisList.Visibility = System.Windows.Visibility.Collapsed;
                    // Slab: only the fire-resistance check brings up an extra panel. Subtype Beam
                    // shows SlabData, subtype Wall shows WallData, and with the check off both
                    // stay hidden.
                    if (newTwoWayType == TwoWaySlabType.Beam && projectData.FireResistanceCheck)
                    {
                        SlabData.Visibility = System.Windows.Visibility.Visible;
                        WallData.Visibility = System.Windows.Visibility.Collapsed;
                    }
                    else if (newTwoWayType == TwoWaySlabType.Wall && projectData.FireResistanceCheck)
                    {
                        WallData.Visibility = System.Windows.Visibility.Visible;
                        SlabData.Visibility = System.Windows.Visibility.Collapsed;
                    }
                    else
                    {
                        WallData.Visibility = System.Windows.Visibility.Collapsed;
                        SlabData.Visibility = System.Windows.Visibility.Collapsed;
                    }
                }
                else
                {
                    ColumnData.Visibility = System.Windows.Visibility.Collapsed;
                    ColumnDataList.Visibility = System.Windows.Visibility.Collapsed;

                    WallData.Visibility = System.Windows.Visibility.Collapsed;
                    SlabData.Visibility = System.Windows.Visibility.Collapsed;

                    // The beam panel starts as Visible. It is collapsed when a modeler is present
                    // and either it lacks T4961 while the deflection check is not
                    // First_Yield_Of_Reinf_Bars, or the view model reports IsEn1992_2. With no
                    // modeler it stays visible.
                    System.Windows.Visibility visibility = System.Windows.Visibility.Visible;
                    if (dataContext.RcsModeler != null)
                    {
                        if (!dataContext.RcsModeler.GetFunctionality().Any(c => c == RcsFuncion.T4961) && dataContext.MemberData.GetCalculationSetup().SLSBeamDeflectionCheck != DeflectionCheckType.First_Yield_Of_Reinf_Bars)
                        {
                            visibility = System.Windows.Visibility.Collapsed;
                        }

                        if(dataContext.IsEn1992_2)
                        {
                            visibility = System.Windows.Visibility.Collapsed;
						}
                    }

                    // The chosen visibility goes to the list editor when there are two or more
                    // beam entries, and otherwise to the single editor; the other one is always
                    // collapsed.
                    IList<IBeamDataEc2> result = (dataContext.MemberData as IConcreteMemberDataEc2).BeamDataList;
                    if (result != null && result.Count > 1)
                    {
                        BeamData.Visibility = System.Windows.Visibility.Collapsed;
                        BeamDataList.Visibility = visibility;
                    }
                    else
                    {
                        BeamData.Visibility = visibility;
                        BeamDataList.Visibility = System.Windows.Visibility.Collapsed;
                    }

                        // Stage mode overrides the beam result above: both beam panels are hidden
                        // and a time-axis panel is shown instead, in list form when there is more
                        // than one time axis.
                        if (dataContext.IsStage)
                        {
                            BeamData.Visibility = System.Windows.Visibility.Collapsed;
                            BeamDataList.Visibility = System.Windows.Visibility.Collapsed;
                            IList<ITimeAxis> temeAxisList = dataContext.MemberData.TimeAxisList;
                            if (temeAxisList != null && temeAxisList.Count > 1)
                            {
                                TimeAxis.Visibility = System.Windows.Visibility.Collapsed;
                                TimeAxisList.Visibility = System.Windows.Visibility.Visible;
                            }
                            else
                            {
                                TimeAxis.Visibility = System.Windows.Visibility.Visible;
                                TimeAxisList.Visibility = System.Windows.Visibility.Collapsed;
                            }

                            object basicFunctions;
                            DE.Instance.Data.TryGetValue(1003, out basicFunctions);
                            // The value is compared as a uint, and < 1u holds only for 0, so a
                            // stored 0 hides both time-axis panels. When the key is absent,
                            // basicFunctions stays null and the panels keep the visibility set
                            // just above.
                            if (basicFunctions != null && (uint)basicFunctions < 1u)
                            {
                                TimeAxis.Visibility = System.Windows.Visibility.Collapsed;
                                TimeAxisList.Visibility = System.Windows.Visibility.Collapsed;
                            }
                        }
                        else
                        {
                            // Outside stage mode the time axis is shown only for fatigue checks,
                            // again in list form for more than one entry; the beam panels keep the
                            // visibility chosen above.
                            bool visible = dataContext.IsFatigue;
                            IList<ITimeAxis> temeAxisList = dataContext.MemberData.TimeAxisList;
                            if (temeAxisList != null && temeAxisList.Count > 1)
                            {
                                TimeAxis.Visibility = System.Windows.Visibility.Collapsed;
                                TimeAxisList.Visibility = visible ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
                            }
                            else
                            {
                                TimeAxis.Visibility = visible ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
                                TimeAxisList.Visibility = System.Windows.Visibility.Collapsed;
                            }
                        }

                }
            }
        }
        /// <summary>
        /// When the DataContext is a ConcreteMemberDataVM, this caches the member's first-span
        /// items, sets editability, binds each child editor and chooses single or list editors. The
        /// slab pass after the if block runs in every case.
        /// </summary>
        private void SetChildrenBinding()
		{
            if (DataContext is ConcreteMemberDataVM)
            {
                MemberData = (DataContext as ConcreteMemberDataVM).MemberData;
                MemberBeamData = ((DataContext as ConcreteMemberDataVM).MemberData.GetBeamData(0, false)) as IBeamDataEc2;
                MemberSlabData = ((DataContext as ConcreteMemberDataVM).MemberData as ConcreteMemberDataEc2).GetSlabData(0);
                MemberWallData =((DataContext as ConcreteMemberDataVM).MemberData as ConcreteMemberDataEc2).GetWallData(0);
                MemberColumnData = ((DataContext as ConcreteMemberDataVM).MemberData.GetColumnData(0)) as IColumnDataEc2;
                MemberTimeAxis = (DataContext as ConcreteMemberDataVM).MemberData.GetTimeAxis(0);
                IRcsModeler modler = (DataContext as ConcreteMemberDataVM).RcsModeler;
                // All editors are enabled first so that an earlier disabled state does not carry
                // over, then disabled again when the modeler offers EditingTemplateFunction. The
                // wall and slab editors are not part of this toggle.
                concreteMemberDataEc2Control1.IsEnabled = true;
                columnDataEc2Control1.IsEnabled = true;
                columnDataListEc2Control.IsEnabled = true;
                beamDataEc2Control1.IsEnabled = true;
                beamDataListEc2Control.IsEnabled = true;
                timeAxisControl1.IsEnabled = true;
                timeAxisListControl.IsEnabled = true;
                if (modler != null)
                {
                    if (modler.GetFunctionality().Any(c => c == RcsFuncion.EditingTemplateFunction))
                    {
                        concreteMemberDataEc2Control1.IsEnabled = false;
                        columnDataEc2Control1.IsEnabled = false;
                        columnDataListEc2Control.IsEnabled = false;
                        beamDataEc2Control1.IsEnabled = false;
                        beamDataListEc2Control.IsEnabled = false;
                        timeAxisControl1.IsEnabled = false;
                        timeAxisListControl.IsEnabled = false;
                    }
                }
                // An empty path binds to the Source object itself. The header editor gets two view
                // models with the same modeler: its Model property wraps OriginalMemberData, and
                // its DataContext wraps the current MemberData.
                Binding memberDataBaseBinding = new Binding("");
                IConcreteMemberData originalMemberData = null;
                if (DataContext is ConcreteMemberDataVM)
                {
                    originalMemberData = (DataContext as ConcreteMemberDataVM).OriginalMemberData;
                }
                memberDataBaseBinding.Source = new ConcreteMemberDataBaseEc2VM(originalMemberData, modler);
                concreteMemberDataEc2Control1.SetBinding(ConcreteMemberDataEc2Control.ModelProperty, memberDataBaseBinding);
                Binding binding = new Binding("");
                binding.Source = new ConcreteMemberDataBaseEc2VM((DataContext as ConcreteMemberDataVM).MemberData, modler);
                concreteMemberDataEc2Control1.SetBinding(DataContextProperty, binding);
                Binding columnDataBinding = new Binding("");
                columnDataBinding.Source = MemberColumnData;
                // The modeler is handed to the column editor before its DataContext is bound; the
                // beam and list editors follow the same order.
                columnDataEc2Control1.RcsModeler = modler;
                columnDataEc2Control1.SetBinding(ColumnDataEc2Control.DataContextProperty, columnDataBinding);

                // This binding only gets its Source further down, and is applied only when there
                // are two or more column entries.
                Binding columnDataListBinding = new Binding("");
				
                 
                Binding wallDataBinding = new Binding("");
                wallDataBinding.Source = MemberWallData;
				wallDataEc2Control1.SetBinding(WallDataEc2Control.DataContextProperty, wallDataBinding);

                Binding slabDataBinding = new Binding("");
                slabDataBinding.Source = MemberSlabData;
				slabDataEc2Control1.SetBinding(SlabDataEc2Control.DataContextProperty, slabDataBinding);

                Binding beamDataBinding = new Binding("");
                beamDataBinding.Source = MemberBeamData;
                beamDataEc2Control1.RcsModeler = modler;
				beamDataEc2Control1.SetBinding(BeamDataEc2Control.DataContextProperty, beamDataBinding);

                Binding timeAxisBinding = new Binding("");
                // The single time-axis editor gets the stage, fatigue and CanFix2D flags inside
                // its view model, whereas the list editor below receives them as properties.
                timeAxisBinding.Source = new TimeAxisControlVM(MemberTimeAxis, (DataContext as ConcreteMemberDataVM).IsStage, (DataContext as ConcreteMemberDataVM).IsFatigue, (DataContext as ConcreteMemberDataVM).CanFix2D, modler);
				timeAxisControl1.SetBinding(TimeAxisControl.DataContextProperty, timeAxisBinding);

                // List editors are bound only for two or more entries. With fewer, the list editor
                // keeps its previous DataContext and only the single editor is made visible. The
                // visibilities here follow entry counts alone.
                var result = ((DataContext as ConcreteMemberDataVM).MemberData as IConcreteMemberDataEc2).ColumnDataList;
                if (result != null && result.Count > 1)
                {
                    columnDataListBinding.Source = result;
					columnDataListEc2Control.RcsModeler = modler;
					columnDataListEc2Control.SetBinding(ColumnDataListEc2Control.DataContextProperty, columnDataListBinding);
                    ColumnData.Visibility = System.Windows.Visibility.Collapsed;
                    ColumnDataList.Visibility = System.Windows.Visibility.Visible;
                }
                else
                {
                    ColumnData.Visibility = System.Windows.Visibility.Visible;
                    ColumnDataList.Visibility = System.Windows.Visibility.Collapsed;
                }

                IList<IBeamDataEc2> result2 = ((DataContext as ConcreteMemberDataVM).MemberData as IConcreteMemberDataEc2).BeamDataList;
                if (result2 != null && result2.Count > 1)
                {
                    Binding beamDataListBinding = new Binding("");
                    beamDataListBinding.Source = result2;
					beamDataListEc2Control.RcsModeler = modler;
					beamDataListEc2Control.SetBinding(BeamDataListEc2Control.DataContextProperty, beamDataListBinding);
                    BeamData.Visibility = System.Windows.Visibility.Collapsed;
                    BeamDataList.Visibility = System.Windows.Visibility.Visible;
                }
                else
                {
                    BeamData.Visibility = System.Windows.Visibility.Visible;
                    BeamDataList.Visibility = System.Windows.Visibility.Collapsed;
                }

                IList<ITimeAxis> result3 = (DataContext as ConcreteMemberDataVM).MemberData.TimeAxisList;
                if (result3 != null && result3.Count > 1)
                {
                    // The flags and modeler are set on the list control before its DataContext is
                    // bound.
                    timeAxisListControl.IsStage = (DataContext as ConcreteMemberDataVM).IsStage;
                    timeAxisListControl.IsFatigue = (DataContext as ConcreteMemberDataVM).IsFatigue;
                    timeAxisListControl.CanFix2D = (DataContext as ConcreteMemberDataVM).CanFix2D;
                    timeAxisListControl.RcsModeler = modler;

                    Binding timeAxisListBinding = new Binding("");
                    timeAxisListBinding.Source = result3;
                    timeAxisListControl.SetBinding(TimeAxisListControl.DataContextProperty, timeAxisListBinding);
                    TimeAxis.Visibility = System.Windows.Visibility.Collapsed;
                    TimeAxisList.Visibility = System.Windows.Visibility.Visible;
                }
                else
                {
                    TimeAxis.Visibility = System.Windows.Visibility.Visible;
                    TimeAxisList.Visibility = System.Windows.Visibility.Collapsed;
                }
            }

            // This runs even when the DataContext is not a ConcreteMemberDataVM. It then reads the
            // MemberData kept from an earlier call, if there was one. Only slabs get a recompute
            // here, because the wall and slab tabs are otherwise hidden.
            if (MemberData != null && MemberData.MemberType == MemberType.Slab)
            {
                MemberTypeChanged(null, MemberData.MemberType, MemberData.TwoWaySlabType);
            }
            else
            {
                WallData.Visibility = System.Windows.Visibility.Collapsed;
                SlabData.Visibility = System.Windows.Visibility.Collapsed;
            }
            // Every rebuild returns the tab control to its first tab, so each newly bound member
            // opens on the same page.
            if (tabControl1 != null)
            {
                tabControl1.SelectedIndex = 0;
            }
        }
        
    }
}
