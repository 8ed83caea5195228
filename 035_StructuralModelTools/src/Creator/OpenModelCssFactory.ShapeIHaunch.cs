using CI.Geometry2D;
using CI.Geometry2D.Shapes.Steel;
using GALVENO.StructModel.Libraries.CrossSection;
using SyneLin.OpenModel.CrossSection;
using PrideZa.Diagnostics;
using System.Collections.Generic;
using System.Linq;

namespace StructuralModelTools.Creator
{
    public static partial class OpenModelCssFactory
    {
        /// <summary>
        /// Fill the CrossSectionParameter from the "I - haunch chamfer" CSS
        /// </summary>
        /// <param name="ooObj1"> The object to modify </param>
        /// <param name="smObj1">The CSS component to read data from. </param>
        public static void GetShapeIHaunchChamferParams(CrossSectionParameter ooObj1, ICrossSection smObj1)
        {
            // Only Guid and Type are set here; unlike the two methods below, this one leaves Name
            // untouched.
            ooObj1.Guid = smObj1.Guid;
            // The components are materialised only so that the first can be taken; any further
            // components are ignored.
            List<ICssComponent> components = smObj1.CssComponents.ToList();

            // Precondition: the first component must be a BeamShapeIHaunchChamfer. First() throws
            // InvalidOperationException on an empty component list, and the as-cast gives null for
            // any other component type.
            BeamShapeIHaunchChamfer css = components.First() as BeamShapeIHaunchChamfer;
            ooObj1.Type = CrossSectionType.BeamShapeIHaunchChamfer;
            // Each of the nine blocks below reads ooObj1.Parameters, builds one ParameterDouble
            // from a css property and appends it. The keys are W1, H1_IHaunchChamfer, Tt, Tw, T1,
            // Tb, W, H and TbChamfer.
            List<Parameter> cList1 = ooObj1.Parameters;
            ParameterDouble parameterDouble1 = new ParameterDouble();
			parameterDouble1.Key = (SemanticKey.W1);
			parameterDouble1.Value = (css.W1);
			cList1.Add(parameterDouble1);
			List<Parameter> cList2 = ooObj1.Parameters;
            ParameterDouble parameterDouble2 = new ParameterDouble();
            // H1 is stored under the shape-specific key H1_IHaunchChamfer, not a plain H1 key, so
            // readers must look it up by that key.
            parameterDouble2.Key = (SemanticKey.H1_IHaunchChamfer);
            parameterDouble2.Value = (css.H1);

            cList2.Add(parameterDouble2);
            List<Parameter> cList3 = ooObj1.Parameters;
            ParameterDouble parameterDouble3 = new ParameterDouble();
            parameterDouble3.Key = (SemanticKey.Tt);
            parameterDouble3.Value = (css.Tt);
            cList3.Add(parameterDouble3);
			List<Parameter> cList4 = ooObj1.Parameters;
			ParameterDouble parameterDouble4 = new ParameterDouble();
			parameterDouble4.Key = (SemanticKey.Tw);
			parameterDouble4.Value = (css.Tw);
			cList4.Add(parameterDouble4);
			List<Parameter> cList5 = ooObj1.Parameters;
			ParameterDouble parameterDouble5 = new ParameterDouble();
			parameterDouble5.Key = (SemanticKey.T1);
			parameterDouble5.Value = (css.T1);
			cList5.Add(parameterDouble5);
			List<Parameter> cList6 = ooObj1.Parameters;
			ParameterDouble parameterDouble6 = new ParameterDouble();
			parameterDouble6.Key = (SemanticKey.Tb);
			parameterDouble6.Value = (css.Tb);
			cList6.Add(parameterDouble6);
			List<Parameter> cList7 = ooObj1.Parameters;
			ParameterDouble parameterDouble7 = new ParameterDouble();
			parameterDouble7.Key = (SemanticKey.W);
			parameterDouble7.Value = (css.W);
			cList7.Add(parameterDouble7);
			List<Parameter> cList8 = ooObj1.Parameters;
			ParameterDouble parameterDouble8 = new ParameterDouble();
			parameterDouble8.Key = (SemanticKey.H);
			parameterDouble8.Value = (css.H);
			cList8.Add(parameterDouble8);
			List<Parameter> cList9 = ooObj1.Parameters;
			ParameterDouble parameterDouble9 = new ParameterDouble();
			// TbChamfer is the last of the nine entries added.
			parameterDouble9.Key = (SemanticKey.TbChamfer);
			parameterDouble9.Value = (css.TbChamfer);
			cList9.Add(parameterDouble9);
		}

