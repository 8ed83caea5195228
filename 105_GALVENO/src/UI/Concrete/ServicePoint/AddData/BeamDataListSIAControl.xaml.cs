using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

using GALVENO.UI.Common;
using GALVENO.Concrete.SingleCheckProject;
using GALVENO.Services.Concrete.SIA;

namespace GALVENO.UI.Concrete.ServicePoint.AddData
{
  /// <summary>
  /// Interaction logic for BeamDataListSIAControl.xaml
  /// </summary>
	public partial class BeamDataListSIAControl : ObjectPresentationControl
  {
    #region Constructors

    /// <summary>
    /// Constructor
    /// </summary>
    public BeamDataListSIAControl()
    {
      InitializeComponent();

      DataContextChanged += OnDataContextChanged;
    }

    #endregion

    /// <summary>
    /// Model to decide functionality.
    /// </summary>
    public IRcsModeler RcsModeler { get; set; }

    /// <summary>
    /// Data context changed.
    /// </summary>
    /// <param name="obj">Object firing event.</param>
    /// <param name="args">Event args.</param>
    private static void OnDataContextChanged(object obj, DependencyPropertyChangedEventArgs args)
    {
      BeamDataListSIAControl control = obj as BeamDataListSIAControl;
      // The handler is static and casts the sender, so it assumes it is only attached to this
      // control type.
      control.SetChildrenBinding();
    }
    
    private void SetChildrenBinding()
    {
      // Any data context that is not a list of SIA beam data adds no tabs.
      if (DataContext != null && DataContext is IList<IBeamDataSIA>)
      {
        // Tab numbering starts at 1, so the first span reads "Span 1".
        int index = 1;
        this.beamData.Items.Clear();
        foreach (var beamData in DataContext as IList<IBeamDataSIA>)
        {
          Binding binding = new Binding("");
          binding.Source = beamData;

          TabItem tabItem = new TabItem();
          // Existing items are cleared first, so each qualifying data context change replaces
          // the set of tabs.
          tabItem.Header = GALVENO.UI.Concrete.ServicePoint.Properties.Resources.Span + " " + index++;
          // RcsModeler is copied when the tab is created, so it must be set before the data
          // context arrives to reach the child controls.
          tabItem.Content = new BeamDataSIAControl()
          {
            RcsModeler = RcsModeler
          };
          // Each tab's data context is bound to a single beam, which the child control reads as
          // IBeamDataSIA.
          tabItem.SetBinding(FrameworkElement.DataContextProperty, binding);
          this.beamData.Items.Add(tabItem);
        }
      }
    }
  }
}
