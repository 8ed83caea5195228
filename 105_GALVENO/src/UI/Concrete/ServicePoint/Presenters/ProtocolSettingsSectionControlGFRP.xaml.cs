/*
 * A WPF panel for the settings of a section check protocol: it chooses which report parts are
 * included and lets the user edit the settings of single results. When the DataContext changes,
 * checkboxes for results that CalcSectSetup does not produce are disabled and cleared.
 * UpdateControls then goes from the project's country code to the matching concrete design data,
 * to the check member whose calculation setup equals CalcSectSetup, and to that member's first
 * section. The button handlers edit a cloned sub-setting in a property dialog and write it back
 * only when the dialog is confirmed. Import and export go through ProtocolSettingsHelper.
 */
using GALVENO.Concrete.SingleCheckProject.Protocol;
using CI.DataModel;
using GALVENO.Services.Concrete;
using GALVENO.Services.Concrete.Ec2;
using GALVENO.Services.Concrete.SIA;
using GALVENO.Services.Concrete.ServicePoint;
using GALVENO.Services.MemberData.Concrete;
using GALVENO.Services.Concrete.GFRP;
using GALVENO.StructModel.Structure;
using GALVENO.UI.Common;
using System.Windows;
using System.Windows.Controls;
using System.Linq;
using Unity;

namespace GALVENO.UI.Concrete.ServicePoint.Presenters
{
  /// <summary>
  /// Interaction logic for ProtocolSettingsSectionControlGFRP.xaml
  /// </summary>  
  public partial class ProtocolSettingsSectionControlGFRP
  {
    /// <summary>
    /// With this constructor Container stays null, so the three result-setting buttons do nothing
    /// until Container is assigned.
    /// </summary>
    public ProtocolSettingsSectionControlGFRP()
    {
      InitializeComponent();

      // The handler is attached in the constructor, so the first DataContext assignment already
      // runs enabling and refresh.
      this.DataContextChanged += OnDataContextChanged;
      NameEditable = true;    
    }
    
    /// <summary>
    /// ShowDlg passes this Container to PropEditDialog, and the click handlers check it for null
    /// before they open a dialog.
    /// </summary>
    public ProtocolSettingsSectionControlGFRP(IUnityContainer container)
    {
      InitializeComponent();

      this.DataContextChanged += OnDataContextChanged;
      NameEditable = true;
      Container = container;
    }

    /// <summary>
    /// Its flags decide which result checkboxes may stay enabled, and UpdateControls compares it
    /// with Equals against each member's setup. While it is null, UpdateControls returns at once
    /// and SelectAll checks every box.
    /// </summary>
    public IMemberDataCalculationSetup CalcSectSetup { get; set; }

    public IUnityContainer Container { get; set; }  

    /// <summary>
    /// Only SetControlsEnabling reads this flag, so setting it to false takes effect at the next
    /// DataContext change.
    /// </summary>
    public bool NameEditable { get; set; }

    /// <summary>
    /// UpdateControls reads all its data from ContainerStorage, so the control refreshes whenever
    /// that storage changes.
    /// </summary>
    protected override void OnContainerStorageChange()
    {
      this.UpdateControls();
    }

    /// <summary>
    /// The handler is static, so the control comes from sender. Enabling runs before the equality
    /// test, so it also runs when the old and new values are the same.
    /// </summary>
    private static void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
    {
      (sender as ProtocolSettingsSectionControlGFRP).SetControlsEnabling();

      ProtocolSettingsSectionControlGFRP view = sender as ProtocolSettingsSectionControlGFRP;
      // The != operator on object compares references. SetControlsEnabling already calls
      // UpdateControls when CalcSectSetup is set, so the refresh can run twice.
      if (e.NewValue != e.OldValue)
      {
        view.UpdateControls();
      }    
    }

