/*
 * Modal dialog that lets the user pick one command button. The chosen button's string Tag is
 * passed to the callback and the dialog result is set to true, while Cancel sets it to false.
 * Command button styles sized 90 by 90 are merged into the window resources before the buttons are
 * used.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using SyneLin.Controls;
using Telerik.Windows.Controls;

namespace DRDModeler.DRDPlugIn
{
  /// <summary>
  /// Command Operations selection
  /// </summary>
  public partial class OpCmdSelectDialog : ModalDialogWindow
  {
    /// <summary>
    /// Set on the first command click, so later clicks cannot call the callback a second time.
    /// </summary>
    bool bClick = false;
    Action<string> myCallback;

    public OpCmdSelectDialog(Action<string> callback)
    {
      this.InitializeComponent();
      myCallback = callback;

      ResourceDictionary resources = null;

      resources = CommandButtonResources.Create(new Size(90d, 90d), 10);

      if (resources != null)
        this.Resources.MergedDictionaries.Add(resources);

      // Only buttons that are direct children of myBox and are enabled at construction time get
      // the click handler.
      foreach (var child in myBox.Children)
      {
        var rbtn = child as RadButton;
        if ((rbtn != null) && (rbtn.IsEnabled))
        {
          rbtn.Click += ActionCommandClick;
        }
      }

    }

    private void CancelButton_Click(object sender, RoutedEventArgs e)
    {
      this.DialogResult = false;

    }

    private void ActionCommandClick(object sender, RoutedEventArgs e)
    {
      if (!bClick)
      {
        bClick = true;
        if (myCallback != null)
          myCallback((string)((RadButton)sender).Tag);
        this.DialogResult = true;
      }
    }
  }
}
