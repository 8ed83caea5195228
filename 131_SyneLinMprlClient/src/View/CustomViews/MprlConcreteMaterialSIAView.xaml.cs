namespace SyneLin.MprlClient.View.CustomViews
{
	/// <summary>
	/// Interaction logic for MprlConcreteMaterialSIAView.xaml
	/// </summary>
	public partial class MprlConcreteMaterialSIAView
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="MprlConcreteMaterialSIAView"/> class.
		/// </summary>
		public MprlConcreteMaterialSIAView()
		{
			// Loads the XAML markup into this instance; named elements declared in the markup are
			// null until this call returns.
			this.InitializeComponent();
		}
	}
}
