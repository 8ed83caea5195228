/*
 * Holds an optional Dx value and an ILongTermLossesAge object, with no logic of its own.
 */
using GALVENO.Services.Prestress;

namespace GALVENO.UI.Services.Prestress
{
  internal class LongTermLossesViewModel
  {
    public LongTermLossesViewModel()
    {
    }

    public double? Dx { get; set; }
    public ILongTermLossesAge LTL { get; set; }
  }
}
