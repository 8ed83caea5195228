/*
 * Code-behind for a report setup user control that loads its XAML layout, sets default picture
 * options and adjusts its layout by country code. Callers reach the embedded setup element through
 * SetupControl and pass in a report navigation service, which is handed to the myParagraphs
 * element. Disposing the control clears that reference again. The disposed flag makes disposal run
 * once, so later calls do nothing.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using SyneLin.OpenModel.Drawing;
using SyneLin.Controls;
using SyneLin.WsBase.Controls;
using SyneLin.Controls.Report;
using SyneLin.Controls.Html;
using SyneLin.DRDesignPresenter;
using Telerik.Windows.Controls;
using SyneLin.WsLibCssService;

namespace DRDModeler.DRDPlugIn
{
  /// <summary>
  /// Interaction logic
  /// </summary>
  public partial class ReportSetupControl_v9 : UserControl, IReportSetupControl, IDisposable
  {
    private bool disposed = false; // To detect redundant calls

    public ReportSetupControl_v9()
    {
      InitializeComponent();

      // can be overwritten by user
      projItemSetup.chGPicture.IsChecked = true;
      projItemSetup.chLPicture.IsChecked = true;
      projItemSetup.chRPicture.IsChecked = false;
    }

    public ControlForWrapper SetupControl
    {
      get { return setupPart; }
    }

    public void ApplyCountryCodeModifications(CodeType countryCode)
    {
      try
      {
        // For ENG the stress-check box is hidden, and the crack-width and deformation boxes each
        // move one grid column left, so a box in column 3 moves to column 2. Because Hidden keeps
        // the element's layout space, the shift is what fills the gap.
        if (countryCode == CodeType.ENG) // UK
        {
          projItemSetup.chDetailResultsPictureSLS_StressCheck.Visibility = Visibility.Hidden;
          int col = (int)projItemSetup.chDetailResultsPictureSLS_CrackWidth.GetValue(Grid.ColumnProperty);
          projItemSetup.chDetailResultsPictureSLS_CrackWidth.SetValue(Grid.ColumnProperty, col - 1);
          int col1 = (int)projItemSetup.chDetailResultsPictureSLS_Deformation.GetValue(Grid.ColumnProperty);
          projItemSetup.chDetailResultsPictureSLS_Deformation.SetValue(Grid.ColumnProperty, col1 - 1);
        }
      }
      catch { }
    }

    public void DRDNavigationService(SyneLin.Controls.Report.IReportNavigationService navigation)
    {
     myParagraphs.NavigationService = navigation;
    }

    #region IDisposable Support

    // This code added to correctly implement the disposable pattern.
    public void Dispose()
    {
      // Do not change this code. Put clean-up code in Dispose(bool disposing) below.
      Dispose(true);
      GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Dispose passes true here, and only that path clears the navigation service. Once the flag is
    /// set, repeated calls fall through without doing anything.
    /// </summary>
    protected virtual void Dispose(bool disposing)
    {
      if (!disposed)
      {
        if (disposing)
        {
          // free managed resources
          myParagraphs.NavigationService = null;
        }
        disposed = true;
      }
    }
    #endregion
  }
}
