namespace SyneLin.MprlClient.View.CustomViews
{
	/// <summary>
	/// Interaction logic for MprlFastenerBoltAssemblyView.xaml
	/// </summary>
	public partial class MprlFastenerBoltAssemblyView
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="MprlFastenerBoltAssemblyView"/> class.
		/// </summary>
		public MprlFastenerBoltAssemblyView()
		{
			// Loads the XAML markup into this instance; named elements declared in the markup are
			// null until this call returns.
			this.InitializeComponent();
		}
	}
}
