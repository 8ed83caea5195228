/*
 * Builds a BoltAssemblyData for a Tekla bolt group by matching its bolt name and diameter against
 * the MPRL library, and falls back to a bolt with proportional dimensions when no library assembly
 * fits. The name, grade and diameter are read from report properties first. They then drive a
 * grade lookup, a country-filtered scan of the fastener tables, and finally a synthetic assembly
 * built on either the found grade or a steel material. Any exception in the library path is logged
 * and control falls through to the fallback. Null is returned only if the fallback also throws.
 */
using System;
using System.Collections;
using CI.BasicTypes;
using SyneLin.ConversionService;
using SyneLin.ConversionSupportUI;
using SyneLin.MPRL;
using SyneLin.MprlModel;
using SyneLin.MprlModel.Fasteners;
using SyneLin.WsLib;
using SyneLin.WsLibCssService;
using Singletons;
using Unity;
using Unity.Resolution;
using TeklaBoltgroup = Tekla.Structures.Model.BoltGroup;

namespace SyneLin.TeklaLink
{
    public partial class ConProjectFactory
    {
		/// <summary>
		/// Called per bolt group, missManager may be null and is then not updated; the result is
		/// never a partial object, either a full BoltAssemblyData or null.
		/// </summary>
		internal BoltAssemblyData BuildBoltAssemblyData(TeklaBoltgroup nativeElement, IConversionSupportHandler cs, MissingItemsReport missManager)
		{
			logger.LogDebug(string.Format(StringResources.GetString(4556), nativeElement.Identifier.ID.ToString(), nativeElement.Identifier.GUID), null);
			Hashtable constr = new Hashtable();
			// Report properties are fetched by parameter-name lists into a Hashtable and then read
			// back by single keys; the returned success flags are not consulted.
			bool namesRead = nativeElement.GetStringReportProperties(nameParameterNames, ref constr);
			string secbolt = (string)constr[nameKey];
            string bolts_standard = (string)constr[gradeKey];
            logger.LogDebug(StringResources.GetString(4619) + (string.IsNullOrEmpty(secbolt) ? StringResources.GetString(4648) : secbolt) + StringResources.GetString(4675), null);
			// The canonical form is used both for the first grade lookup and for the fallback
			// name.
			secbolt = CanonicalizeKnownValue(secbolt);
            logger.LogDebug(StringResources.GetString(4678) + (string.IsNullOrEmpty(secbolt) ? StringResources.GetString(4648) : secbolt) + StringResources.GetString(4675), null);
			Hashtable constr2 = new Hashtable();
			bool diameterRead = nativeElement.GetDoubleReportProperties(diameterParameterNames, ref constr2);
			// Tekla reports the diameter in millimetres, so 20 becomes 0.02 in metres, the unit of
			// every comparison and derived size below.
			double diameter = 0.001 * (double)constr2[diameterKey];
			// Declared outside the try so that the fallback block can reuse a grade header or
			// manager already found before an exception.
			IMprlElementHeader mprlElementHeader = null;
			IMprlManager mprlManager = null;
			try
			{
				mprlManager = ConProjectFactory.UnityContainer.Resolve<IMprlManager>(new ResolverOverride[0]);
				IStorage storage = mprlManager.GetStorage();
				IBoltAssembly boltAssembly = null;
				IBoltAssembly boltAssembly2 = null;
				// The library item is chosen by a GUID parsed from a string resource; the same
				// GUID becomes the ItemId of both possible results.
				IFastenerLibItem fastenerLib = ConProjectFactory.UnityContainer.Resolve<FastenerLibFactory>(new ResolverOverride[0]).GetFastenerLib(new Guid(StringResources.GetString(4721)));
	            IMprlFilter mprlFilter = new MprlFilter();
				mprlFilter.TableContainerType = TableContainerType.Material;
				mprlFilter.MaterialType = MaterialType.BoltGrade;
				mprlElementHeader = storage.FindMprlElementHeaderByName(mprlFilter, secbolt, null);
				if (mprlElementHeader == null)
				{
					// When the canonical name is unknown, each alias that the conversion table
					// lists for the grade standard is tried in order, and the first one found
					// wins.
					foreach (string boltCsLabel in conversionService.GetConversionTable(CTGuids.Tekla_BoldGrade).ListNames(bolts_standard))
					{
						IMprlElementHeader mprlElementHeader2 = storage.FindMprlElementHeaderByName(mprlFilter, boltCsLabel, null);
						if (mprlElementHeader2 != null)
						{
							mprlElementHeader = mprlElementHeader2;
							break;
						}
					}
				}
				if (mprlElementHeader == null && missManager != null)
				{
                    // The Contains check keeps each missing grade in the report only once, however
                    // many bolt groups use it.
                    if (!missManager.MissingMaterials.Contains(bolts_standard))
					{
                        missManager.MissingMaterials.Add(bolts_standard);
					}
				}
				if (mprlElementHeader != null)
				{
                    IMprlFilter mprlFilter2 = new MprlFilter();
					mprlFilter2.TableContainerType = TableContainerType.Fastener;
					mprlFilter2.FastenerType = FastenerType.BoltAssembly;
					// Only assemblies for the country of the current code type are scanned.
					mprlFilter2.AddCountryRestriction(this.CodeType.ToCountryCode());
					foreach (DatabaseTableDescription databaseTableDescription in storage.GetPerstTablesWithHeadersOfType(mprlFilter2))
					{
						foreach (IMprlElementHeader mprlElementHeader3 in storage.GetMprlElementHeadersFromTable(databaseTableDescription.Name))
						{
							IBoltAssembly2 boltAssembly3 = storage.GetMprlElement(mprlElementHeader3) as IBoltAssembly2;
							// A diameter match within 0.0001 m is required; an exact grade match
							// then ends both loops at once, through the break and the check after
							// the inner loop.
							if (MathUtils.EqualsWithEpsilon(diameter, boltAssembly3.Diameter, 0.0001))
							{
								if ((boltAssembly3 as IBoltAssembly).GradeName == mprlElementHeader.ItemName)
								{
									boltAssembly = (boltAssembly3 as IBoltAssembly);
									break;
								}
								// Diameter-only matches overwrite each other, so the last one seen
								// is kept as the fallback candidate.
								boltAssembly2 = (boltAssembly3 as IBoltAssembly);
							}
						}
						if (boltAssembly != null)
						{
							break;
						}
					}
					// An exact grade match is preferred; otherwise the last diameter-only match is
					// used, and null here sends control to the synthetic fallback below.
					if (boltAssembly == null)
					{
						boltAssembly = boltAssembly2;
					}
					if (boltAssembly != null)
					{
						var boltItem = cs.GetBoltItem(mprlElementHeader, mprlManager);
						GALVENO.StructModel.Libraries.Material.BoltAssembly boltAssembly5 = GALVENO.StructModel.Libraries.Material.BoltAssembly.CreateInstance(boltAssembly as IMprlElement, boltItem.MprlMaterialBase);
						FastenerMprlData fastenerMprlData = new FastenerMprlData();
						fastenerMprlData.CodeType = this.CodeType;
						fastenerMprlData.Name = (boltAssembly as IMprlElement).Name;
						fastenerMprlData.FastenerType = FastenerType.BoltAssembly;
						fastenerMprlData.Source = (boltAssembly as IMprlElement).Source;
						FastenerMprlData data = fastenerMprlData;
						BoltAssemblyData boltAssemblyData = new BoltAssemblyData();
						boltAssemblyData.FastenerMprlDataLoaded = data;
						boltAssemblyData.ItemId = new Guid(StringResources.GetString(4721));
						boltAssemblyData.Name = fastenerLib.Data.GeometryID.ToString();
						// Copies the library assembly and grade material into the parameters held
						// by the data's lib data.
						fastenerLib.ConvertMaterialFromMprl(boltAssemblyData.GetLibData(), boltAssembly5, cs);
						return boltAssemblyData;
					}
				}
			}
			catch (Exception exception)
			{
				// Errors are only logged so that the synthetic fallback still gets a chance.
				logger.LogError(StringResources.GetString(4794), exception);
			}
			// Reached when no grade was found, when a grade was found but no assembly had the
			// diameter, or after an exception.
			try
			{
				if (mprlElementHeader == null)
				{
					// Without a grade, the bolt material is a steel bolt-grade material for the
					// current code type's country.
					MaterialMprlData materialMprlData = MaterialMprlData.CreateSteel(this.CodeType);
					IMprlManager mprlManager2 = mprlManager;
					string itemName = materialMprlData.GetItemName();
					Guid guid = Guid.Empty;
					MprlFilter mprlFilter3 = new MprlFilter();
					mprlFilter3.TableContainerType = TableContainerType.Material;
					mprlFilter3.MaterialType = MaterialType.BoltGrade;
					mprlFilter3.CountryCode = (GALVENO.CountryCode)Enum.Parse(typeof(GALVENO.CountryCode), this.CodeType.ToString());
					mprlElementHeader = mprlManager2.GetMaterial(itemName, guid, mprlFilter3, null);
				}
				var boltAssembly6 = cs.GetBoltItem(mprlElementHeader, mprlManager);
				IFastenerLibItem fastenerLib2 = ConProjectFactory.UnityContainer.Resolve<FastenerLibFactory>(new ResolverOverride[0]).GetFastenerLib(new Guid(StringResources.GetString(4721)));
				SyneLin.MprlModel.Fasteners.Perst.BoltAssembly boltAssembly7 = new SyneLin.MprlModel.Fasteners.Perst.BoltAssembly();
				boltAssembly7.Diameter = diameter;
				// Sizes scale with the diameter; for 0.02 the head is 0.034, the nut 0.021 high
				// with a 0.012 inscribed diameter, and the shear plane 0.012 away and 0.004 wide.
				boltAssembly7.BoltHeadHeight = 1.7 * diameter;
				boltAssembly7.NominalStrength = boltAssembly7.CoreArea;
				boltAssembly7.NutHeight = diameter + 0.001;
				boltAssembly7.NutInscribedDiameter = 0.6 * diameter;
				// The bolt's gross area, pi times the radius squared; for 0.02 it is about
				// 0.000314, and the tensile stress area takes the same value.
				boltAssembly7.GrossCssArea = Math.PI * Math.Pow(diameter * 0.5, 2.0);
				SyneLin.MprlModel.Fasteners.Perst.BoltAssembly element = boltAssembly7;
				element.TensileStressArea = element.GrossCssArea;
				boltAssembly7.ShearPlaneDistance = 0.6 * diameter;
				boltAssembly7.ShearPlaneWidth = 0.2 * diameter;
				boltAssembly7.HasNutWasher = true;
				boltAssembly7.HasBoltHeadWasher = true;
				FastenerMprlData fastenerMprlData2 = new FastenerMprlData();
				fastenerMprlData2.CodeType = this.CodeType;
				// The name is a resource prefix plus the canonical bolt name.
				fastenerMprlData2.Name = StringResources.GetString(4851) + secbolt;
				fastenerMprlData2.FastenerType = FastenerType.BoltAssembly;
				FastenerMprlData data3 = fastenerMprlData2;
				BoltAssemblyData boltAssemblyData4 = new BoltAssemblyData();
				boltAssemblyData4.FastenerMprlDataLoaded = data3;
				boltAssemblyData4.ItemId = new Guid(StringResources.GetString(4721));
				boltAssemblyData4.Name = fastenerLib2.Data.GeometryID.ToString();
				GALVENO.StructModel.Libraries.Material.BoltAssembly boltAssembly8 = GALVENO.StructModel.Libraries.Material.BoltAssembly.CreateInstance(boltAssembly7 as IMprlElement, boltAssembly6.MprlMaterialBase);
				fastenerLib2.ConvertMaterialFromMprl(boltAssemblyData4.GetLibData(), boltAssembly8, cs);
				// The parameter at index -1 is wrapped, given the same prefixed name as a string
				// value, saved, and written back, so the lib data carries that name.
				DataWrapper<StringParam> codeParam = new DataWrapper<StringParam>(boltAssemblyData4.GetLibData().Parameters[-1]);
				StringParam stringParam = new StringParam();
				stringParam.Value = StringResources.GetString(4851) + secbolt;
				codeParam.Data = stringParam;
				codeParam.Save();
				boltAssemblyData4.GetLibData().Parameters[-1] = codeParam.Param;
				BoltAssemblyData result = boltAssemblyData4;
				return result;
			}
			catch (Exception exception2)
			{
				logger.LogError(StringResources.GetString(4868), exception2);
			}
			// Only reached when the fallback threw as well.
			return null;
		}
	}
}
