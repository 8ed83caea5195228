/*
 * Supplies the general cross-section service used by the converter. Each call returns a new
 * CrossSectionParameter instance rather than a shared one.
 */
using AxisVM;
using CI.Geometry2D;
using SyneLin.OpenModel.CrossSection;

internal class GeneralCrossSectionService :IGeneralCrossSectionService
{
    public virtual unsafe CrossSectionParameter GeneralCrossSection(IAxisVMCrossSection* avmCss, bool createOnlyShape)
    {
        CrossSectionParameter parameter = new CrossSectionParameter();

        return parameter;
    }
}
