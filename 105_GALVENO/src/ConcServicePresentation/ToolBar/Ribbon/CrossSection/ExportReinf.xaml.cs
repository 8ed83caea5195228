/*
 * Decides which reinforced-section import and export ribbon commands are shown or enabled, based
 * on the section selected in a SingleCheckViewModel data context. UpdateVisibility reads the
 * selected section's reinforcement, its member type, the modeler's functionality list and a flag
 * in a shared data store. It then sets Visibility and IsEnabled on named controls in a fixed
 * order, and later assignments override earlier ones. It also trims the import gallery the first
 * time it holds exactly four items. GalleryImage is a plain property bag with a tooltip, an image
 * source and a command parameter.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Fluent;
using GALVENO.ConcServicePresentation.Helpers;
using GALVENO.UI.Concrete.ServicePoint;
using GALVENO.UI.Concrete;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.Services.Concrete.ServicePoint;
using GALVENO.Services.Concrete.StressLosses;
using GALVENO.ConcServicePresentation.Windows;
using GALVENO.Concrete.SingleCheckProject;
using GALVENO.Concrete.DataModel;
using GALVENO.Services.MemberData.Concrete;
using GALVENO.StructModel.Structure;

namespace GALVENO.ConcServicePresentation.ToolBar.Ribbon.CrossSection
{
  /// <summary>
  /// Interaction logic for ExportReinfSection.xaml
  /// </summary>
  public partial class ExportReinfSection : RibbonGroupBox
  {
    public ExportReinfSection()
    {
      InitializeComponent();

    }

    /// <summary>
    /// Does nothing unless DataContext is a SingleCheckViewModel whose selected section has a
    /// reinforced section. Nothing in this class reacts to changes, so the state is applied only
    /// when this method is called.
    /// </summary>
    public void UpdateVisibility()
    {
      if (this.DataContext is SingleCheckViewModel)
      {
        SingleCheckViewModel scvm = this.DataContext as SingleCheckViewModel;
        if (scvm.SelectedSingleCheckSection != null && scvm.SelectedSingleCheckSection.ReinfSection != null)
        {
          IReinforcedSection reinfSect = scvm.SelectedSingleCheckSection.ReinfSection;
          IConcreteMemberData memberData = scvm.SelectedSingleCheckSection.CheckMember.GetAttribute<IConcreteMemberData>();
          // GetAttribute can yield null here, and null member data counts as not a chord.
          bool isChord = memberData != null && memberData.MemberType == MemberType.Chord;
          if (reinfSect != null)
          {
            // canImport holds when the modeler lists IdeaSection. canImport2 holds when it lists
            // Summary or Publisher.
            var canImport = scvm.Project.RcsModeler.GetFunctionality().Any(c => c == Concrete.SingleCheckProject.RcsFuncion.IdeaSection);
            var canImport2 = scvm.Project.RcsModeler.GetFunctionality().Any(c => c == Concrete.SingleCheckProject.RcsFuncion.Summary || c == Concrete.SingleCheckProject.RcsFuncion.Publisher);

            // With either functionality, unsupported commands are collapsed; otherwise they stay
            // visible but are disabled. Slabs lose all six commands. Chord members lose the
            // complete and CSS ones but keep the tendon ones.
            if (canImport || canImport2)
            {
              ImportComplete.Visibility = (scvm.SelectedCheckSection is StandardSlab || isChord) ? Visibility.Collapsed : Visibility.Visible;
              ImportCss.Visibility = (scvm.SelectedCheckSection is StandardSlab || isChord) ? Visibility.Collapsed : Visibility.Visible;
              // ImportTendon visibility is set only with IdeaSection functionality. With Summary
              // or Publisher alone, it keeps whatever visibility it already had.
              if (canImport)
              {
                ImportTendon.Visibility = (scvm.SelectedCheckSection is StandardSlab) ? Visibility.Collapsed : Visibility.Visible;
              }
              ExportComplete.Visibility = (scvm.SelectedCheckSection is StandardSlab || isChord) ? Visibility.Collapsed : Visibility.Visible;
              ExportCss.Visibility = (scvm.SelectedCheckSection is StandardSlab || isChord) ? Visibility.Collapsed : Visibility.Visible;
              ExportTendon.Visibility = (scvm.SelectedCheckSection is StandardSlab) ? Visibility.Collapsed : Visibility.Visible;
            }
            else
            {
              // Only ImportComplete and ImportCss keep these values. ImportTendon, ExportComplete,
              // ExportCss and ExportTendon are reassigned further down from the section contents.
              ImportComplete.IsEnabled = (scvm.SelectedCheckSection is StandardSlab || isChord) ? false : true;
              ImportCss.IsEnabled = (scvm.SelectedCheckSection is StandardSlab || isChord) ? false : true;
              ImportTendon.IsEnabled = scvm.SelectedCheckSection as StandardSlab == null ? true : false;

              ExportComplete.IsEnabled = (scvm.SelectedCheckSection is StandardSlab || isChord) ? false : true;
              ExportCss.IsEnabled = (scvm.SelectedCheckSection is StandardSlab || isChord) ? false : true;
              ExportTendon.IsEnabled = scvm.SelectedCheckSection as StandardSlab == null ? true : false;
            }

            // Each flag needs a non-null owner collection with at least one item. Reinforcement is
            // enabled below when any of the three holds.
            bool ahaveShearReinf = reinfSect.ShearReinf != null && reinfSect.ShearReinf.Stirrups.Count > 0;
            bool ahaveLongReinf = reinfSect.LongReinf != null && reinfSect.LongReinf.Groups.Count > 0;
            bool ahaveLoopedBars = reinfSect.ShearReinf != null && reinfSect.ShearReinf.LoopedBars.Count > 0;

            bool isEditMode = false;
            // A non-null value under key 1007 whose int value is non-zero counts as edit mode and
            // disables the import drop-down. A missing key leaves it enabled.
            if (CI.Common.DE.Instance.Data.TryGetValue(1007, out var res))
            {
              if (res != null && (int)res != 0)
              {
                isEditMode = true;
              }

            }
            importDropDown.IsEnabled = !isEditMode;
            // Removing indices 3, 1 and then 0, highest first so each removal leaves the next
            // target in place, keeps only the entry that started at index 2. Both branches do the
            // same. The count check stops it from running again once one item remains.
            if (canImport && importGalery.Items.Count == 4)
            {
              importGalery.Items.RemoveAt(3);
              importGalery.Items.RemoveAt(1);
              importGalery.Items.RemoveAt(0);
            }
            else if (canImport2 && importGalery.Items.Count == 4)
            {
              importGalery.Items.RemoveAt(3);
              importGalery.Items.RemoveAt(1);
              importGalery.Items.RemoveAt(0);
            }
            // Reinforcement import is allowed when TwoWaySlabSection() returns true or the
            // cross-section has at least one component.
            bool isCrossactionImport = reinfSect.TwoWaySlabSection() ||
             (reinfSect.CrossSection != null && reinfSect.CrossSection.Components.Items.Count > 0);

            ImportReinforcement.IsEnabled = isCrossactionImport;
            ImportTendon.IsEnabled = reinfSect.CrossSection != null && reinfSect.CrossSection.Components.Items.Count > 0;
            // When the view model operations report tendon import as unavailable, both tendon
            // commands are collapsed, whatever was chosen above.
            if (!scvm.viewModelOperations.IsImportTendonAvailable())
            {
              ImportTendon.Visibility = System.Windows.Visibility.Collapsed;
              ExportTendon.Visibility= System.Windows.Visibility.Collapsed;
            }
            // && binds tighter than ||. Export is therefore enabled for a slab with at least one
            // longitudinal group, or for any section whose cross-section has components. A slab
            // with no groups and no cross-section stays disabled.
            exportDropDown.IsEnabled =
              (scvm.SelectedCheckSection as StandardSlab) != null && ahaveLongReinf == true ||
                (reinfSect.CrossSection != null && reinfSect.CrossSection.Components.Items.Count > 0);
            // These replace the earlier values. For a slab or chord that has components,
            // ExportComplete and ExportCss end up enabled, though they may still be collapsed.
            ExportComplete.IsEnabled = reinfSect.CrossSection != null && reinfSect.CrossSection.Components.Items.Count > 0;
            ExportCss.IsEnabled = reinfSect.CrossSection != null && reinfSect.CrossSection.Components.Items.Count > 0;

            // The non-short-circuit | gives the same result as || here, because all three flags
            // are already computed.
            Reinforcement.IsEnabled = ahaveShearReinf | ahaveLongReinf | ahaveLoopedBars;
            ExportTendon.IsEnabled = reinfSect.TendonLayers != null && reinfSect.TendonLayers.Count > 0;



          }
        }
      }
    }
  }
  /// <summary>
  /// Holds an untyped tooltip, an image source and an untyped command parameter. It raises no
  /// change notifications, so WPF bindings see only the values present when they read them.
  /// </summary>
  class GalleryImage
  {
    public object ToolTip
    {
      get;
      set;
    }
    public System.Windows.Media.ImageSource ImageSource
    {
      get;
      set;
    }
    public object CommandParameter
    {
      get;
      set;
    }
  }
}
