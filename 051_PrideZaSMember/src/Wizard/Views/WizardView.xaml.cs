namespace PrideZa.SMember.Wizard.Views
{
	using Controls;
	using Plugin;
	using System.Windows;
	using System.Windows.Controls;
	using ViewModels;
	/// <summary>
	/// Interaction logic for WizardView.xaml.
	/// </summary>
	public partial class WizardView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="WizardView"/> class.
        /// </summary>
        public WizardView()
        {
            // The scene control must exist before SceneHelper can prepare it, so component
            // initialization has to run first.
            this.InitializeComponent();

            SceneHelper.Initialize(this.scene.Scene);
        }

        /// <summary>
        /// WizardViewLoaded
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="args">args</param>
        private void WizardViewLoaded(object sender, System.Windows.RoutedEventArgs args)
        {
            // DataContext is usually only assigned after construction, so the presenter is looked
            // up when the view loads rather than in the constructor.
            if (this.DataContext != null)
            {
                IPresenter presenter = this.DataContext as IPresenter;
                // A DataContext that does not implement IPresenter leaves the scene unchanged,
                // with no error.
                if (presenter != null)
                {
                    presenter.UpdateScene(this.scene.Scene);
                }
            }
        }
    }
}
