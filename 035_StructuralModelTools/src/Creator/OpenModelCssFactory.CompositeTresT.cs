/*
 * Fills a cross-section parameter object from a source cross section. It first applies two
 * settings derived from the source and sets the type to CompositeBeamTresT. It then takes the
 * first and last entries of the source's component list as a T-shape and a rectangle. From these
 * it appends seven double parameters: five come from the T-shape and two from the rectangle.
 */
namespace StructuralModelTools.Creator
{
	public static partial class OpenModelCssFactory
	{
        /// <summary>
		/// Converts composite beam
		/// </summary>
		public static void ConvertCompositeBeamTresT(global::SyneLin.OpenModel.CrossSection.CrossSectionParameter ooObj1, global::GALVENO.StructModel.Libraries.CrossSection.ICrossSection smObj1)
		{
			// The source is passed through a converter before each Apply call, and both calls run
			// before the type and parameters are set.
			global::Singletons.CameraManager.Apply(ooObj1, global::Singletons.DuskValleyHolder.Convert(smObj1));
			global::Singletons.CrossSectionMaterialWriter.Apply(ooObj1, global::Singletons.InstanceHolder1206.Convert(smObj1));
			ooObj1.Type = global::SyneLin.OpenModel.CrossSection.CrossSectionType.CompositeBeamTresT;

			// The component list is fetched and converted separately for each lookup. First throws
			// on an empty sequence. If the first component is not a ShapeTBase, `as` leaves
			// topflange null, and nothing checks for that before it is used.
			var topflange = global::Singletons.ComponentCaster.Convert(System.Linq.Enumerable.First((System.Collections.Generic.IEnumerable<global::GALVENO.StructModel.Libraries.CrossSection.ICssComponent>)global::Singletons.InstanceHolder040.Convert(global::Singletons.ValueHolder142.GetComponents(smObj1)))) as global::CI.Geometry2D.ShapeTBase;
			// Last takes the final component. With a single component it returns the same element
			// that First returned, and it throws on an empty list.
			var web = global::Singletons.ComponentCaster.Convert(System.Linq.Enumerable.Last((System.Collections.Generic.IEnumerable<global::GALVENO.StructModel.Libraries.CrossSection.ICssComponent>)global::Singletons.InstanceHolder040.Convert(global::Singletons.ValueHolder142.GetComponents(smObj1)))) as global::CI.Geometry2D.Rectangle2D;

			// Each parameter is created, named from a numeric id, given a value and added, so
			// Parameters ends up in statement order.
			SyneLin.OpenModel.CrossSection.ParameterDouble dParamt_w = new SyneLin.OpenModel.CrossSection.ParameterDouble();
			dParamt_w.Name = global::Singletons.ParameterIdFactory.FromId(45124);
			dParamt_w.SetValue(global::Singletons.ValueHolder070.Convert(topflange));
			ooObj1.Parameters.Add(dParamt_w);

			SyneLin.OpenModel.CrossSection.ParameterDouble dParamt_f = new SyneLin.OpenModel.CrossSection.ParameterDouble();
			dParamt_f.Name = global::Singletons.ParameterIdFactory.FromId(45753);
			dParamt_f.SetValue(global::Singletons.Holder0672.Convert(topflange));
			ooObj1.Parameters.Add(dParamt_f);

			SyneLin.OpenModel.CrossSection.ParameterDouble dParamhw = new SyneLin.OpenModel.CrossSection.ParameterDouble();
			dParamhw.Name = global::Singletons.ParameterIdFactory.FromId(45611);
			dParamhw.SetValue(global::Singletons.InstanceHolder1132.Convert(topflange));
			ooObj1.Parameters.Add(dParamhw);

			SyneLin.OpenModel.CrossSection.ParameterDouble dParambw = new SyneLin.OpenModel.CrossSection.ParameterDouble();
			dParambw.Name = global::Singletons.ParameterIdFactory.FromId(45599);
			dParambw.SetValue(global::Singletons.InvoiceMapper.Convert(topflange));
			ooObj1.Parameters.Add(dParambw);

			SyneLin.OpenModel.CrossSection.ParameterDouble dParamtw = new SyneLin.OpenModel.CrossSection.ParameterDouble();
			dParamtw.Name = global::Singletons.ParameterIdFactory.FromId(45604);
			dParamtw.SetValue(global::Singletons.Holder1402.Convert(topflange));
			ooObj1.Parameters.Add(dParamtw);

			SyneLin.OpenModel.CrossSection.ParameterDouble dParamef = new SyneLin.OpenModel.CrossSection.ParameterDouble();
			dParamef.Name = global::Singletons.ParameterIdFactory.FromId(30259);
			// The remaining two values are read from the rectangle rather than the T-shape.
			dParamef.SetValue(global::Singletons.Holder0114.Convert(web));
			ooObj1.Parameters.Add(dParamef);

			SyneLin.OpenModel.CrossSection.ParameterDouble dParamc_z = new SyneLin.OpenModel.CrossSection.ParameterDouble();
			dParamc_z.Name = global::Singletons.ParameterIdFactory.FromId(45700);
			dParamc_z.SetValue(global::Singletons.SingletonHolder0062.Convert(web));
			// Nothing is returned, so the result exists only as changes made to ooObj1.
			ooObj1.Parameters.Add(dParamc_z);
		}
    }
}
