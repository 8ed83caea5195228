/*
 * Wraps a concrete material as one row of an HTML material table. The constructor copies the six
 * strength and modulus values from a GFRP concrete material. It also builds the OtherParameters
 * markup once, formatting each value with a unit converter in the culture passed in. Name, E,
 * Poisson and UnitMass are read from the material on every access instead. For any other concrete
 * material the six values stay 0 and OtherParameters is null.
 */
using CI.Common.UnitConverters;
using CI.DataModel;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Libraries.Material.GFRP;
using GALVENO.UI.StructModel.Libraries.Material.GFRP;
using PrideZa.Translation;
using Microsoft.AspNetCore.Html;
using System.Globalization;
using System.Net;
using System.Text;
using System.Windows;

namespace GALVENO.UI.StructModel.Libraries.Material.Html
{
	/// <summary>
	/// View model for Material GFRP concrete table.
	/// </summary>
	public class MaterialGFRPConcreteTableVM
	{
		IMatConcrete mat;
		HtmlString otherParameters;

		/// <summary>
		/// requiredCulture is used only to format the OtherParameters markup here; the copied
		/// numbers stay raw doubles.
		/// </summary>
		public MaterialGFRPConcreteTableVM(IMatConcrete material, CultureInfo requiredCulture)
		{
			mat = material;

			// Check GFRP concrete material
			if (material is IMatConcreteGFRP)
			{
				IMatConcreteGFRP gfrpConcrete = material as IMatConcreteGFRP;
				Fck = gfrpConcrete.Fck;
				Fcm = gfrpConcrete.Fcm;
				Fctm = gfrpConcrete.Fctm;
				Fctk005 = gfrpConcrete.Fctk_0_05;
				Fctk095 = gfrpConcrete.Fctk_0_95;
				Ecm = gfrpConcrete.Ecm;

				StringBuilder otherParamsSb = new StringBuilder();
				StrainConverter epsCrvConv = new StrainConverter();
				StressConverter stressConv = new StressConverter();
				CoeffConverter coeffConv = new CoeffConverter();
				PLConverter plConv = new PLConverter();
				MatConcreteGFRPBlockConverter gfrpTextConv = new MatConcreteGFRPBlockConverter();
				// This is rather hack, but we need Resources dictionary and skins
				new ResourceDictionary().MergedDictionaries.Add(new ResourceDictionary
				{
					Source = new System.Uri("pack://application:,,,/CI.LibrariesPresentation;component/Material/MaterialDictionary.xaml")
				});
				// Each strain line writes the converter's value, then the same converter's output
				// for the "signOnly" parameter, then a comma. The fourth strain line ends with
				// <br/> instead, so the four strains share one line and the remaining four items
				// form a second.
				string epsC2Line = string.Format("<span>ε c2 = {0} {1},</span>", epsCrvConv.Convert(gfrpConcrete.Epsc2, typeof(string), null, requiredCulture), epsCrvConv.Convert(gfrpConcrete.Epsc2, typeof(string), "signOnly", requiredCulture));
				otherParamsSb.AppendLine(epsC2Line);
				string epsCu2Line = string.Format("<span>ε cu2 = {0} {1},</span>", epsCrvConv.Convert(gfrpConcrete.Epscu2, typeof(string), null, requiredCulture), epsCrvConv.Convert(gfrpConcrete.Epscu2, typeof(string), "signOnly", requiredCulture));
				otherParamsSb.AppendLine(epsCu2Line);
				string epsC3Line = string.Format("<span>ε c3 = {0} {1},</span>", epsCrvConv.Convert(gfrpConcrete.Epsc3, typeof(string), null, requiredCulture), epsCrvConv.Convert(gfrpConcrete.Epsc3, typeof(string), "signOnly", requiredCulture));
				otherParamsSb.AppendLine(epsC3Line);
				string epsCu3Line = string.Format("<span>ε cu3 = {0} {1}</span><br/>", epsCrvConv.Convert(gfrpConcrete.Epscu3, typeof(string), null, requiredCulture), epsCrvConv.Convert(gfrpConcrete.Epscu3, typeof(string), "signOnly", requiredCulture));
				otherParamsSb.AppendLine(epsCu3Line);
				// The n factor line holds only the coefficient value, with no "signOnly" call.
				string nFactorLine = string.Format("<span>{0}: {1},</span>", Resources.MaterialDictionary_Nfactor, coeffConv.Convert(gfrpConcrete.NFactor, typeof(string), null, requiredCulture));
				otherParamsSb.AppendLine(nFactorLine);
				string stoneDiameterLine = string.Format("<span>{0} = {1} {2},</span>", Resources.MaterialDictionary_AggregateSize, plConv.Convert(gfrpConcrete.StoneDiameter, typeof(string), null, requiredCulture), plConv.Convert(gfrpConcrete.StoneDiameter, typeof(string), "signOnly", requiredCulture));
				otherParamsSb.AppendLine(stoneDiameterLine);
				// Cement class and diagram type are text: the whole material goes to the block
				// converter, with the property name as the parameter.
				string cementClassLine = string.Format("<span>{0}: {1},</span>", Resources.MaterialDictionary_CementClass, gfrpTextConv.Convert(gfrpConcrete, typeof(string), "CementClass", requiredCulture));
				otherParamsSb.AppendLine(cementClassLine);
				string diagramTypeLine = string.Format("<span>{0}: {1}</span><br/>", Resources.MaterialDictionary_DiagramType, gfrpTextConv.Convert(gfrpConcrete, typeof(string), "DiagramType", requiredCulture));
				otherParamsSb.AppendLine(diagramTypeLine);

				// HtmlString marks the joined lines as ready markup, so they are written without
				// HTML encoding, unlike Name, which encodes the material name on every read.
				otherParameters = new HtmlString(otherParamsSb.ToString());
			}

		}

		/// <summary>
		/// Name of the material
		/// </summary>
		public string Name { get => WebUtility.HtmlEncode(mat.Name); }

		public double Fck { get; set; }

		public double Fcm { get; set; }

		public double Fctm { get; set; }

		public double Fctk005 { get; set; }

		public double Fctk095 { get; set; }

		public double Ecm { get; set; }
		/// <summary>
		/// Returns null when the constructor was given a non-GFRP material.
		/// </summary>
		public HtmlString OtherParameters { get => otherParameters; }
		public double E => mat.E;
		public double Poisson => mat.Poisson;
		public double UnitMass => mat.UnitMass;
	}
}
