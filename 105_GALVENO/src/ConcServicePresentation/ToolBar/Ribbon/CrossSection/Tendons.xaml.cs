/*
 * Tendons ribbon tab that shows, hides and enables its tendon, reinforcement-point, shifting and
 * export groups for the section selected in the bound SingleCheckViewModel. UpdateVisibility
 * reruns the whole calculation whenever it is called, including from the ShapeType setter, and
 * does nothing when the data context is of another type. Functionality flags from the project's
 * RcsModeler gate editing: without AllFunctionality the remove-tendon button is disabled and
 * hidden, and with OnlyReadMRlink the tendon, shifting and export groups are hidden after every
 * other setting.
 */
using GALVENO.ConcServicePresentation.ToolBar.Ribbon.CrossSection;
using CI.Geometry2D;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.StructModel.Libraries.Rebars;
using GALVENO.UI.Concrete.ServicePoint;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;


namespace GALVENO.ConcServicePresentation.ToolBar.Ribbon.CrossSection
{
    /// <summary>
    /// Логика взаимодействия для Tendons.xaml
    /// </summary>
    public partial class Tendons : Fluent.RibbonTabItem, IUpdateVisibility
    {
        private ShapeType? shapeType;

        /// <summary>
        /// Setting the value stores it and immediately reruns UpdateVisibility; the getter is
        /// private.
        /// </summary>
        public ShapeType? ShapeType
        {
            private get { return shapeType; }
            set
            {
                shapeType = value;
                UpdateVisibility();
            }
        }

        public Tendons()
        {
            InitializeComponent();
        }

        public void UpdateVisibility()
        {

            if (this.DataContext is SingleCheckViewModel context)
            {
                bool HaveAllFuncionality = context.Project.RcsModeler.GetFunctionality().Any(c => c == RcsFuncion.AllFunctionality);
                if (context.SelectedSingleCheckSection != null
                    && context.SelectedSingleCheckSection.ReinfSection != null)
                {
                    var bars = ((context.SelectedSingleCheckSection.ReinfSection.LongReinf.Groups.Count > 0)
                        || (context.SelectedSingleCheckSection.ReinfSection.ShearReinf.Stirrups.Count > 0))
                        ? true : false;
                    // Tendon and duct flags are true only when the list exists and has at least
                    // one layer.
                    var tendon = (context.SelectedSingleCheckSection.ReinfSection.TendonLayers != null
                         && context.SelectedSingleCheckSection.ReinfSection.TendonLayers.Count > 0) ? true : false;
                    var ducts = (context.SelectedSingleCheckSection.ReinfSection.TendonDuctLayers != null
                         && context.SelectedSingleCheckSection.ReinfSection.TendonDuctLayers.Count > 0) ? true : false;

                    this.ExportReinfSection.UpdateVisibility();
                    if (HaveAllFuncionality)
                    {
                        // Remove stays enabled when either tendons or ducts exist; without full
                        // functionality it is forced off further down.
                        this.RibbonGroupGrcs.removeTendon.IsEnabled = (tendon || ducts);
                    }
                    GeneralCssArcEdges(context.SelectedSingleCheckSection.ReinfSection);
                    (DataContext as SingleCheckViewModel).TendonDimLineSettingVM.DimLineSetting = (DataContext as SingleCheckViewModel).SelectedSingleCheckSection.ReinfSection.TendonDimLineSetting;

                    // On this tab the reinforcement-point group shows only the tendon toggle.
                    RibbonGroupReinfSectPoints.OnOffDepictReinfBars.Visibility = Visibility.Collapsed;
                    RibbonGroupReinfSectPoints.OnOffDepictTendons.Visibility = Visibility.Visible;
                    RibbonGroupReinfSectPoints.StirrupsShape.Visibility = Visibility.Collapsed;
                    RibbonGroupReinfSectPoints.dimLines.Visibility = Visibility.Collapsed;
                    // The remove button is visible only with full functionality and an existing
                    // cross-section.
                    var visibility = (HaveAllFuncionality && context.SelectedSingleCheckSection.ReinfSection.CrossSection != null) ? Visibility.Visible : Visibility.Collapsed;                    
                    this.RibbonGroupGrcs.removeTendon.Visibility = visibility;
                }
                // Shifting and section-dependent group visibility need a selected section.
                if (context.SelectedSingleCheckSection != null)
                {
                    this.RibbonGroupShifting.Visibility = RibbonControl.GetShiftGroupVisibility(context.SelectedSingleCheckSection.ReinfSection, context.SelectedSingleCheckSection.CheckMember, context.Project.RcsModeler);
                    this.RibbonGroupShifting.UpdateVisibility();
                    // The tendon group is hidden when the section is a ReinfSection2D.
                    this.RibbonGroupGrcs.Visibility = context.SelectedSingleCheckSection.ReinfSection is ReinfSection2D ? Visibility.Collapsed : Visibility.Visible;
                }
                if (!HaveAllFuncionality)
                {
                     this.RibbonGroupGrcs.removeTendon.IsEnabled = false;
                }
                // MRLink - new Tab during MR
                if (context.Project.RcsModeler.GetFunctionality().Any(c => c == RcsFuncion.OnlyReadMRlink))
                {
                    RibbonGroupGrcs.Visibility = Visibility.Collapsed;                    
                    RibbonGroupShifting.Visibility = Visibility.Collapsed;
                    ExportReinfSection.Visibility = Visibility.Collapsed;
                }
            }
        }

        /// <summary>
        /// Returns true only when the section uses a general reinforcement shape and some component
        /// outline contains a segment that is not a LineSegment2D; for example an outline of four
        /// line segments gives false. A null section, null cross-section or components, or no
        /// components also gives false.
        /// </summary>
        bool GeneralCssArcEdges(IReinforcedSection reinfSection)
        {
            if (reinfSection == null
                || (reinfSection.CrossSection == null)
                || (reinfSection.CrossSection.Components == null)
                || (reinfSection.CrossSection.Components.Items.Count < 1)) { return false; }

            if (reinfSection.GeneralReinfShapeType)
            {
                foreach (var component in reinfSection.CrossSection.Components.Items)
                {
                    if (component!=null && component.Geometry != null && component.Geometry.Outline != null)
                    {
                        if (component.Geometry.Outline.Segments.Any(s => !(s is LineSegment2D)))
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }
    }
}
