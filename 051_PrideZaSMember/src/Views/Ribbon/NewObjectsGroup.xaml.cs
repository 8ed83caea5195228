namespace PrideZa.SMember.Views.Ribbon
{
    /// <summary>
    /// Interaction logic for NewObjectsGroup.xaml
    /// </summary>
    public partial class NewObjectsGroup
	{
		/// <summary>
		/// Code-behind only loads the XAML.
		/// </summary>
		public NewObjectsGroup()
		{
            InitializeComponent();

        }
	}
}
