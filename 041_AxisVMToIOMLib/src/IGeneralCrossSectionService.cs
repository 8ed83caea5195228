using AxisVM;
using SyneLin.OpenModel.CrossSection;

/// <summary>
/// Makes an IOM cross-section for an AxisVM section of a general shape.
/// </summary>
internal interface IGeneralCrossSectionService
{
    unsafe CrossSectionParameter GeneralCrossSection(IAxisVMCrossSection* avmCss, bool createOnlyShape);
}
