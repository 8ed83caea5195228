using AxisVM;
using SyneLin.OpenModel.CrossSection;

namespace AxisVMToIOMLib
{
    /// <summary>
    /// Turns an AxisVM cross-section of one shape into the parameters of an IOM cross-section.
    /// </summary>
    internal interface ICrossSectionParameterFactory
    {
        unsafe CrossSectionParameter ConvertCircularCss(IAxisVMCrossSection* avmCss);
        unsafe CrossSectionParameter ConvertRectangularCss(IAxisVMCrossSection* avmCss);
        unsafe CrossSectionParameter ConvertDouble2ICss(IAxisVMCrossSection* avmCss);
        unsafe CrossSectionParameter ConvertPair2UoCss(IAxisVMCrossSection* avmCss);
        unsafe CrossSectionParameter ConvertPair2UcCss(IAxisVMCrossSection* avmCss);
        unsafe CrossSectionParameter ConvertPair2LtCss(IAxisVMCrossSection* avmCss);
        unsafe CrossSectionParameter ConvertPair2LuCss(IAxisVMCrossSection* avmCss);
    }
}
