/*
 * Backs an about panel whose bindings resolve against the control itself. The constructor fills
 * Version from the running assembly, prepares a command that opens web addresses and hides the
 * activation button. Update collapses that button again on each Loaded event, and both click
 * handlers launch an address through Process.Start and discard any exception.
 */
using System;
using System.Reflection;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using CI.Common;
using CI.LibrariesPresentation;
using Prism.Commands;
using Loc = CI.LibrariesPresentation.Support.Localization;

namespace GALVENO.UI.Services.Prestress
{
  /// <summary>
  /// Interaction logic for About.xaml
  /// </summary>
  public partial class About : UserControl
  {
    public About()
    {
      // InitializeComponent must run first so that contentControl, a named element generated from
      // the XAML, exists before its DataContext is set below.
      this.InitializeComponent();

      Update();
      this.HyperLinkCommand = new DelegateCommand<object>(HyperLink);
      this.Version = Assembly.GetExecutingAssembly().GetName().Version.ToString();
      // Bindings inside contentControl resolve Version, CompanyCopyright and the commands against
      // this instance.
      contentControl.DataContext = this;
    }

    //-------------------------------------------------------------------------------
    #region PROPERTIES

    public static readonly DependencyProperty Text1Property = DependencyProperty.Register("Text1",
      typeof(string), typeof(About), new FrameworkPropertyMetadata(String.Empty));

    public static readonly DependencyProperty VersionProperty = DependencyProperty.Register("Version",
    typeof(string), typeof(About), new FrameworkPropertyMetadata(String.Empty));

    public string Text1
    {
      get { return (String)GetValue(Text1Property); }
      set { SetValue(Text1Property, value); }
    }

    /// <summary>
    /// Rebuilt on every read with the upper year taken from the local clock; it is a plain property
    /// and raises no change notification.
    /// </summary>
    public string CompanyCopyright
    {
      get
      {
        string year = DateTime.Now.Year.ToString();
        return "Software Copyright © 2010-" + year;
      }
    }

    public DelegateCommand<object> HyperLinkCommand { get; private set; }

    public DelegateCommand ActivationCommand { get; private set; }

    public static readonly DependencyProperty ActivationButtonVisibilityProperty = DependencyProperty.Register("ActivationButtonVisibility",
      typeof(Visibility), typeof(About), new FrameworkPropertyMetadata(Visibility.Collapsed));

    public Visibility ActivationButtonVisibility
    {
      get
      {
        return (Visibility)this.GetValue(ActivationButtonVisibilityProperty);
      }
      set
      {
        this.SetValue(ActivationButtonVisibilityProperty, value);
      }
    }

    public string Version
    {
      get { return (String)GetValue(VersionProperty); }
      set { SetValue(VersionProperty, value); }
    }
    #endregion // PROPERTIES
    //-------------------------------------------------------------------------------

    #region IMPLEMENTATION OF METHODS

    public void Update()
    {
      // Runs from the constructor and again from the Loaded handler, so the activation button
      // starts collapsed each time the control is loaded.
      this.ActivationButtonVisibility = Visibility.Collapsed;
    }

    #endregion //IMPLEMENTATION OF METHODS
    //-------------------------------------------------------------------------------

    #region FRONT END METHODS

    private void About1_Loaded(Object sender, RoutedEventArgs e)
    {
      Update();
    }

    private void HyperlinkClick(Object sender, RoutedEventArgs e)
    {
      try
      {
        // Marked handled before the launch, so the routed event stops here even when opening the
        // address fails.
        e.Handled = true;
        Uri uri = new Uri("http://www.vendor.example");
        System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(uri.AbsoluteUri));
      }
      catch
      {
      }
    }

    private void HyperLink(object obj)
    {
      try
      {
        var url = ("http://" + obj.ToString());
        Uri uri = new Uri(url);
        System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(uri.AbsoluteUri));
      }
      catch
      {
      }
    }

    #endregion // FRONT END METHODS
    //-------------------------------------------------------------------------------
  }
}
