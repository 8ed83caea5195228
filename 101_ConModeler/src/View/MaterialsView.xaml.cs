/*
 * A user control that loads its XAML layout in its constructor and can be passed to code expecting
 * IDisposable; its Dispose has an empty body.
 */
using SyneLin.Controls;
using System;
using System.Windows;
using System.Windows.Controls;
using ConModeler.PlugIn;

namespace ConModeler.View
{
  /// <summary>
  /// Interaction logic for MaterialsView.xaml
  /// </summary>
  public partial class MaterialsView : UserControl, IDisposable
  {
    #region Constructors
    public MaterialsView() : base()
    {
      InitializeComponent();
    }
    #endregion

    #region IDisposable Members

    public void Dispose()
    {
    }

    #endregion
  }
}
