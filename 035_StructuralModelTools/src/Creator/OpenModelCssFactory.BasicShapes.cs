/*
 * Fills an OpenModel cross-section parameter object from a structural-model cross-section, one
 * static method per shape kind. The caller must choose the method that matches the source
 * geometry, because each one reads only the first component's geometry and casts it to a single
 * expected shape class. The dimension methods set the type and append one ParameterDouble per
 * dimension, named through ParameterIdFactory.FromId. The last four methods set only the Id and
 * hand the rest to a Get…Properties helper. No state is held here: every method works only on the
 * target object the caller passes in.
 */
using CI.CrossSection;
using CI.Geometry2D;
using CI.Geometry2D.Shapes;
using CI.Geometry2D.Shapes.Steel;
using GALVENO.StructModel;
using GALVENO.StructModel.Libraries.CrossSection;
using SyneLin.OpenModel.CrossSection;
using Singletons;
using System.Collections.Generic;
using System.Linq;

namespace StructuralModelTools.Creator
{
	public static partial class OpenModelCssFactory
	{
		/// <summary>
		/// Copies the Id and Name, marks the target as RolledT, and appends nine dimension values
		/// in a fixed order, from A through R2. The parameters are added to whatever
		/// ooObj1.Parameters already holds, so calling this twice on one target leaves every
		/// dimension listed twice.
		/// </summary>
		public static void GetShapeTrec(SyneLin.OpenModel.CrossSection.CrossSectionParameter ooObj1, ICrossSection smObj1)
		{
			ooObj1.Id = smObj1.Id;
			ooObj1.Name = smObj1.Name;
			ooObj1.CrossSectionType = CrossSectionType.RolledT;
			// First() throws InvalidOperationException if Components is empty. The 'as' cast
			// yields null when the first geometry is not a CssSteelShapeTrec, and the first
			// dimension read below then throws NullReferenceException.
			CssSteelShapeTrec cssSteelShapeTrec = (smObj1.CssParameters.Components.First().Geometry as CssSteelShapeTrec);
			// The Parameters list must already exist on the target, since items are only added to
			// it and it is never created here. Each block re-reads the same property, so all nine
			// values land in that one list.
			List<SyneLin.OpenModel.CrossSection.Parameter> parameters = ooObj1.Parameters;
			ParameterDouble parameterDouble = new ParameterDouble();
			parameterDouble.Name = ParameterIdFactory.FromId(7559);
			parameterDouble.Value = cssSteelShapeTrec.DimensionA;
			parameters.Add(parameterDouble);
			List<SyneLin.OpenModel.CrossSection.Parameter> parameters2 = ooObj1.Parameters;
			ParameterDouble parameterDouble2 = new ParameterDouble();
			parameterDouble2.Name = ParameterIdFactory.FromId(30057);
			parameterDouble2.Value = cssSteelShapeTrec.DimensionB;
			parameters2.Add(parameterDouble2);
			List<SyneLin.OpenModel.CrossSection.Parameter> parameters3 = ooObj1.Parameters;
			ParameterDouble parameterDouble3 = new ParameterDouble();
			parameterDouble3.Name = ParameterIdFactory.FromId(30271);
			parameterDouble3.Value = cssSteelShapeTrec.DimensionC;
			parameters3.Add(parameterDouble3);
			List<SyneLin.OpenModel.CrossSection.Parameter> parameters4 = ooObj1.Parameters;
			ParameterDouble parameterDouble4 = new ParameterDouble();
			parameterDouble4.Name = ParameterIdFactory.FromId(45048);
			parameterDouble4.Value = cssSteelShapeTrec.DimensionH;
			parameters4.Add(parameterDouble4);
			List<SyneLin.OpenModel.CrossSection.Parameter> parameters5 = ooObj1.Parameters;
			ParameterDouble parameterDouble5 = new ParameterDouble();
			parameterDouble5.Name = ParameterIdFactory.FromId(45053);
			parameterDouble5.Value = cssSteelShapeTrec.DimensionTf;
			parameters5.Add(parameterDouble5);
			List<SyneLin.OpenModel.CrossSection.Parameter> parameters6 = ooObj1.Parameters;
			ParameterDouble parameterDouble6 = new ParameterDouble();
			parameterDouble6.Name = ParameterIdFactory.FromId(45056);
			parameterDouble6.Value = cssSteelShapeTrec.DimensionTw;
			parameters6.Add(parameterDouble6);
			List<SyneLin.OpenModel.CrossSection.Parameter> parameters7 = ooObj1.Parameters;
			ParameterDouble parameterDouble7 = new ParameterDouble();
			parameterDouble7.Name = ParameterIdFactory.FromId(45061);
			parameterDouble7.Value = cssSteelShapeTrec.DimensionR1;
			parameters7.Add(parameterDouble7);
			List<SyneLin.OpenModel.CrossSection.Parameter> parameters8 = ooObj1.Parameters;
			ParameterDouble parameterDouble8 = new ParameterDouble();
			parameterDouble8.Name = ParameterIdFactory.FromId(45008);
			parameterDouble8.Value = cssSteelShapeTrec.DimensionR;
			parameters8.Add(parameterDouble8);
			List<SyneLin.OpenModel.CrossSection.Parameter> parameters9 = ooObj1.Parameters;
			ParameterDouble parameterDouble9 = new ParameterDouble();
			parameterDouble9.Name = ParameterIdFactory.FromId(45066);
			parameterDouble9.Value = cssSteelShapeTrec.DimensionR2;
			parameters9.Add(parameterDouble9);
		}

