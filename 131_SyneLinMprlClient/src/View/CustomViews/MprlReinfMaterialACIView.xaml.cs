namespace SyneLin.MprlClient.View.CustomViews
{
	/// <summary>
	/// Interaction logic for MprlReinfMaterialACIView.xaml
	/// </summary>
	public partial class MprlReinfMaterialACIView
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="MprlReinfMaterialACIView"/> class.
		/// </summary>
		public MprlReinfMaterialACIView()
		{
			// Loads the XAML markup into this instance; named elements declared in the markup are
			// null until this call returns.
			this.InitializeComponent();
		}
	}
}
