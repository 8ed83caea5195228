/*
 * Defines four plane deformation kinds, implicitly numbered zero to three.
 */
namespace GALVENO.UI.Services.Concrete.ReinfSectResultsPresenter
{
    public enum PlaneDeformationType
    {
        /// <summary>
        /// Being first and zero, this is the enum's default value.
        /// </summary>
        ResultPlane,

        InitialsPlane,

        TotalPlane,

        NonPrestressedPlane,
    }
}