		/// <summary>
		/// Sets the type to RolledU and appends seven values in this order: A, H, R1, R2, S, Tf,
		/// Tw. Like the other dimension methods, it adds to the list without clearing it.
		/// </summary>
		public static void GetChannel(SyneLin.OpenModel.CrossSection.CrossSectionParameter ooObj1, ICrossSection smObj1)
		{
			ooObj1.Id = smObj1.Id;
			ooObj1.Name = smObj1.Name;
			ooObj1.CrossSectionType = CrossSectionType.RolledU;
			// A source whose first component is not a CssSteelChannel gives null here and fails on
			// the DimensionA read that follows. An empty Components collection fails earlier,
			// inside First().
			CssSteelChannel cssSteelChannel = (smObj1.CssParameters.Components.First().Geometry as CssSteelChannel);
			List<SyneLin.OpenModel.CrossSection.Parameter> parameters = ooObj1.Parameters;
			ParameterDouble parameterDouble = new ParameterDouble();
			parameterDouble.Name = ParameterIdFactory.FromId(7559);
			parameterDouble.Value = cssSteelChannel.DimensionA;
			parameters.Add(parameterDouble);
			List<SyneLin.OpenModel.CrossSection.Parameter> parameters2 = ooObj1.Parameters;
			ParameterDouble parameterDouble2 = new ParameterDouble();
			parameterDouble2.Name = ParameterIdFactory.FromId(30105);
			parameterDouble2.Value = cssSteelChannel.DimensionH;
			parameters2.Add(parameterDouble2);
			List<SyneLin.OpenModel.CrossSection.Parameter> parameters3 = ooObj1.Parameters;
			ParameterDouble parameterDouble3 = new ParameterDouble();
			parameterDouble3.Name = ParameterIdFactory.FromId(45081);
			parameterDouble3.Value = cssSteelChannel.DimensionR1;
			parameters3.Add(parameterDouble3);
			List<SyneLin.OpenModel.CrossSection.Parameter> parameters4 = ooObj1.Parameters;
			ParameterDouble parameterDouble4 = new ParameterDouble();
			parameterDouble4.Name = ParameterIdFactory.FromId(45086);
			parameterDouble4.Value = cssSteelChannel.DimensionR2;
			parameters4.Add(parameterDouble4);
			List<SyneLin.OpenModel.CrossSection.Parameter> parameters5 = ooObj1.Parameters;
			ParameterDouble parameterDouble5 = new ParameterDouble();
			parameterDouble5.Name = ParameterIdFactory.FromId(45028);
			parameterDouble5.Value = cssSteelChannel.DimensionS;
			parameters5.Add(parameterDouble5);
			List<SyneLin.OpenModel.CrossSection.Parameter> parameters6 = ooObj1.Parameters;
			ParameterDouble parameterDouble6 = new ParameterDouble();
			parameterDouble6.Name = ParameterIdFactory.FromId(45091);
			parameterDouble6.Value = cssSteelChannel.DimensionTf;
			parameters6.Add(parameterDouble6);
			List<SyneLin.OpenModel.CrossSection.Parameter> parameters7 = ooObj1.Parameters;
			ParameterDouble parameterDouble7 = new ParameterDouble();
			parameterDouble7.Name = ParameterIdFactory.FromId(59176);
			parameterDouble7.Value = cssSteelChannel.DimensionTw;
			parameters7.Add(parameterDouble7);
		}

