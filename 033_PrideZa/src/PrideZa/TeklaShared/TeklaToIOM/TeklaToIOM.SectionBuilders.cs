using System.Collections;

using OM = SyneLin.OpenModel;

using TS = Tekla.Structures.Catalogs;

namespace PrideZa.TeklaShared.TeklaToIOM
{
	public partial class TeklaToIOM
	{
		/// <summary>
		/// Reads height, web thickness, flange thickness and width from positions 0 to 3. The
		/// method indexes all nine positions from 0 to 8, so the parameter list must hold at least
		/// nine entries. The `as` casts give null for an entry of another type, and the following
		/// .Value read then throws.
		/// </summary>
		private OM.CrossSection.CrossSection BuildBoxSection(TS.LibraryProfileItem item, Hashtable item_values_ht, OM.Material.Material material, TS.ParametricProfileItem parametricProfileItem, TS.ProfileItem.ProfileItemSubTypeEnum subType, ref double width, ref double heightL)
		{
			var parameters = new OM.CrossSection.CrossSectionParameter();

			// Post-increment, so this section takes the current counter value and the next builder
			// call gets the following number, whichever shape that call builds.
			parameters.Id = sectionIndex++;
			parameters.Material = new OM.ReferenceElement(material);
			parameters.Name = item.ProfileName;
			TS.ProfileItemParameter pParam_height = parametricProfileItem.aProfileItemParameters[0] as TS.ProfileItemParameter;
			TS.ProfileItemParameter pParam_webThickness = parametricProfileItem.aProfileItemParameters[1] as TS.ProfileItemParameter;
			TS.ProfileItemParameter pParam_flangeThickness = parametricProfileItem.aProfileItemParameters[2] as TS.ProfileItemParameter;
			TS.ProfileItemParameter pParam_width = parametricProfileItem.aProfileItemParameters[3] as TS.ProfileItemParameter;
			TS.ProfileItemParameter pParam_rootRadius = parametricProfileItem.aProfileItemParameters[4] as TS.ProfileItemParameter;
			TS.ProfileItemParameter pParam_rootMetric1 = parametricProfileItem.aProfileItemParameters[5] as TS.ProfileItemParameter;
			TS.ProfileItemParameter pParam_rootMetric2 = parametricProfileItem.aProfileItemParameters[6] as TS.ProfileItemParameter;
			TS.ProfileItemParameter pParam_tolerance = parametricProfileItem.aProfileItemParameters[7] as TS.ProfileItemParameter;
			TS.ProfileItemParameter pParam_rootAngle = parametricProfileItem.aProfileItemParameters[8] as TS.ProfileItemParameter;

			// For example, a 300 mm profile height becomes 0.3 m here, and the caller sees the
			// same 0.3 through heightL.
			heightL = pParam_height.Value * 0.001; // mm to m
			double webThickness = pParam_webThickness.Value * 0.001; // mm to m
			double flangeThickness = pParam_flangeThickness.Value * 0.001; // mm to m
			width = pParam_width.Value * 0.001; // mm to m

			// The fixed 0.001 is passed between the web thickness and the flange thickness.
			Holders.InstanceHolder054.Invoke(parameters, width, heightL, webThickness, 0.001, flangeThickness, false);

			return parameters;
		}

		/// <summary>
		/// Reads the profile by position: height at index 0, wall thickness at 1 and width at 2, so
		/// the list needs at least three entries.
		/// </summary>
		private OM.CrossSection.CrossSection BuildRoundSection(TS.LibraryProfileItem item, Hashtable item_values_ht, OM.Material.Material material, TS.ParametricProfileItem parametricProfileItem, TS.ProfileItem.ProfileItemSubTypeEnum subType, ref double width, ref double heightL)
		{
			var parameters = new OM.CrossSection.CrossSectionParameter();

			parameters.Id = sectionIndex++;
			parameters.Material = new OM.ReferenceElement(material);
			parameters.Name = item.ProfileName;
			TS.ProfileItemParameter pParam_height = parametricProfileItem.aProfileItemParameters[0] as TS.ProfileItemParameter;
			TS.ProfileItemParameter pParam_thickness = parametricProfileItem.aProfileItemParameters[1] as TS.ProfileItemParameter;
			TS.ProfileItemParameter pParam_width = parametricProfileItem.aProfileItemParameters[2] as TS.ProfileItemParameter;

			heightL = pParam_height.Value * 0.001; // mm to m
			double thickness = pParam_thickness.Value * 0.001; // mm to m
			width = pParam_width.Value * 0.001; // mm to m

			// Passes width, height and thickness in metres, followed by a fixed 0.001.
			Holders.SelfHolder132.Invoke(parameters, width, heightL, thickness, 0.001, false);

			return parameters;
		}