    /// <summary>
    /// The lookup runs in a fixed chain: country code, then design data, then member, then section.
    /// If any link is missing, the method returns without changing anything.
    /// </summary>
    private void UpdateControls()
    {
      if (this.ContainerStorage == null || this.DataContext == null || CalcSectSetup == null)
      {
        return;
      }        

      // Without project data the code stays None, and the method returns below.
      GALVENO.CountryCode code = CountryCode.None;

      //Get actual country code from ProjectData
      CI.ProjectData.IProjectData pd = this.ContainerStorage.GetContainer<CI.ProjectData.IProjectData>().FirstOrDefault();

      if (pd != null)
      {
        code = pd.Code;
      }

      if (code == CountryCode.None)
      {
        return;
      }


      IProjectDataConcrete designInfo = null;

      var projDataCont = this.ContainerStorage.GetContainer<IProjectDataConcrete>();

      if (projDataCont != null)
      {
        // For any other country code designInfo stays null, and the method returns.
        switch (code)
        {
          case CountryCode.Ec2:


            designInfo = projDataCont.FirstOrDefault(c => c is IProjectDataConcreteEc2);
            break;

          case CountryCode.Sia:


            designInfo = projDataCont.FirstOrDefault(c => c is IProjectDataConcreteSIA);
            break;

          case CountryCode.Gfrp:

            designInfo = projDataCont.FirstOrDefault(c => c is IProjectDataConcreteGFRP);
            break;
        }


        if (designInfo == null)
        {
          return;
        }

        var memberCont = this.ContainerStorage.GetContainer<ICheckMember>();

        if (memberCont != null)
        {
          // The first GetAttribute call skips members without concrete data. Of the matching
          // members the first is taken: if members A and B both have setups equal to
          // CalcSectSetup, A is used.
          var memberData =
            memberCont.Where(
       (ICheckMember m) =>
                      m.GetAttribute<IConcreteMemberData>() != null && m.GetAttribute<IConcreteMemberData>().GetCalculationSetup().Equals(CalcSectSetup)).FirstOrDefault();

          if (memberData != null)
          {
            // Sections are tied to the member by Equals on CheckMember. If none matches,
            // FirstOrDefault gives a null section.
            var sectCol = this.ContainerStorage.GetContainer<ISingleCheckSection>().GetElements().Values.Where(rs => rs.CheckMember.Equals(memberData));

            if (sectCol != null)
            {
              ISingleCheckSection section = sectCol.FirstOrDefault();
              var memDa = memberData.GetAttribute<IConcreteMemberData>();
              this.VisibilityAccSetting(designInfo, memDa, section);
            }
          }
        }

      }

    }

    /// <summary>
    /// This method only disables controls, and no code in this class sets IsEnabled back to true.
    /// </summary>
    private void SetControlsEnabling()
    {
      if (CalcSectSetup != null)
      {
        // The response checkbox and its button stay as they are when either response flag is set.
        // For example, ULSresponse false with ULSresponseTwoWaySlab true leaves them untouched.
        this.SetControlEnabling(CalcSectSetup.ULSresponse || CalcSectSetup.ULSresponseTwoWaySlab, chResULSCheckResponseEx, btnResULSCheckResponse);
        this.SetControlEnabling(CalcSectSetup.ULSdiagram || CalcSectSetup.ULSdiagramTwoWaySlab, chResultDiagramCapacityEx, btnResultDiagramCapacity);
        this.SetControlEnabling(CalcSectSetup.MNKappaDiagram, chResULSCheckMNKappaEx, btnResULSCheckMNKappa);
        this.UpdateControls();
      }

      // nameEdit is disabled here, and no code in this class enables it again.
      if (!NameEditable)
      {
        this.nameEdit.IsEnabled = false;
      }
    }

    private void VisibilityAccSetting(IProjectDataConcrete projectData, IConcreteMemberData memberData, ISingleCheckSection section)
    {
      if (projectData != null && memberData != null)
      {

      }
    }

    /// <summary>
    /// The DataContext is cleared before IsChecked is set, so the checkbox is unchecked after it
    /// has lost its inherited data source. When enable is true, nothing changes.
    /// </summary>
    private void SetControlEnabling(bool enable, CheckBox control, Button button = null)
    {
      if (!enable)
      {
        control.DataContext = null;
        control.IsEnabled = false;
        control.IsChecked = false;

        if (button != null)
        {
          button.IsEnabled = false;
        }
      }
    }

    /// <summary>
    /// The three result boxes are checked only when their result is calculated, or always when
    /// CalcSectSetup is null. The other boxes are always checked.
    /// </summary>
    private void SelectAll_Click(object sender, RoutedEventArgs e)
    {
      if (this.DataContext is ISectionDocumentSetting setting)
      {
        chLoadsEx.IsChecked = true;

        if (CalcSectSetup == null || (CalcSectSetup != null && (CalcSectSetup.ULSresponse || CalcSectSetup.ULSresponseTwoWaySlab)))
        {
          chResULSCheckResponseEx.IsChecked = true;
        }

        if (CalcSectSetup == null || (CalcSectSetup != null && (CalcSectSetup.ULSdiagram || CalcSectSetup.ULSdiagramTwoWaySlab)))
        {
          chResultDiagramCapacityEx.IsChecked = true;
        }

        if (CalcSectSetup == null || (CalcSectSetup != null && CalcSectSetup.MNKappaDiagram))
        {
          chResULSCheckMNKappaEx.IsChecked = true;
        }

        chNonconfEx.IsChecked = true;
        chExplEx.IsChecked = true;
        chPictureEx.IsChecked = true;
        chOnlyCriticalExtrEx.IsChecked = true;
      }
    }

