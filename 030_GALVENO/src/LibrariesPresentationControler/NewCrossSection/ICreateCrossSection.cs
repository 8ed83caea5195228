/*
 * Contract exposing a cross-section editor view model and an Initialize step taking a design code,
 * default material and owner window.
 */
using System.Windows;
using GALVENO.UI.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Libraries.Material;

namespace GALVENO.LibrariesPresentationControler.NewCrossSection;

public interface ICreateCrossSection
{
    public NewEditCssVMBase Editor { get; }

    public bool Initialize(CountryCode designCode,
        IMaterial defaultMaterial, Window owner);
}
