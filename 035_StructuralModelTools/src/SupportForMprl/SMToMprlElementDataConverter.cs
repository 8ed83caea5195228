/*
 * Turns structural-model items (steel, concrete, reinforcement, prestressing steel, bolt grade
 * materials and bolt assemblies) into MprlElementData records. Convert picks a per-type converter
 * by runtime type. Each converter creates an empty record, fills its base fields through
 * ReadMaterialBaseCode with a country code, and then appends name/value/type PropertyDescriptor
 * entries for that material's values. No state is shared between calls; each call builds and
 * returns a new record.
 */
using System.Collections.Generic;
using GALVENO;
using CI.DataModel;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Libraries.Material.American;
using GALVENO.StructModel.Libraries.Material.AUS;
using GALVENO.StructModel.Libraries.Material.Canadian;
using GALVENO.StructModel.Libraries.Material.CHN;
using GALVENO.StructModel.Libraries.Material.ECEN;
using GALVENO.StructModel.Libraries.Material.GFRP;
using GALVENO.StructModel.Libraries.Material.HKG;
using GALVENO.StructModel.Libraries.Material.IND;
using GALVENO.StructModel.Libraries.Material.RUS;
using GALVENO.StructModel.Libraries.Material.SIA;
using SyneLin.MprlModel;
using SyneLin.MprlModel.DataContract;

namespace StructuralModelTools.SupportForMprl
{
	public static partial class SMToMprlElementDataConverter
	{
		/// <summary>
		/// Returns the converted record for a supported item, or null when the item's runtime type
		/// matches none of the cases. A null smElement also falls through to null, because type
		/// patterns never match null.
		/// </summary>
		public static MprlElementData Convert(IModelItem smElement)
		{
			// Cases are tested top to bottom and the first match wins. An object implementing more
			// than one of these interfaces goes to the earliest listed converter, so reordering
			// cases can change the result for such objects.
			switch (smElement)
			{
				case IMatSteelECEN matSteelECEN:
					return ConvertMatSteelECEN(matSteelECEN);

				case IMatSteelSIA matSteelSIA:
					return ConvertMatSteelSIA(matSteelSIA);

				case IMatSteelASTM matSteelASTM:
					return ConvertMatSteelASTM(matSteelASTM);

				case IMatSteelCAN matSteelCAN:
					return ConvertMatSteelCAN(matSteelCAN);

				case IMatSteelAUS matSteelAUS:
					return ConvertMatSteelAUS(matSteelAUS);

				case IMatSteelRUS matSteelRUS:
					return ConvertMatSteelRUS(matSteelRUS);

				case IMatSteelCHN matSteelCHN:
					return ConvertMatSteelCHN(matSteelCHN);

				case IMatSteelIND matSteelIND:
					return ConvertMatSteelIND(matSteelIND);

				case IMatSteelHKG matSteelHKG:
					return ConvertMatSteelHKG(matSteelHKG);

				case IMatConcreteECEN matConcreteECEN:
					return ConvertMatConcreteECEN(matConcreteECEN);

				case IMatConcreteSIA matConcreteSIA:
					return ConvertMatConcreteSIA(matConcreteSIA);

				case IMatConcreteACI matConcreteACI:
					return ConvertMatConcreteACI(matConcreteACI);

				case IMatConcreteGFRP matConcreteGFRP:
					return ConvertMatConcreteGFRP(matConcreteGFRP);

				case IMatConcreteCAN matConcreteCAN:
					return ConvertMatConcreteCAN(matConcreteCAN);

				case IMatConcreteAUS matConcreteAUS:
					return ConvertMatConcreteAUS(matConcreteAUS);

				case IMatConcreteRUS matConcreteRUS:
					return ConvertMatConcreteRUS(matConcreteRUS);

				case IMatConcreteCHN matConcreteCHN:
					return ConvertMatConcreteCHN(matConcreteCHN);

				case IMatConcreteIND matConcreteIND:
					return ConvertMatConcreteIND(matConcreteIND);

				case IMatConcreteHKG matConcreteHKG:
					return ConvertMatConcreteHKG(matConcreteHKG);

				case IMatReinforcementECEN matReinforcementECEN:
					return ConvertMatReinforcementECEN(matReinforcementECEN);

				case IMatReinforcementSIA matReinforcementSIA:
					return ConvertMatReinforcementSIA(matReinforcementSIA);

				case IMatReinforcementGFRP matReinforcementGFRP:
					return ConvertMatReinforcementGFRP(matReinforcementGFRP);

				case IMatPrestressSteelECEN matPrestressSteelECEN:
					return ConvertMatPrestressSteelECEN(matPrestressSteelECEN);

				case IMatPrestressSteelSIA matPrestressSteelSIA:
					return ConvertMatPrestressSteelSIA(matPrestressSteelSIA);

				// Bolt grades are matched by interface, while bolt assemblies are matched by the
				// concrete BoltAssembly class.
				case IMatBoltGrade matBoltGrade:
					return ConvertMatBoltGrade(matBoltGrade);

				case BoltAssembly boltAssembly:
					return ConvertBoltAssembly(boltAssembly);
			}

			// Reached only when no case matched. Callers must handle null rather than expect an
			// exception for unsupported items.
			return null;
    }

