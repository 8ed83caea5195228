/*
 * Code-behind for an ObjectPresentationControl that adds no behaviour of its own. The constructor
 * only loads the compiled XAML, so what appears comes from the markup and the data context the
 * caller assigns.
 */
using GALVENO.Concrete.ReinforcedSection.Proxy;
using GALVENO.Concrete.Setup.ConcSet;
using GALVENO.Concrete.Setup.ConfSet.Factors;
using GALVENO.Concrete.Setup.ConfSet.SynthesisExpos;
using CI.DataModel;
using CI.Common.NugetVersion;
using GALVENO.StructModel.Structure;
using GALVENO.UI.Common;
using GALVENO.UI.Concrete;
using GALVENO.UI.Concrete.ServicePoint;
using GALVENO.UI.Services.Concrete.ReinforcedSection;
using GALVENO.UI.Services.Presentation;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.Services.Concrete.ServicePoint;

namespace GALVENO.ConcServicePresentation.Presenters.AddData
{
  /// <summary>
  /// Interaction logic for ReinfSectionCopyControl.xaml
  /// </summary>
  public partial class ReinfSectionCopyControl : ObjectPresentationControl
  {
    public ReinfSectionCopyControl()
    {
      // Without this call the elements declared in the XAML are never created.
      this.InitializeComponent();
    }
  }
}
