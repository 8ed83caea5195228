/*
 * Fills an OpenModel CrossSectionParameter from a structural-model cross-section whose first
 * component is one of three T-shaped geometries, with one method per shape. Each method sets the
 * material reference, casts the first component's geometry to its shape, picks the matching
 * CrossSectionType and appends named ParameterDouble dimensions to Parameters. All three write h,
 * b, tw and tf, and only the ShapeT1 variant adds a radius. Unlike the channel mapping, none of
 * them copies the cross-section name, so Name keeps whatever the caller set.
 */
using System.Linq;
using CI.Geometry2D;
using SyneLin.OpenModel.CrossSection;

namespace StructuralModelTools.Creator
{
    public static partial class OpenModelCssFactory
    {
        /// <summary>
        /// Maps a ShapeT to TShapeSymmetric. Material is written before the cast, so an empty
        /// Components list or a component of another geometry type throws only after Material has
        /// already changed.
        /// </summary>
        public static void GetShapeTParams(CrossSectionParameter ooObj1, GALVENO.StructModel.Libraries.CrossSection.ICrossSection smObj1)
        {
            ooObj1.Material = GetMaterialReference(smObj1);
            ShapeT t = smObj1.Components.First().Geometry as ShapeT;
            ooObj1.CrossSectionType = CrossSectionType.TShapeSymmetric;
            // Appends four entries in the order h, b, tw, tf, taken from H, B, Tweb and Tf. Each
            // block re-reads Parameters rather than holding one reference.
            var _crossSectionParameters3p88 = ooObj1.Parameters;
            var _parameters3p88 = new ParameterDouble();
            _parameters3p88.Name = "h";
            _parameters3p88.Value = t.H;
            _crossSectionParameters3p88.Add(_parameters3p88);
            var _crossSectionParameters3p89 = ooObj1.Parameters;
            var _parameters3p89 = new ParameterDouble();
            _parameters3p89.Name = "b";
            _parameters3p89.Value = t.B;
            _crossSectionParameters3p89.Add(_parameters3p89);
            var _crossSectionParameters3p90 = ooObj1.Parameters;
            var _parameters3p90 = new ParameterDouble();
            _parameters3p90.Name = "tw";
            _parameters3p90.Value = t.Tweb;
            _crossSectionParameters3p90.Add(_parameters3p90);
            var _crossSectionParameters3p91 = ooObj1.Parameters;
            var _parameters3p91 = new ParameterDouble();
            _parameters3p91.Name = "tf";
            _parameters3p91.Value = t.Tf;
            _crossSectionParameters3p91.Add(_parameters3p91);
        }

        /// <summary>
        /// Maps a ShapeT1 to TShapeUnsymmetricSameFlanges, writing the same four dimensions as the
        /// symmetric T plus one radius.
        /// </summary>
        public static void GetShapeT1Params(CrossSectionParameter ooObj1, GALVENO.StructModel.Libraries.CrossSection.ICrossSection smObj1)
        {
            ooObj1.Material = GetMaterialReference(smObj1);
            ShapeT1 t = smObj1.Components.First().Geometry as ShapeT1;
            ooObj1.CrossSectionType = CrossSectionType.TShapeUnsymmetricSameFlanges;
            var _crossSectionParameters3p93 = ooObj1.Parameters;
            var _parameters3p93 = new ParameterDouble();
            _parameters3p93.Name = "h";
            _parameters3p93.Value = t.H;
            _crossSectionParameters3p93.Add(_parameters3p93);
            var _crossSectionParameters3p94 = ooObj1.Parameters;
            var _parameters3p94 = new ParameterDouble();
            _parameters3p94.Name = "b";
            _parameters3p94.Value = t.B;
            _crossSectionParameters3p94.Add(_parameters3p94);
            var _crossSectionParameters3p95 = ooObj1.Parameters;
            var _parameters3p95 = new ParameterDouble();
            _parameters3p95.Name = "tw";
            _parameters3p95.Value = t.Tweb;
            _crossSectionParameters3p95.Add(_parameters3p95);
            var _crossSectionParameters3p96 = ooObj1.Parameters;
            var _parameters3p96 = new ParameterDouble();
            _parameters3p96.Name = "tf";
            _parameters3p96.Value = t.Tf;
            _crossSectionParameters3p96.Add(_parameters3p96);
            // The shape's single radius R is stored under the key r1, the same name the channel
            // mapping uses for its first radius, and no r2 entry is written.
            var _crossSectionParameters3p97 = ooObj1.Parameters;
            var _parameters3p97 = new ParameterDouble();
            _parameters3p97.Name = "r1";
            _parameters3p97.Value = t.R;
            _crossSectionParameters3p97.Add(_parameters3p97);
        }

        /// <summary>
        /// Maps a ShapeTrev to TRev using the same four keys and source properties as
        /// GetShapeTParams, with no radius entry. If the cast gives null, the method throws at the
        /// first trev read, after Material has been set.
        /// </summary>
        public static void GetShapeTrevParams(CrossSectionParameter ooObj1, GALVENO.StructModel.Libraries.CrossSection.ICrossSection smObj1)
        {
            ooObj1.Material = GetMaterialReference(smObj1);
            ShapeTrev trev = smObj1.Components.First().Geometry as ShapeTrev;
            ooObj1.CrossSectionType = CrossSectionType.TRev;
            var _crossSectionParameters3p98 = ooObj1.Parameters;
            var _parameters3p98 = new ParameterDouble();
            _parameters3p98.Name = "h";
            _parameters3p98.Value = trev.H;
            _crossSectionParameters3p98.Add(_parameters3p98);
            var _crossSectionParameters3p99 = ooObj1.Parameters;
            var _parameters3p99 = new ParameterDouble();
            _parameters3p99.Name = "b";
            _parameters3p99.Value = trev.B;
            _crossSectionParameters3p99.Add(_parameters3p99);
            var _crossSectionParameters3p100 = ooObj1.Parameters;
            var _parameters3p100 = new ParameterDouble();
            _parameters3p100.Name = "tw";
            _parameters3p100.Value = trev.Tweb;
            _crossSectionParameters3p100.Add(_parameters3p100);
            var _crossSectionParameters3p101 = ooObj1.Parameters;
            var _parameters3p101 = new ParameterDouble();
            _parameters3p101.Name = "tf";
            _parameters3p101.Value = trev.Tf;
            _crossSectionParameters3p101.Add(_parameters3p101);
        }
    }
}