    /// <summary>
    /// Builds the record for steel under the ECEN code: base fields first, then seven descriptors
    /// appended in a fixed order. Those are a Steel description, Fy, Fu, Egm, T, Rho and Fy40.
    /// </summary>
    private static MprlElementData ConvertMatSteelECEN(IMatSteelECEN matSteelECEN)
    {
      MprlElementData value = new MprlElementData();
      // Base fields must be read before any descriptor is appended. The country code passed here,
      // ECEN, tags the record with the code family; the SIA converter passes CH instead.
      value.ReadMaterialBaseCode(matSteelECEN, CountryCode.ECEN);
      // The property list is fetched again before each append rather than held in one variable.
      // Every descriptor goes into whatever list GetElementProperties returns at that moment.
      List<PropertyDescriptor> elementProperties = value.GetElementProperties();
      PropertyDescriptor propertyDescriptor = new PropertyDescriptor();
      propertyDescriptor.PropertyName = Namesset.NameElementProperty.Name.NameDescription;
      propertyDescriptor.PropertyValue = MaterialType.Steel.ToString();
      // Type.ToString() gives the full type name, so the value type stored here is
      // "System.String". The numeric entries below store "System.Double" the same way.
      propertyDescriptor.PropertyValueType = "".GetType().ToString();
      elementProperties.Add(propertyDescriptor);
      List<PropertyDescriptor> elementProperties2 = value.GetElementProperties();
      PropertyDescriptor propertyDescriptor2 = new PropertyDescriptor();
      propertyDescriptor2.PropertyName = Namesset.NameElementProperty.Name.Namefy;
      propertyDescriptor2.PropertyValue = matSteelECEN.Fy;
      // The value is stored as the material's double as-is, with no unit conversion. The recorded
      // type name must stay consistent with the value actually assigned.
      propertyDescriptor2.PropertyValueType = typeof(double).ToString();
      elementProperties2.Add(propertyDescriptor2);
      List<PropertyDescriptor> elementProperties3 = value.GetElementProperties();
      PropertyDescriptor propertyDescriptor3 = new PropertyDescriptor();
      propertyDescriptor3.PropertyName = Namesset.NameElementProperty.Name.Namefu;
      propertyDescriptor3.PropertyValue = matSteelECEN.Fu;
      propertyDescriptor3.PropertyValueType = typeof(double).ToString();
      elementProperties3.Add(propertyDescriptor3);
      List<PropertyDescriptor> elementProperties4 = value.GetElementProperties();
      PropertyDescriptor propertyDescriptor4 = new PropertyDescriptor();
      propertyDescriptor4.PropertyName = Namesset.NameElementProperty.Name.Egm;
      propertyDescriptor4.PropertyValue = matSteelECEN.Egm;
      propertyDescriptor4.PropertyValueType = typeof(double).ToString();
      elementProperties4.Add(propertyDescriptor4);
      List<PropertyDescriptor> elementProperties5 = value.GetElementProperties();
      PropertyDescriptor propertyDescriptor5 = new PropertyDescriptor();
      propertyDescriptor5.PropertyName = Namesset.NameElementProperty.Name.NameT;
      propertyDescriptor5.PropertyValue = matSteelECEN.T;
      propertyDescriptor5.PropertyValueType = typeof(double).ToString();
      elementProperties5.Add(propertyDescriptor5);
      List<PropertyDescriptor> elementProperties6 = value.GetElementProperties();
      PropertyDescriptor propertyDescriptor6 = new PropertyDescriptor();
      propertyDescriptor6.PropertyName = Namesset.NameElementProperty.Name.Namerho;
      propertyDescriptor6.PropertyValue = matSteelECEN.Rho;
      propertyDescriptor6.PropertyValueType = typeof(double).ToString();
      elementProperties6.Add(propertyDescriptor6);
      List<PropertyDescriptor> elementProperties7 = value.GetElementProperties();
      PropertyDescriptor propertyDescriptor7 = new PropertyDescriptor();
      // Fy40 is the only value here that the SIA converter does not also emit alongside Fy. A
      // consumer reading an ECEN steel record can therefore find both yield entries.
      propertyDescriptor7.PropertyName = Namesset.NameElementProperty.Name.Namefy40;
      propertyDescriptor7.PropertyValue = matSteelECEN.Fy40;
      propertyDescriptor7.PropertyValueType = typeof(double).ToString();
      elementProperties7.Add(propertyDescriptor7);
      // The returned list order matches the append order: description, Fy, Fu, Egm, T, Rho, Fy40.
      // Any consumer relying on position depends on keeping this sequence.
      return value;
    }