    /// <summary>
    /// CopyData fills the current setting in place, so the DataContext object stays the same and
    /// its bindings stay attached. The refresh runs only when a setting was loaded.
    /// </summary>
    private void Import_Click(object sender, RoutedEventArgs e)
    {
      var setting = this.DataContext as ISectionDocumentSetting;

      if (setting != null)
      {
        var sett = ProtocolSettingsHelper.LoadActualProtocolSetting(setting);

        if (sett != null)
        {
          setting.CopyData(sett);
          this.UpdateControls();
        }
      }
    }

    private void Export_Click(object sender, RoutedEventArgs e)
    {
      var setting = this.DataContext as ISectionDocumentSetting;

      if (setting != null)
      {
        ProtocolSettingsHelper.SaveActualProtocolSetting(setting);
      }
    }

    private bool IsStageSection()
    {
      return true;
    }

    /// <summary>
    /// Unlike SelectAll, this clears every box whatever CalcSectSetup holds.
    /// </summary>
    private void UnSelectAll_Click(object sender, RoutedEventArgs e)
    {
      if (this.DataContext is ISectionDocumentSetting)
      {
        chLoadsEx.IsChecked = false;

        chResULSCheckResponseEx.IsChecked = false;
        chResultDiagramCapacityEx.IsChecked = false;

        chResultDiagramCapacityEx.IsChecked = false;
        chResULSCheckMNKappaEx.IsChecked = false;

        chNonconfEx.IsChecked = false;
        chExplEx.IsChecked = false;
        chPictureEx.IsChecked = false;
        chOnlyCriticalExtrEx.IsChecked = false;
      }
    }

    /// <summary>
    /// Marking the event handled stops it from bubbling further, and events whose original source
    /// is not a Button are ignored. Only this handler calls CheckResULSCheckResponsePicture before
    /// it opens the dialog.
    /// </summary>
    private void btnResULSCheckResponse_Click(object sender, RoutedEventArgs e)
    {
      e.Handled = true;

      Button btnResULSCheckResponse = e.OriginalSource as Button;
      if (btnResULSCheckResponse != null)
      {
        if (Container != null)
        {
          (this.DataContext as SectionDocumentSetting).CheckResULSCheckResponsePicture();

          // A null result means the dialog was cancelled, and the existing setting is kept.
          SectionCheckReportSetting newSetting = this.ShowDlg((this.DataContext as SectionDocumentSetting).ResULSCheckResponseSet);

          if (newSetting != null)
          {
            (this.DataContext as SectionDocumentSetting).ResULSCheckResponseSet = newSetting;
          }
        }
      }
    }

    private void btnResultDiagramCapacity_Click(object sender, RoutedEventArgs e)
    {
      e.Handled = true;

      Button btnResultDiagramCapacity = e.OriginalSource as Button;
      if (btnResultDiagramCapacity != null)
      {
        if (Container != null)
        {
          SectionCheckReportSetting newSetting = ShowDlg((this.DataContext as SectionDocumentSetting).ResultDiagramCapacitySet);

          if (newSetting != null)
          {
            (this.DataContext as SectionDocumentSetting).ResultDiagramCapacitySet = newSetting;

          }
        }

      }
    }

    private void btnResULSCheckMNKappa_Click(object sender, RoutedEventArgs e)
    {
      e.Handled = true;

      Button btnResULSCheckMNKappa = e.OriginalSource as Button;
      if (btnResULSCheckMNKappa != null)
      {
        if (Container != null)
        {
          SectionCheckReportSetting newSetting = ShowDlg((this.DataContext as SectionDocumentSetting).ResMNKappaSet);

          if (newSetting != null)
          {
            (this.DataContext as SectionDocumentSetting).ResMNKappaSet = newSetting;

          }
        }

      }
    }

    /// <summary>
    /// The dialog edits a clone, so cancelling leaves origSetting unchanged. The clone is returned
    /// only when ShowDialog yields true; otherwise the method returns null.
    /// </summary>
    private SectionCheckReportSetting ShowDlg(SectionCheckReportSetting origSetting)
    {
      SectionCheckReportSetting newSetting = (SectionCheckReportSetting)origSetting.Clone();

      //Prop editor
      PropEditDialog dlg = new PropEditDialog(this.ContainerStorage, Container, newSetting, false);

      if (dlg.ShowDialog().Value == true)
      {
        return newSetting;
      }

      return null;
    }

    /// <summary>
    /// This overload accepts the interface type. The clone must still be a
    /// SectionCheckReportSetting, or the cast throws InvalidCastException.
    /// </summary>
    private SectionCheckReportSetting ShowDlg(ISectionCheckReportSetting origSetting)
    {
      SectionCheckReportSetting newSetting = (SectionCheckReportSetting)origSetting.Clone();

      //Prop editor
      PropEditDialog dlg = new PropEditDialog(this.ContainerStorage, Container, newSetting, false);

      if (dlg.ShowDialog().Value == true)
      {
        return newSetting;
      }

      return null;
    }
  }
}
