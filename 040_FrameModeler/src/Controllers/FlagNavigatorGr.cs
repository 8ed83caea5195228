/*
 * Bit flags for navigator groups; All shares value 1 with Steel.
 */
namespace FrameModeler.Controllers
{
    public enum FlagNavigatorGr : int
    {
        Nothing = 0,
        Steel = 1,
        All = 1,
    }
}
