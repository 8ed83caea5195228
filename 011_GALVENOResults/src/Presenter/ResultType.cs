/*
 * Lists the eight result component kinds that can be selected.
 */
namespace GALVENO.Results.Presenter
{
  public enum ResultType
  {
    Nx,
    Ny,
    Nxy,
    Mx,
    My,
    Mxy,
    Vxz,
    Vyz,
  }
}