    /// <summary>
    /// Same pattern as the ECEN converter but for SIA steel, producing five descriptors: a Steel
    /// description, Fy, Fu, Egm and Poisson. It emits no T, Rho or Fy40 entries.
    /// </summary>
    private static MprlElementData ConvertMatSteelSIA(IMatSteelSIA matSteel)
    {
      MprlElementData value = new MprlElementData();
      // SIA materials are tagged with CountryCode.CH, not a code named SIA.
      value.ReadMaterialBaseCode(matSteel, CountryCode.CH);
      List<PropertyDescriptor> elementProperties = value.GetElementProperties();
      PropertyDescriptor propertyDescriptor = new PropertyDescriptor();
      propertyDescriptor.PropertyName = Namesset.NameElementProperty.Name.NameDescription;
      propertyDescriptor.PropertyValue = MaterialType.Steel.ToString();
      propertyDescriptor.PropertyValueType = "".GetType().ToString();
      elementProperties.Add(propertyDescriptor);
      List<PropertyDescriptor> elementProperties2 = value.GetElementProperties();
      PropertyDescriptor propertyDescriptor2 = new PropertyDescriptor();
      propertyDescriptor2.PropertyName = Namesset.NameElementProperty.Name.Namefy;
      propertyDescriptor2.PropertyValue = matSteel.Fy;
      propertyDescriptor2.PropertyValueType = typeof(double).ToString();
      elementProperties2.Add(propertyDescriptor2);
      List<PropertyDescriptor> elementProperties3 = value.GetElementProperties();
      PropertyDescriptor propertyDescriptor3 = new PropertyDescriptor();
      propertyDescriptor3.PropertyName = Namesset.NameElementProperty.Name.Namefu;
      propertyDescriptor3.PropertyValue = matSteel.Fu;
      propertyDescriptor3.PropertyValueType = typeof(double).ToString();
      elementProperties3.Add(propertyDescriptor3);
      List<PropertyDescriptor> elementProperties4 = value.GetElementProperties();
      PropertyDescriptor propertyDescriptor4 = new PropertyDescriptor();
      propertyDescriptor4.PropertyName = Namesset.NameElementProperty.Name.Egm;
      propertyDescriptor4.PropertyValue = matSteel.Egm;
      propertyDescriptor4.PropertyValueType = typeof(double).ToString();
      elementProperties4.Add(propertyDescriptor4);
      List<PropertyDescriptor> elementProperties5 = value.GetElementProperties();
      PropertyDescriptor propertyDescriptor5 = new PropertyDescriptor();
      // Poisson appears here in place of the T, Rho and Fy40 entries of the ECEN record. The two
      // steel records therefore share only their first four descriptors.
      propertyDescriptor5.PropertyName = Namesset.NameElementProperty.Name.Namepoisson;
      propertyDescriptor5.PropertyValue = matSteel.Poisson;
      propertyDescriptor5.PropertyValueType = typeof(double).ToString();
      elementProperties5.Add(propertyDescriptor5);
      // The caller receives a record whose descriptor list ends with the Poisson entry.
      return value;
    }
  }
}
