using CI.ConcCalculations;
using GALVENO.ConcServicePresentation.PresenterBuilders.SectionPresenters;
using GALVENO.Services.Concrete.SectionModel;
using GALVENO.UI.Common.Utilities;

namespace GALVENO.ConcServicePresentation.Presenters
{
  /// <summary>
  /// Interaction logic for MaterialPrestressSteelNameBlock.xaml
  /// </summary>
  public partial class MaterialPrestressSteelNameBlock
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="MaterialPrestressSteelNameBlock"/> class.
    /// </summary>
    public MaterialPrestressSteelNameBlock()
    {
      // Loads the Header paragraph from the markup; this type has no other logic.
      InitializeComponent();
    }
  }
}
