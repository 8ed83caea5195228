using System.Windows;
using System.Windows.Controls;
using GALVENO.UI.Common;

namespace GALVENO.UI.Services.Prestress
{
	/// <summary>
	/// Interaction logic for DesignBeamPresenter.xaml
	/// </summary>
  public partial class DesignBeamPresenter : ObjectViewModelControlBase
  {	
    /// <summary>
    /// Hosts a single DesignBeamDataGrid; the column visibility properties keep their defaults
    /// here.
    /// </summary>
    public DesignBeamPresenter()
		{
			this.InitializeComponent();
      // Insert code required on object creation below this point.
		}
  }
}
