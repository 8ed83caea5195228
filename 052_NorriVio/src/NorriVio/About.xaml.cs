/*
 * Shows an about dialog whose template comes from a theme resource and binds to the window itself
 * through TemplateHost's DataContext. The constructor applies the theme, fills the version from
 * the executing assembly and wires the commands. The hyperlink command either copies product info
 * to the clipboard or starts the given target. The close command and the Escape key both go
 * through OnClosing, which hides the window instead of closing it, so the same instance can be
 * shown again.
 */
using Prism.Commands;
using System;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;

namespace NorriVio
{
	/// <summary>
	///     Interaction logic for About.xaml
	/// </summary>
	public partial class About : Window
	{
		public About()
		{
			InitializeComponent();
			// This needs InitializeComponent to have run first so that TemplateHost exists.
			// Bindings in the applied template resolve against this window once DataContext is set
			// at the end of the constructor.
			ApplyTheme();
			Update();
			HyperLinkCommand = new DelegateCommand<object>(NavigateToUrl);
			CloseCommand = new DelegateCommand(() => Close());
			KeyDown += (sender, e) =>
			{
				if (e.Key == System.Windows.Input.Key.Escape)
					Close();
			};
			Version = Assembly.GetExecutingAssembly().GetName().Version.ToString();
			this.TemplateHost.DataContext = this;
		}

        public static readonly DependencyProperty Text1Property = DependencyProperty.Register("Text1", typeof(string), typeof(About), new PropertyMetadata(string.Empty));
		public static readonly DependencyProperty VersionProperty = DependencyProperty.Register("Version", typeof(string), typeof(About), new PropertyMetadata(string.Empty));
        public static readonly DependencyProperty ActivationButtonVisibilityProperty = DependencyProperty.Register("ActivationButtonVisibility", typeof(Visibility), typeof(About), new PropertyMetadata(Visibility.Collapsed));

        public string Text1
        {
            get { return (string)GetValue(Text1Property); }
            set { SetValue(Text1Property, value); }
        }

        public DelegateCommand<object> HyperLinkCommand { get; private set; }

        public DelegateCommand CloseCommand { get; private set; }

        public Visibility ActivationButtonVisibility
        {
            get { return (Visibility)GetValue(ActivationButtonVisibilityProperty); }
            set { SetValue(ActivationButtonVisibilityProperty, value); }
        }

        public string Version
		{
			get { return (string)GetValue(VersionProperty); }
			set { SetValue(VersionProperty, value); }
		}

		public void Update()
		{
			ActivationButtonVisibility = Visibility.Collapsed;
			Version = Assembly.GetExecutingAssembly().GetName().Version.ToString();
		}

		/// <summary>
		/// Every close request is cancelled, so Close, CloseCommand and Escape only hide the window
		/// and the instance stays alive.
		/// </summary>
		protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
		{
			Visibility = Visibility.Hidden;
			e.Cancel = true;
		}

		private void About1_Loaded(object sender, RoutedEventArgs e)
		{
			Update();
		}

		private void NavigateToUrl(object destiationUrl)
		{
			// A parameter equal to "Text1" means copy rather than navigate. Any other value is
			// handed to Process.Start as a file or URL.
			if (string.Equals(destiationUrl.ToString(), nameof(Text1)))
			{
				CopyText();
				return;
			}

			try
			{
				// Any failure to start the target is swallowed, so a bad link does nothing
				// visible.
				System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(destiationUrl.ToString()));
			}
			catch
			{
			}
		}

		private void CopyText()
		{
			// Text1 is looked up as a resource key, not read from the Text1 property. A missing
			// resource gives null, which string.Format renders as empty.
			var text = this.TryFindResource(nameof(Text1)) as string;
			string license = "License ID: ";
			Clipboard.SetText(string.Format(ResourcesRCS.About_AboutInfoMessage, text, license, ProductAttributeAccessors.GetAssemblyVersion(this), ProductAttributeAccessors.GetProductName(this)), TextDataFormat.UnicodeText);
		}

		/// <summary>
		///     Applies the theme.
		/// </summary>
		private void ApplyTheme()
		{
			// When the brush key is not found, the default color dictionary is merged into the
			// application resources and the lookup is retried. The merge happens only when the
			// first lookup fails.
			object res = TryFindResource("DialogWindowBackgroundBrush");
			if (res == null)
			{
				ResourceDictionary rd = new();
				rd.Source = new Uri("/Themes/Default/Colors.xaml", UriKind.Relative);
				Application.Current.Resources.MergedDictionaries.Add(rd);

				res = TryFindResource("DialogWindowBackgroundBrush");
			}

			// A resource that is not a ControlTemplate leaves the template null.
			TemplateHost.Template = res as ControlTemplate;
		}
	 }
}
