namespace PrideZa.SMember.Views.Ribbon
{
    /// <summary>
    /// Interaction logic for DeveGroup.xaml
    /// </summary>
    public partial class DeveGroup
	{
		/// <summary>
		/// Code-behind only loads the XAML.
		/// </summary>
		public DeveGroup()
		{
            InitializeComponent();
        }
	}
}
