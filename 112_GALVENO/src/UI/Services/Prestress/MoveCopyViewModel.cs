/*
 * Holds move-or-copy settings (a move-only flag, Y and Z offsets and a copy count) with no logic.
 */
namespace GALVENO.UI.Services.Prestress
{
  internal class MoveCopyViewModel
  {
    public MoveCopyViewModel()
    {
    }

    public bool IsMoveOnly { get; set; }

    public double OffsetY { get; set; }

    public double OffsetZ { get; set; }

    public int Copies { get; set; }
  }
}