        /// <summary>
        /// Fills the target as a RolledI section from a CssSteelShapeIrec first component, copying
        /// Guid and Name and appending seven entries: A, Tw, Tf, Tt, Tb, B and B1.
        /// </summary>
        public static void GetShapeIrec(CrossSectionParameter ooObj1, ICrossSection smObj1)
        {
            ooObj1.Guid = (smObj1.Guid);
            ooObj1.Type = (CrossSectionType.RolledI);
            ooObj1.Name = (smObj1.Name);
            List<ICssComponent> components = smObj1.CssComponents.ToList();

            // Precondition: the first component must be a CssSteelShapeIrec. An empty list makes
            // First() throw, and another component type leaves css null.
            CssSteelShapeIrec css = components.First() as CssSteelShapeIrec;
            List<Parameter> cList = ooObj1.Parameters;
            ParameterDouble parameterDouble = new ParameterDouble();
            // A is read from the component, not from the section; GetSection2Uc below takes A from
            // the section instead.
            parameterDouble.Key = (SemanticKey.A);
            parameterDouble.Value = (css.A);
            cList.Add(parameterDouble);
            List<Parameter> cList1 = ooObj1.Parameters;
            ParameterDouble parameterDouble1 = new ParameterDouble();
            parameterDouble1.Key = (SemanticKey.Tw);
            parameterDouble1.Value = (css.Tw);
            cList1.Add(parameterDouble1);
            List<Parameter> cList2 = ooObj1.Parameters;
            ParameterDouble parameterDouble2 = new ParameterDouble();
            parameterDouble2.Key = (SemanticKey.Tf);
            parameterDouble2.Value = (css.Tf);
            cList2.Add(parameterDouble2);
            List<Parameter> cList3 = ooObj1.Parameters;
            ParameterDouble parameterDouble3 = new ParameterDouble();
            parameterDouble3.Key = (SemanticKey.Tt);
            parameterDouble3.Value = (css.Tt);
            cList3.Add(parameterDouble3);
			List<Parameter> cList4 = ooObj1.Parameters;
			ParameterDouble parameterDouble4 = new ParameterDouble();
			parameterDouble4.Key = (SemanticKey.Tb);
			parameterDouble4.Value = (css.Tb);
			cList4.Add(parameterDouble4);
			List<Parameter> cList5 = ooObj1.Parameters;
			ParameterDouble parameterDouble5 = new ParameterDouble();
			parameterDouble5.Key = (SemanticKey.B);
			parameterDouble5.Value = (css.B);
			cList5.Add(parameterDouble5);
			List<Parameter> cList6 = ooObj1.Parameters;
			ParameterDouble parameterDouble6 = new ParameterDouble();
			parameterDouble6.Key = (SemanticKey.B1);
			parameterDouble6.Value = (css.B1);
			cList6.Add(parameterDouble6);
		}

        /// <summary>
        /// Get Section2UC from css
        /// </summary>
        /// <param name="ooObj1">The object to fill</param>
        /// <param name="smObj1">The css to read</param>
        public static void GetSection2Uc(CrossSectionParameter ooObj1, ICrossSection smObj1)
        {
            // The section itself is cast to CrossSection2Uc. Of all its properties, only A is read
            // from it; every other dimension comes from the channel component.
            CrossSection2Uc css = smObj1 as CrossSection2Uc;
            ooObj1.Guid = (smObj1.Guid);
            ooObj1.Type = (CrossSectionType.RolledDoubleUc);
            ooObj1.Name = (smObj1.Name);
            List<ICssComponent> components = smObj1.CssComponents.ToList();
            // Precondition: the first component must be a CssSteelChannel, which supplies Tw, Tf,
            // Tb and B.
            CssSteelChannel channel = components.First() as CssSteelChannel;
            List<Parameter> cList = ooObj1.Parameters;
            ParameterDouble parameterDouble = new ParameterDouble();
            parameterDouble.Key = (SemanticKey.A);
            // A is the section's value rather than the channel's, so it describes the whole
            // double-channel section.
            parameterDouble.Value = (css.A);
            cList.Add(parameterDouble);
            List<Parameter> cList1 = ooObj1.Parameters;
            ParameterDouble parameterDouble1 = new ParameterDouble();
            parameterDouble1.Key = (SemanticKey.Tw);
            parameterDouble1.Value = (channel.Tw);
            cList1.Add(parameterDouble1);
            List<Parameter> cList2 = ooObj1.Parameters;
            ParameterDouble parameterDouble2 = new ParameterDouble();
            parameterDouble2.Key = (SemanticKey.Tf);
            parameterDouble2.Value = (channel.Tf);
            cList2.Add(parameterDouble2);
            List<Parameter> cList3 = ooObj1.Parameters;
            ParameterDouble parameterDouble3 = new ParameterDouble();
            parameterDouble3.Key = (SemanticKey.Tt);
            // Tt is written as a constant 0.0 rather than read from the channel, so the entry is
            // present with a value of zero.
            parameterDouble3.Value = (0.0);
            cList3.Add(parameterDouble3);
            List<Parameter> cList4 = ooObj1.Parameters;
            ParameterDouble parameterDouble4 = new ParameterDouble();
            parameterDouble4.Key = (SemanticKey.Tb);
			parameterDouble4.Value = (channel.Tb);
			cList4.Add(parameterDouble4);
			List<Parameter> cList5 = ooObj1.Parameters;
			ParameterDouble parameterDouble5 = new ParameterDouble();
			parameterDouble5.Key = (SemanticKey.B);
			parameterDouble5.Value = (channel.B);
			cList5.Add(parameterDouble5);

			// R1 is also fixed at 0.0. The method ends with seven entries (A, Tw, Tf, Tt, Tb, B,
			// R1), and two of them, Tt and R1, are always zero.
			List<Parameter> cList7 = ooObj1.Parameters;
			ParameterDouble parameterDouble7 = new ParameterDouble();
			parameterDouble7.Key = (SemanticKey.R1);
			parameterDouble7.Value = (0.0);
			cList7.Add(parameterDouble7);
		}
    }
}