		/// <summary>
		/// Unlike the box builder, the tube order is width at index 0 and height at 1, with web and
		/// flange thickness at 2 and 3.
		/// </summary>
		private OM.CrossSection.CrossSection BuildTubeSection(TS.LibraryProfileItem item, Hashtable item_values_ht, OM.Material.Material material, TS.ParametricProfileItem parametricProfileItem, TS.ProfileItem.ProfileItemSubTypeEnum subType, ref double width, ref double heightL)
		{
			var parameters = new OM.CrossSection.CrossSectionParameter();

			parameters.Id = sectionIndex++;
			parameters.Material = new OM.ReferenceElement(material);
			parameters.Name = item.ProfileName;
			TS.ProfileItemParameter pParam_width = parametricProfileItem.aProfileItemParameters[0] as TS.ProfileItemParameter;
			TS.ProfileItemParameter pParam_height = parametricProfileItem.aProfileItemParameters[1] as TS.ProfileItemParameter;
			TS.ProfileItemParameter pParam_webThickness = parametricProfileItem.aProfileItemParameters[2] as TS.ProfileItemParameter;
			TS.ProfileItemParameter pParam_flangeThickness = parametricProfileItem.aProfileItemParameters[3] as TS.ProfileItemParameter;

			width = pParam_width.Value * 0.001; // mm to m
			double webThickness = pParam_webThickness.Value * 0.001; // mm to m
			heightL = pParam_height.Value * 0.001; // mm to m
			double flangeThickness = pParam_flangeThickness.Value * 0.001; // mm to m

			// The height left after both flanges is what the caller receives. For example, 200 mm
			// overall with 10 mm flanges gives 0.2 - 0.02 = 0.18 m.
			heightL = heightL - flangeThickness * 2;

			// Width is passed twice and flange thickness twice, once for each side of the section.
			Holders.SingletonHolder043.Invoke(parameters, width, width, heightL, webThickness, flangeThickness, flangeThickness);

			return parameters;
		}

		/// <summary>
		/// Width is read from index 0 and height from index 1, the same order the tube builder
		/// uses.
		/// </summary>
		private OM.CrossSection.CrossSection BuildAngleSection(TS.LibraryProfileItem item, Hashtable item_values_ht, OM.Material.Material material, TS.ParametricProfileItem parametricProfileItem, TS.ProfileItem.ProfileItemSubTypeEnum subType, ref double width, ref double heightL)
		{
			var parameters = new OM.CrossSection.CrossSectionParameter();

			parameters.Id = sectionIndex++;
			parameters.Material = new OM.ReferenceElement(material);
			parameters.Name = item.ProfileName;
			TS.ProfileItemParameter pParam_width = parametricProfileItem.aProfileItemParameters[0] as TS.ProfileItemParameter;
			TS.ProfileItemParameter pParam_height = parametricProfileItem.aProfileItemParameters[1] as TS.ProfileItemParameter;
			TS.ProfileItemParameter pParam_webThickness = parametricProfileItem.aProfileItemParameters[2] as TS.ProfileItemParameter;
			TS.ProfileItemParameter pParam_flangeThickness = parametricProfileItem.aProfileItemParameters[3] as TS.ProfileItemParameter;

			heightL = pParam_height.Value * 0.001; // mm to m
			double webThickness = pParam_webThickness.Value * 0.001; // mm to m
			width = pParam_width.Value * 0.001; // mm to m
			double flangeThickness = pParam_flangeThickness.Value * 0.001; // mm to m

			// Passes the four converted dimensions, followed by the fixed values 0.00001, 0.001
			// and 0.
			Holders.SingletonHolder004.Invoke(parameters, width, heightL, webThickness, flangeThickness, 0.00001, 0.001, 0);

			return parameters;
		}

		/// <summary>
		/// The first two entries are told apart by their Property key rather than by position, so
		/// either entry may hold the height or the width.
		/// </summary>
		private OM.CrossSection.CrossSection BuildIShapeSection(TS.LibraryProfileItem item, Hashtable item_values_ht, OM.Material.Material material, TS.ParametricProfileItem parametricProfileItem, TS.ProfileItem.ProfileItemSubTypeEnum subType, ref double width, ref double heightL)
		{
			var parameters = new OM.CrossSection.CrossSectionParameter();

			parameters.Id = sectionIndex++;
			parameters.Material = new OM.ReferenceElement(material);
			parameters.Name = item.ProfileName;
			TS.ProfileItemParameter pParam_first = parametricProfileItem.aProfileItemParameters[0] as TS.ProfileItemParameter;
			TS.ProfileItemParameter pParam_second = parametricProfileItem.aProfileItemParameters[1] as TS.ProfileItemParameter;
			TS.ProfileItemParameter pParam_webThickness = parametricProfileItem.aProfileItemParameters[2] as TS.ProfileItemParameter;
			TS.ProfileItemParameter pParam_flangeThickness = parametricProfileItem.aProfileItemParameters[3] as TS.ProfileItemParameter;

			double webThickness = pParam_webThickness.Value * 0.001; // mm to m
			double flangeThickness = pParam_flangeThickness.Value * 0.001; // mm to m

			// A first entry keyed ParameterKey02 is taken as height, and any other key is taken as
			// width.
			if (pParam_first.Property == ParameterKey02)
			{
				heightL = pParam_first.Value * 0.001; // mm to m
				heightL = heightL - flangeThickness * 2;
			}
			else
			{
				width = pParam_first.Value * 0.001; // mm to m
			}

			// If the first entry gave the width and this entry is keyed ParameterKey01, width is
			// set again and this later value wins. heightL then keeps whatever value the caller
			// passed in.
			if (pParam_second.Property == ParameterKey01)
			{
				width = pParam_second.Value * 0.001; // mm to m
			}
			else
			{
				// Height taken from the second entry is reduced by both flanges, so 400 mm
				// with 15 mm flanges gives 0.37 m. Height taken from the first entry is reduced
				// the same way.
				heightL = pParam_second.Value * 0.001; // mm to m
				heightL = heightL - flangeThickness * 2;
			}

			// Receives the converted width, reduced height, web thickness and flange thickness,
			// followed by five fixed 0.00001 values.
			Holders.InstanceHolder109.Invoke(parameters, width, heightL, webThickness, flangeThickness, 0.00001, 0.00001, 0.00001, 0.00001, 0.00001);

			return parameters;
		}
	}
}