		/// <summary>
		/// Sets the type to RolledCHS and appends just two values, the diameter and then the wall
		/// dimension T, in that order.
		/// </summary>
		public static void GetCircularHollow(SyneLin.OpenModel.CrossSection.CrossSectionParameter ooObj1, ICrossSection smObj1)
		{
			ooObj1.Id = smObj1.Id;
			ooObj1.Name = smObj1.Name;
			ooObj1.CrossSectionType = CrossSectionType.RolledCHS;
			// This cast must match CssSteelCircularHollow. Any other geometry leaves the variable
			// null, and reading DiameterD then throws.
			CssSteelCircularHollow cssSteelCircularHollow = (smObj1.CssParameters.Components.First().Geometry as CssSteelCircularHollow);
			List<SyneLin.OpenModel.CrossSection.Parameter> parameters = ooObj1.Parameters;
			ParameterDouble parameterDouble = new ParameterDouble();
			parameterDouble.Name = ParameterIdFactory.FromId(45053);
			parameterDouble.Value = cssSteelCircularHollow.DiameterD;
			parameters.Add(parameterDouble);
			List<SyneLin.OpenModel.CrossSection.Parameter> parameters2 = ooObj1.Parameters;
			ParameterDouble parameterDouble2 = new ParameterDouble();
			parameterDouble2.Name = ParameterIdFactory.FromId(1014);
			parameterDouble2.Value = cssSteelCircularHollow.DimensionT;
			parameters2.Add(parameterDouble2);
		}

		/// <summary>
		/// Sets the type to O and appends a single parameter holding the shape's Radius. The method
		/// casts the geometry to ShapeO, so a different first-component geometry throws when Radius
		/// is read.
		/// </summary>
		public static void ConvertShapeO(SyneLin.OpenModel.CrossSection.CrossSectionParameter ooObj1, ICrossSection smObj1)
		{
			ooObj1.Id = smObj1.Id;
			ooObj1.Name = smObj1.Name;
			ooObj1.CrossSectionType = CrossSectionType.O;
			ShapeO shapeO = (smObj1.CssParameters.Components.First().Geometry as ShapeO);
			List<SyneLin.OpenModel.CrossSection.Parameter> parameters = ooObj1.Parameters;
			ParameterDouble parameterDouble = new ParameterDouble();
			parameterDouble.Name = ParameterIdFactory.FromId(30105);
			parameterDouble.Value = shapeO.Radius;
			parameters.Add(parameterDouble);
		}

		/// <summary>
		/// Unlike the dimension methods above, this sets neither Name nor CrossSectionType itself.
		/// Only the Id is copied here, before GetRectangleProperties receives the same pair of
		/// objects.
		/// </summary>
		public static void ConvertRectangle2D(SyneLin.OpenModel.CrossSection.CrossSectionParameter ooObj1, ICrossSection smObj1)
		{
			ooObj1.Id = smObj1.Id;
			GetRectangleProperties(ooObj1, smObj1);
		}

		/// <summary>
		/// Copies only the Id, then passes both objects on to GetIProperties.
		/// </summary>
		public static void ConvertShapeI(SyneLin.OpenModel.CrossSection.CrossSectionParameter ooObj1, ICrossSection smObj1)
		{
			ooObj1.Id = smObj1.Id;
			GetIProperties(ooObj1, smObj1);
		}

		/// <summary>
		/// Copies only the Id, then passes both objects on to GetTProperties.
		/// </summary>
		public static void ConvertShapeT(SyneLin.OpenModel.CrossSection.CrossSectionParameter ooObj1, ICrossSection smObj1)
		{
			ooObj1.Id = smObj1.Id;
			GetTProperties(ooObj1, smObj1);
		}

		/// <summary>
		/// Copies only the Id, then passes both objects on to GetTrevProperties. This is the last
		/// of the four methods that delegate rather than read dimensions themselves.
		/// </summary>
		public static void ConvertShapeTrev(SyneLin.OpenModel.CrossSection.CrossSectionParameter ooObj1, ICrossSection smObj1)
		{
			ooObj1.Id = smObj1.Id;
			GetTrevProperties(ooObj1, smObj1);
		}
	}
}
