/*
 * Fills an OpenModel CrossSectionParameter from a structural-model cross-section whose first
 * component is a steel channel. The name and material reference are copied, the type is set to
 * RolledU, and seven channel dimensions are appended as named ParameterDouble entries. The target
 * is changed in place and nothing is returned, so the caller supplies and owns the
 * CrossSectionParameter.
 */
using System.Linq;
using CI.Geometry2D.Shapes.Steel;
using SyneLin.OpenModel.CrossSection;

namespace StructuralModelTools.Creator
{
    public static partial class OpenModelCssFactory
    {
        public static void GetSteelChannel(CrossSectionParameter ooObj1, GALVENO.StructModel.Libraries.CrossSection.ICrossSection smObj1)
        {
            ooObj1.Name = smObj1.Name;
            ooObj1.Material = GetMaterialReference(smObj1);
            ooObj1.CrossSectionType = CrossSectionType.RolledU;
            // Only the first component is read. First throws if Components is empty, and the
            // as-cast gives null for any other geometry type, so the first channel property read
            // below then throws NullReferenceException after Name, Material and the type have
            // already been written.
            CssSteelChannel channel = smObj1.Components.First().Geometry as CssSteelChannel;
            // Each block re-reads Parameters and appends one entry. The keys h, b, tw, tf, r1, r2
            // and rz are added in that fixed order from the channel's matching Actual values, with
            // tw taken from ActualMidthickness.
            var _crossSectionParameterscm7p5 = ooObj1.Parameters;
            var _parameterscm7p5 = new ParameterDouble();
            _parameterscm7p5.Name = "h";
            _parameterscm7p5.Value = channel.ActualHeight;
            _crossSectionParameterscm7p5.Add(_parameterscm7p5);
            var _crossSectionParameterscm7p6 = ooObj1.Parameters;
            var _parameterscm7p6 = new ParameterDouble();
            _parameterscm7p6.Name = "b";
            _parameterscm7p6.Value = channel.ActualWidth;
            _crossSectionParameterscm7p6.Add(_parameterscm7p6);
            var _crossSectionParameterscm7p7 = ooObj1.Parameters;
            var _parameterscm7p7 = new ParameterDouble();
            _parameterscm7p7.Name = "tw";
            _parameterscm7p7.Value = channel.ActualMidthickness;
            _crossSectionParameterscm7p7.Add(_parameterscm7p7);
            var _crossSectionParameterscm7p8 = ooObj1.Parameters;
            var _parameterscm7p8 = new ParameterDouble();
            _parameterscm7p8.Name = "tf";
            _parameterscm7p8.Value = channel.ActualFlangethickness;
            _crossSectionParameterscm7p8.Add(_parameterscm7p8);
            var _crossSectionParameterscm7p9 = ooObj1.Parameters;
            var _parameterscm7p9 = new ParameterDouble();
            _parameterscm7p9.Name = "r1";
            _parameterscm7p9.Value = channel.ActualR1;
            _crossSectionParameterscm7p9.Add(_parameterscm7p9);
            var _crossSectionParameterscm7p10 = ooObj1.Parameters;
            var _parameterscm7p10 = new ParameterDouble();
            _parameterscm7p10.Name = "r2";
            _parameterscm7p10.Value = channel.ActualR2;
            _crossSectionParameterscm7p10.Add(_parameterscm7p10);
            var _crossSectionParameterscm7p11 = ooObj1.Parameters;
            var _parameterscm7p11 = new ParameterDouble();
            _parameterscm7p11.Name = "rz";
            _parameterscm7p11.Value = channel.ActualRz;
            _crossSectionParameterscm7p11.Add(_parameterscm7p11);
        }
    }
}
