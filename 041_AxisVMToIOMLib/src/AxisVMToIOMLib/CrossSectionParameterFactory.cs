/*
 * Builds open-model cross-section parameters from an AxisVM cross-section pointer, with one
 * virtual method for each shape kind so that a subclass can override a single shape. Each method
 * reads dimensions through the unsafe pointer. It copies the rotation only when its magnitude
 * exceeds 0.01 and then lets CrossSectionFactory fill in the shape geometry.
 */
using AxisVM;
using CI.Geometry2D;
using SyneLin.OpenModel.CrossSection;
using System;

namespace AxisVMToIOMLib
{
    internal class CrossSectionParameterFactory : ICrossSectionParameterFactory
    {
        public virtual unsafe CrossSectionParameter ConvertCircularCss(IAxisVMCrossSection *avmCss)
        {
            CrossSectionParameter parameter = new CrossSectionParameter();
            // Size1 is the diameter, an overall size as for the other shapes; the factory takes the radius.
            double radius = avmCss->GetSize1() / 2;
            CrossSectionFactory.FillCircle(parameter, radius);

            return parameter;
        }

        /// <summary>
        /// Size1 is read as height and Size2 as width, and FillRectangle takes width first. For
        /// example, Size1 0.4 and Size2 0.2 give a 0.2 wide, 0.4 high rectangle.
        /// </summary>
        public virtual unsafe CrossSectionParameter ConvertRectangularCss(IAxisVMCrossSection *avmCss)
        {
            CrossSectionParameter parameter = new CrossSectionParameter();
            
            // Rotations within ±0.01 are treated as zero and leave the parameter's own rotation
            // unchanged. For example, 0.005 is ignored while 0.02 is copied.
            double rotZ = avmCss->GetRotation();
            if (Math.Abs(rotZ) > 0.01)
                parameter.CrossSectionRotation = rotZ;

            double h = avmCss->GetSize1();
            double b = avmCss->GetSize2();

            CrossSectionFactory.FillRectangle(parameter, b, h);
            
            return parameter;
        }

        public virtual unsafe CrossSectionParameter ConvertDouble2ICss(IAxisVMCrossSection* avmCss)
        {
            CrossSectionParameter parameter = new CrossSectionParameter();
            double opx = avmCss->GetSpacing();
            double rotZ = avmCss->GetRotation();
            if (Math.Abs(rotZ) > 0.01)
                parameter.CrossSectionRotation = rotZ;

            return null;
        }

        public virtual unsafe CrossSectionParameter ConvertPair2UoCss(IAxisVMCrossSection* avmCss)
        {
            CrossSectionParameter parameter = new CrossSectionParameter();
            
            double rotZ = avmCss->GetRotation();
            if (Math.Abs(rotZ) > 0.01)
                parameter.CrossSectionRotation = rotZ;

            return null;
        }

        /// <summary>
        /// Size1 is read as b and Size2 as h, but FillCssSteelChannel receives h first. Thickness2
        /// is passed before Thickness1.
        /// </summary>
        public virtual unsafe CrossSectionParameter ConvertPair2UcCss(IAxisVMCrossSection* avmCss)
        {
            CrossSectionParameter parameter = new CrossSectionParameter();

            double b = avmCss->GetSize1();
            double h = avmCss->GetSize2();
            double t1 = avmCss->GetThickness1();
            double t2 = avmCss->GetThickness2();
            // The third thickness is floored at 0.0001, so a zero or negative value from AxisVM
            // still yields a positive thickness.
            double td = Math.Max(avmCss->GetThickness3(), 0.0001);
            double opx = avmCss->GetSpacing();

            double rotZ = avmCss->GetRotation();
            if (Math.Abs(rotZ) > 0.01)
                parameter.CrossSectionRotation = rotZ;

            // Only a pair with spacing below 0.0001 is filled here. With any larger spacing the
            // method returns null, so callers must handle a null result.
            if (opx < 0.0001)
            {
                CrossSectionFactory.FillCssSteelChannel(parameter, h, b, t2, t1, td, 1E-4, 0);
                return parameter;
            }
            return null;
        }

        public virtual unsafe CrossSectionParameter ConvertPair2LtCss(IAxisVMCrossSection* avmCss)
        {
            CrossSectionParameter parameter = new CrossSectionParameter();

            double rotZ = avmCss->GetRotation();
            if (Math.Abs(rotZ) > 0.01)
                parameter.CrossSectionRotation = rotZ;

            //idea axis
            parameter.CrossSectionRotation -= Math.PI;

            double h = avmCss->GetSize1();
            double b = avmCss->GetSize2();
            double tf1 = avmCss->GetThickness1();
            double tf2 = avmCss->GetThickness2();
            double ts = avmCss->GetSpacing();
            

            // The spacing between the two angles goes in as the last argument, after both
            // thicknesses.
            CrossSectionFactory.FillShapeDblL(parameter, h, b, tf1, tf2, ts);
    
            return parameter;
        }

        public virtual unsafe CrossSectionParameter ConvertPair2LuCss(IAxisVMCrossSection* avmCss)
        {
            CrossSectionParameter parameter = new CrossSectionParameter();

            double rotZ = avmCss->GetRotation();
            if (Math.Abs(rotZ) > 0.01)
                parameter.CrossSectionRotation = rotZ;

            return null;
        }
    }
}
