/*
 * Modal WPF dialog that can wrap any UserControl in its DialogContent area; button1 confirms by
 * setting DialogResult to true, which closes a window opened with ShowDialog and makes it return
 * true.
 */
using System.Windows;
using System.Windows.Controls;

namespace GALVENO.UI.Services.ServiceOne
{
	/// <summary>
	/// Interaction logic for OkCancelDlg.xaml
	/// </summary>
	public partial class OkCancelDlg : Window
	{
		#region Constructors
		public OkCancelDlg()
		{
			this.InitializeComponent();			
		}        
		
		public OkCancelDlg(UserControl content)
		{    
			this.InitializeComponent();
			this.DialogContent.Content = content;
		}        		    	        
		#endregion       
		#region Methods
		private void button1_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = true;
        }
		#endregion
	}
}
