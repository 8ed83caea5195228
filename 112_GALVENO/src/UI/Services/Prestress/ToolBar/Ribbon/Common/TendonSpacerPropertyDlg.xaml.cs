/*
 * Editing model for the tendon spacer settings, paired with a presentation control whose
 * constructor only loads its XAML. TendonSpacerPropertyVM starts from the current
 * vertical-position reference and grid bar diameter, and callers read both properties back after
 * the dialog is confirmed.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using GALVENO.UI.Common;
using GALVENO.Prestress.TendonDesignerProject;
using System.ComponentModel;

namespace GALVENO.UI.Services.Prestress.ToolBar.Ribbon.Common
{
  /// <summary>
  /// Interaction logic for TendonSpacerPropertyDlg.xaml
  /// </summary>
  public partial class TendonSpacerPropertyDlg : ObjectPresentationControl
  {
    /// <summary>
    /// Konstruktor.
    /// </summary>
    public TendonSpacerPropertyDlg()
    {
      InitializeComponent();
    }
  }

    public class TendonSpacerPropertyVM : INotifyPropertyChanged
    {
      TendonOnXBeamDistRelatedTo tendonVerticalPositionRelatedTo;

      public TendonSpacerPropertyVM(TendonOnXBeamDistRelatedTo tendonVerticalPositionRelatedTo, Double diameter)
      {
        TendonVerticalPositionRelatedTo = tendonVerticalPositionRelatedTo;
        GridBarDiameter = diameter;
      }

      public TendonOnXBeamDistRelatedTo TendonVerticalPositionRelatedTo
      {
        get
        {
          return tendonVerticalPositionRelatedTo;
        }
        set
        {
          // PropertyChanged is raised only on an actual change, so setting the same value again
          // notifies no bindings.
          if (value != tendonVerticalPositionRelatedTo)
          {
            tendonVerticalPositionRelatedTo = value;
            OnPropertyChanged("TendonVerticalPositionRelatedTo");
          }
        }
      }

      /// <summary>
      /// GridBarDiameter and the two picture names are plain auto-properties that raise no
      /// PropertyChanged, so bound views don't see changes made to them in code.
      /// </summary>
      public Double GridBarDiameter { get; set; }
      public String PictureNameCentreTendon { get; set; }
      public String PictureNameCentreGridBar { get; set; }

      public event PropertyChangedEventHandler PropertyChanged;
      private void OnPropertyChanged(string info)
      {
        PropertyChangedEventHandler handler = PropertyChanged;
        if (handler != null)
          handler(this, new PropertyChangedEventArgs(info));
      }
  }
}
