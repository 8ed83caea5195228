namespace SyneLin.MprlClient.View.CustomViews
{
	/// <summary>
	/// Interaction logic for MprlBoltGradeMaterialView.xaml
	/// </summary>
	public partial class MprlBoltGradeMaterialView
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="MprlBoltGradeMaterialView"/> class.
		/// </summary>
		public MprlBoltGradeMaterialView()
		{
			// Loads the XAML markup into this instance; named elements declared in the markup are
			// null until this call returns.
			this.InitializeComponent();
		}
	}
}
