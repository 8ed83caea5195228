namespace SyneLin.MprlClient.View.CustomViews
{
	/// <summary>
	/// Interaction logic for MprlFastenerBoltView.xaml
	/// </summary>
	public partial class MprlFastenerBoltView
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="MprlFastenerBoltView"/> class.
		/// </summary>
		public MprlFastenerBoltView()
		{
			// Loads the XAML markup; named elements declared in the markup are null until this
			// call returns.
			this.InitializeComponent();
		}
	}
}
