namespace SyneLin.MprlClient.View.CustomViews
{
	/// <summary>
	/// Interaction logic for MprlConcreteMaterialRUSView.xaml
	/// </summary>
	public partial class MprlConcreteMaterialRUSView
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="MprlConcreteMaterialRUSView"/> class.
		/// </summary>
		public MprlConcreteMaterialRUSView()
		{
			// Loads the XAML markup into this instance; named elements declared in the markup are
			// null until this call returns.
			this.InitializeComponent();
		}
	}
}
