/*
 * Turns materials from several sources into numbered entries in the project's material dictionary.
 * The sources are an imported entity repository, library IMaterial objects, open-model materials
 * and bolt-grade library headers. The constructor picks a design-code specific factory and item
 * GUID from the CodeType and can seed a name-keyed descriptor cache from the repository. Each
 * GetSteelMaterial overload and GetBoltGradeMaterial first checks that cache and builds a new
 * project entry only on a miss, so repeated requests for one name and type share an id. Static
 * helpers copy steel parameters from the library database into a steel object, or from a steel
 * object back into an open-model material.
 */
using GALVENO;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Libraries.Material.American;
using GALVENO.StructModel.Libraries.Material.Canadian;
using GALVENO.StructModel.Libraries.Material.ECEN;
using GALVENO.StructModel.Libraries.Material.AUS;
using GALVENO.StructModel.Libraries.Material.RUS;
using GALVENO.StructModel.Libraries.Material.CHN;
using GALVENO.StructModel.Libraries.Material.IND;
using GALVENO.StructModel.Libraries.Material.HKG;
using System;
using System.Collections.Generic;
using System.Linq;
using ModelMat = SyneLin.OpenModel.Material;
using ModelData = SyneLin.MprlModel;
using SyneLin.WsLibCssService;
using SyneLin.WsLibCssService.Gcss.Service;
using SyneLin.WsLibCssService.LibraryEntities;
using SyneLin.WsLibCssService.Mat;
using SyneLin.MPRL;
using SyneLin.MprlModel.Material.Steel.Perst;
using SyneLin.MprlModel.StorageManager;

namespace PrideZa.OpenModelLink
{
	/// <summary>
	/// The ConversionTableAdapter base is built over the project's material dictionary, the same
	/// collection this class adds entries to.
	/// </summary>
	public class MaterialProvider : ConversionTableAdapter, IDisposable
	{

		/// <summary>
		/// Code-specific factory whose CreateMatSteel output supplies the default values for any
		/// parameter the source material leaves non-positive.
		/// </summary>
		private readonly IMaterialFactory matFactory;
		/// <summary>
		/// Owner of the Material dictionary; its Count plus one becomes the id of every new entry,
		/// so ids follow insertion order.
		/// </summary>
		private readonly ConModeler.Data.ConDataContract project;
		private readonly CodeType codeType;
		/// <summary>
		/// Cache keyed by material name, or by name with the MaterialType name appended when the
		/// plain name is already taken by a material of another type.
		/// </summary>
		private readonly IDictionary<string, MaterialDescriptor> usedMaterials = new Dictionary<string, MaterialDescriptor>();

		/// <summary>
		/// Item GUID passed to MaterialItemFactory.Create for every steel entry built by the
		/// GetSteelMaterial overloads.
		/// </summary>
		private Guid materialGuid;
		private Guid materialConcreteGuid;

		/// <summary>
		/// When a repository is given, its materials are registered in the cache under their own
		/// ids, so later lookups by the same name return them and no project entry is added.
		/// </summary>
		internal MaterialProvider(ConModeler.Data.ConDataContract project, CodeType codeType, WsLibEntityRepository wsLibEntityRepository = null)
			: base(project.Material)
		{
			this.codeType = codeType;
			// The branches test the code in a fixed order, and any CodeType not listed (Eurocode
			// included) falls through to the ECEN factory and GUIDs.
			if (codeType == CodeType.AISC)
			{
				matFactory = new MaterialFactoryAmerican();
				materialGuid = MaterialItem_GUID.SteelASTM;
				materialConcreteGuid = MaterialItem_GUID.ConcreteACI;
			}
			else if (codeType == CodeType.CSA)
			{
				matFactory = new MaterialFactoryCAN();
				materialGuid = MaterialItem_GUID.SteelCAN;
				materialConcreteGuid = MaterialItem_GUID.ConcreteCAN;
			}
			else if (codeType == CodeType.AS)
			{
				matFactory = new GALVENO.StructModel.Libraries.Material.AUS.MaterialFactoryAUS();
				materialGuid = MaterialItem_GUID.SteelAUS;
				materialConcreteGuid = MaterialItem_GUID.ConcreteAUS;
			}
			else if (codeType == CodeType.SP)
			{
				matFactory = new GALVENO.StructModel.Libraries.Material.RUS.MaterialFactoryRUS();
				materialGuid = MaterialItem_GUID.SteelRUS;
				materialConcreteGuid = MaterialItem_GUID.ConcreteRUS;
			}
			else if (codeType == CodeType.GB)
			{
				matFactory = new GALVENO.StructModel.Libraries.Material.CHN.MaterialFactoryCHN();
				materialGuid = MaterialItem_GUID.SteelCHN;
				materialConcreteGuid = MaterialItem_GUID.ConcreteCHN;
			}
			else if (codeType == CodeType.IS)
			{
				matFactory = new GALVENO.StructModel.Libraries.Material.IND.MaterialFactoryIND();
				materialGuid = MaterialItem_GUID.SteelIND;
				materialConcreteGuid = MaterialItem_GUID.ConcreteIND;
			}
			else if (codeType == CodeType.HK)
			{
				matFactory = new GALVENO.StructModel.Libraries.Material.HKG.MaterialFactoryHKG();
				materialGuid = MaterialItem_GUID.SteelHKG;
				materialConcreteGuid = MaterialItem_GUID.ConcreteHKG;
			}
			else
			{
				matFactory = new MaterialFactoryECEN();
				materialGuid = MaterialItem_GUID.SteelECEN;
				materialConcreteGuid = MaterialItem_GUID.ConcreteECEN;
			}

			this.project = project;

			// A null repository leaves both calls skipped through the null-conditional operators,
			// and the cache starts empty.
			var materialsFromImport = wsLibEntityRepository?.GetContainer<IMaterial>();
			materialsFromImport?.ForEach(mat =>
			{
				// Types other than the three tested keep the Steel default, so their descriptors
				// are looked up as steel.
				var materialType = MaterialType.Steel;
				if (mat is MaterialSteel)
					materialType = MaterialType.Steel;
				else if (mat is MaterialBoltGrade)
					materialType = MaterialType.BoltGrade;
				else if (mat is GALVENO.StructModel.Libraries.Material.MaterialConcrete)
					materialType = MaterialType.Concrete;
				var desc = new MaterialDescriptor()
				{
					IdeaId = mat.Id,
					Material = mat,
					Name = mat.Name,
					MaterialType = materialType
				};
				// On a duplicate name the descriptor is renamed to name plus type, for example
				// "S235" becomes "S235BoltGrade". If that key is also taken, the material is not
				// cached at all.
				if (usedMaterials.ContainsKey(desc.Name))
				{
					desc.Name += desc.MaterialType.ToString();
					if (!usedMaterials.ContainsKey(desc.Name))
					{
						usedMaterials.Add(desc.Name, desc);
					}
				}
				else
					usedMaterials.Add(desc.Name, desc);
			});
		}

		/// <summary>
		/// On a cache miss this builds a steel object from the factory, copies the source values
		/// into it and writes them into a new MPRL-based MaterialData. It then adds that data to
		/// the project under a new id and caches the descriptor.
		/// </summary>
		internal MaterialDescriptor GetSteelMaterial(IMaterial material, MaterialType materialType = MaterialType.Steel)
		{

			// A blank name is replaced before any lookup, so it acts as the cache key. With 3
			// project materials the name becomes "Unknown material 4", matching the id the entry
			// will get.
			if (string.IsNullOrWhiteSpace(material.Name))
			{
				material.Name = "Unknown material " + (project.Material.Count + 1);
			}

			MaterialDescriptor materialDescriptor;

			// A cached entry is reused only when both the name and the material type match. A
			// same-named material of another type gets its own project entry, stored under and
			// later found by a key with the type name appended.
			if ((!usedMaterials.TryGetValue(material.Name, out materialDescriptor) || materialDescriptor.MaterialType != materialType)
				&& (!usedMaterials.TryGetValue(material.Name + materialType.ToString(), out materialDescriptor) || materialDescriptor.MaterialType != materialType))
			{
				// Taken before the Add below. With 5 existing materials the new entry gets id 6.
				int id = project.Material.Count + 1;


				// The argument 0 is passed as shown, and the returned object starts with the
				// factory's defaults.
				var matSteel = matFactory.CreateMatSteel(0) as IMatSteel;
				materialDescriptor = new MaterialDescriptor() { IdeaId = id, Material = matSteel, Name = material.Name, MaterialType = materialType };

				matSteel.Name = material.Name;
				matSteel.E = material.E;
				// A zero modulus would not survive as a usable value, so it falls back to 2.1e11.
				// G and Poisson are copied as given, even when zero.
				if (matSteel.E.IsZero())
				{
					matSteel.E = 2.1e11;
				}
				matSteel.G = material.G;
				matSteel.Poisson = material.Poisson;
				// Each of these keeps the factory default unless the source value is strictly
				// positive.
				matSteel.UnitMass = material.UnitMass > 0 ? material.UnitMass : matSteel.UnitMass;
				matSteel.SpecificHeat = material.SpecificHeat > 0 ? material.SpecificHeat : matSteel.SpecificHeat;
				matSteel.ThermalConductivity = material.ThermalConductivity > 0 ? material.ThermalConductivity : matSteel.ThermalConductivity;
				matSteel.ThermalExpansion = material.ThermalExpansion > 0 ? material.ThermalExpansion : matSteel.ThermalExpansion;

				// The branch is chosen by the type of the factory-made object, which follows
				// codeType. Code-specific strengths are copied only when the source implements the
				// same code interface, otherwise only the common properties above carry over.
				if (matSteel is IMatSteelECEN ec3Convert)
				{
					if (material is IMatSteelECEN steelEC3)
					{
						ec3Convert.GammaOVfu = steelEC3.GammaOVfu > 0 ? steelEC3.GammaOVfu : ec3Convert.GammaOVfu;
						ec3Convert.GammaOVfy = steelEC3.GammaOVfy > 0 ? steelEC3.GammaOVfy : ec3Convert.GammaOVfy;
						ec3Convert.fy = steelEC3.fy > 0 ? steelEC3.fy : ec3Convert.fy;
						ec3Convert.fy40 = steelEC3.fy40 > 0 ? steelEC3.fy40 : ec3Convert.fy40;
						ec3Convert.fu = steelEC3.fu > 0 ? steelEC3.fu : ec3Convert.fu;
						ec3Convert.fu40 = steelEC3.fu40 > 0 ? steelEC3.fu40 : ec3Convert.fu40;
					}
				}
				else if (matSteel is GALVENO.StructModel.Libraries.Material.AUS.IMatSteelAUS convertAus)
				{
					if (material is GALVENO.StructModel.Libraries.Material.AUS.IMatSteelAUS steelAus)
					{
						convertAus.fy = steelAus.fy > 0 ? steelAus.fy : convertAus.fy;
						convertAus.fu = steelAus.fu > 0 ? steelAus.fu : convertAus.fu;
					}
				}
				else if (matSteel is GALVENO.StructModel.Libraries.Material.Canadian.IMatSteelCAN convertCsa)
				{
					if (material is GALVENO.StructModel.Libraries.Material.Canadian.IMatSteelCAN steelCsa)
					{
						convertCsa.fy = steelCsa.fy > 0 ? steelCsa.fy : convertCsa.fy;
						convertCsa.fu = steelCsa.fu > 0 ? steelCsa.fu : convertCsa.fu;
					}
				}
				else if (matSteel is GALVENO.StructModel.Libraries.Material.RUS.IMatSteelRUS convertRus)
				{
					if (material is GALVENO.StructModel.Libraries.Material.RUS.IMatSteelRUS steelRus)
					{
						convertRus.GammaM = steelRus.GammaM > 0 ? steelRus.GammaM : convertRus.GammaM;
						convertRus.GammaOVfu = steelRus.GammaOVfu > 0 ? steelRus.GammaOVfu : convertRus.GammaOVfu;
						convertRus.GammaOVfy = steelRus.GammaOVfy > 0 ? steelRus.GammaOVfy : convertRus.GammaOVfy;
					}
				}
				else if (matSteel is GALVENO.StructModel.Libraries.Material.CHN.IMatSteelCHN convertChn)
				{
					if (material is GALVENO.StructModel.Libraries.Material.CHN.IMatSteelCHN steelChn)
					{
						convertChn.PhiOMFu = steelChn.PhiOMFu > 0 ? steelChn.PhiOMFu : convertChn.PhiOMFu;
						convertChn.PhiOMFy = steelChn.PhiOMFy > 0 ? steelChn.PhiOMFy : convertChn.PhiOMFy;
						convertChn.f = steelChn.f > 0 ? steelChn.f : convertChn.f;
						convertChn.fu = steelChn.fu > 0 ? steelChn.fu : convertChn.fu;
						convertChn.fy = steelChn.fy > 0 ? steelChn.fy : convertChn.fy;
					}
				}
				else if (matSteel is GALVENO.StructModel.Libraries.Material.American.IMatSteelASTM convertAstm)
				{
					if (material is GALVENO.StructModel.Libraries.Material.American.IMatSteelASTM steelAstm)
					{
						convertAstm.fu = steelAstm.fu > 0 ? steelAstm.fu : convertAstm.fu;
						convertAstm.fy = steelAstm.fy > 0 ? steelAstm.fy : convertAstm.fy;
						convertAstm.Rt = steelAstm.Rt > 0 ? steelAstm.Rt : convertAstm.Rt;
						convertAstm.Ry = steelAstm.Ry > 0 ? steelAstm.Ry : convertAstm.Ry;
					}
				}
				else if (matSteel is GALVENO.StructModel.Libraries.Material.IND.IMatSteelIND convertInd)
				{
					if (material is GALVENO.StructModel.Libraries.Material.IND.IMatSteelIND steelInd)
					{
						convertInd.GammaOVfu = steelInd.GammaOVfu > 0 ? steelInd.GammaOVfu : convertInd.GammaOVfu;
						convertInd.GammaOVfy = steelInd.GammaOVfy > 0 ? steelInd.GammaOVfy : convertInd.GammaOVfy;
						convertInd.fu = steelInd.fu > 0 ? steelInd.fu : convertInd.fu;
						convertInd.fy = steelInd.fy > 0 ? steelInd.fy : convertInd.fy;
					}
				}
				else if (matSteel is GALVENO.StructModel.Libraries.Material.HKG.IMatSteelHKG convertHkg)
				{
					if (material is GALVENO.StructModel.Libraries.Material.HKG.IMatSteelHKG steelHkg)
					{
						convertHkg.GammaOVfu = steelHkg.GammaOVfu > 0 ? steelHkg.GammaOVfu : convertHkg.GammaOVfu;
						convertHkg.GammaOVfy = steelHkg.GammaOVfy > 0 ? steelHkg.GammaOVfy : convertHkg.GammaOVfy;
						convertHkg.fu = steelHkg.fu > 0 ? steelHkg.fu : convertHkg.fu;
						convertHkg.fy = steelHkg.fy > 0 ? steelHkg.fy : convertHkg.fy;
					}
				}

				// The MPRL record starts from the code's default for the requested type and is
				// then renamed to the source name.
				MaterialType smMaterialType = materialType;

				var materialMprlData = MaterialMprlData.DefaultMaterial(codeType, smMaterialType);
				materialMprlData.Name = material.Name;
				materialMprlData.TableId = Guid.Empty; // will be existing or not
				materialMprlData.SetUserEdit();

				var materialDataContract = new MaterialData()
				{
					IdMprl = materialMprlData
				};

				var materialItem = MaterialItemFactory.Create(materialMprlData, materialGuid);

				// InitData must be filled by UpdateFromSM after all steel properties are set,
				// because WriteData stores that snapshot. Later changes to matSteel are not
				// reflected in the contract.
				var initData = materialItem.Define().InitData;
				materialItem.UpdateFromSM(initData, matSteel);
				materialDataContract.WriteData(initData);

				materialDataContract.Id = id;

				project.Material.Add(id, materialDataContract);
				// Reaching here means no cached descriptor matched the type, so a taken plain name
				// belongs to another type. The new one is stored under name plus type, for example
				// "S355" held as Concrete gives key "S355Steel".
				if (usedMaterials.ContainsKey(material.Name))
				{
					materialDescriptor.Name = material.Name + materialDescriptor.MaterialType.ToString();
					usedMaterials.Add(material.Name + materialDescriptor.MaterialType.ToString(), materialDescriptor);
				}
				else
					usedMaterials.Add(material.Name, materialDescriptor);
			}

			return materialDescriptor;
		}

		/// <summary>
		/// Same flow as the IMaterial overload, except that the branch is chosen by the open-model
		/// material's class. A library steel of the same name is also allowed to overwrite the
		/// copied values before they are written.
		/// </summary>
		internal MaterialDescriptor GetSteelMaterial(ModelMat.Material material, IMprlManager mprl, MaterialType materialType = MaterialType.Steel)
		{
			if (string.IsNullOrWhiteSpace(material.Name))
			{
				material.Name = "Unknown material " + (project.Material.Count + 1);
			}
			MaterialDescriptor materialDescriptor;

			if ((!usedMaterials.TryGetValue(material.Name, out materialDescriptor) || materialDescriptor.MaterialType != materialType)
				&& (!usedMaterials.TryGetValue(material.Name + materialType.ToString(), out materialDescriptor) || materialDescriptor.MaterialType != materialType))
			{
				int id = project.Material.Count + 1;


				var matSteel = matFactory.CreateMatSteel(0) as IMatSteel;

				materialDescriptor = new MaterialDescriptor() { IdeaId = id, Material = matSteel, Name = material.Name, MaterialType = materialType };


				MaterialType smMaterialType = materialType;

				var materialMprlData = MaterialMprlData.DefaultMaterial(codeType, smMaterialType);
				materialMprlData.Name = material.Name;
				materialMprlData.TableId = Guid.Empty; // will be existing or not
				materialMprlData.SetUserEdit();

				var materialDataContract = new MaterialData()
				{
					IdMprl = materialMprlData
				};

				var materialItem = MaterialItemFactory.Create(materialMprlData, materialGuid);

				matSteel.Name = material.Name;
				matSteel.E = material.E;
				if (matSteel.E.IsZero())
				{
					matSteel.E = 2.1e11;
				}
				matSteel.G = material.G;
				matSteel.Poisson = material.Poisson;
				matSteel.UnitMass = material.UnitMass > 0 ? material.UnitMass : matSteel.UnitMass;
				matSteel.SpecificHeat = material.SpecificHeat > 0 ? material.SpecificHeat : matSteel.SpecificHeat;
				matSteel.ThermalConductivity = material.ThermalConductivity > 0 ? material.ThermalConductivity : matSteel.ThermalConductivity;
				matSteel.ThermalExpansion = material.ThermalExpansion > 0 ? material.ThermalExpansion : matSteel.ThermalExpansion;

				// Only yield and ultimate strengths (plain and the 40 variants) are copied here,
				// and only when the factory object is also Eurocode steel.
				if (material is ModelMat.MatSteelEc2 steelEC3)
				{
					if (matSteel is IMatSteelECEN ec3Convert)
					{
						ec3Convert.fy = steelEC3.fy > 0 ? steelEC3.fy : ec3Convert.fy;
						ec3Convert.fy40 = steelEC3.fy40 > 0 ? steelEC3.fy40 : ec3Convert.fy40;
						ec3Convert.fu = steelEC3.fu > 0 ? steelEC3.fu : ec3Convert.fu;
						ec3Convert.fu40 = steelEC3.fu40 > 0 ? steelEC3.fu40 : ec3Convert.fu40;
					}
				}
				else if (material is ModelMat.MatSteelAISC steelAstm)
				{
					if (matSteel is IMatSteelASTM convertAstm)
					{
						convertAstm.fu = steelAstm.fu > 0 ? steelAstm.fu : convertAstm.fu;
						convertAstm.fy = steelAstm.fy > 0 ? steelAstm.fy : convertAstm.fy;
					}
				}
				else if (material is ModelMat.MatSteelCISC steelCsa)
				{
					// The Canadian and Australian branches write fy and fu through the base
					// IMatSteel interface, so they apply whatever code the factory serves.
					matSteel.fy = steelCsa.fy > 0 ? steelCsa.fy : matSteel.fy;
					matSteel.fu = steelCsa.fu > 0 ? steelCsa.fu : matSteel.fu;
				}
				else if (material is ModelMat.MatSteelAUS steelAus)
				{
					matSteel.fy = steelAus.fy > 0 ? steelAus.fy : matSteel.fy;
					matSteel.fu = steelAus.fu > 0 ? steelAus.fu : matSteel.fu;
				}
				else if (material is ModelMat.MatSteelRUS steelRus)
				{
					if (matSteel is IMatSteelRUS convertRus)
					{
						convertRus.fy = steelRus.fy > 0 ? steelRus.fy : convertRus.fy;
						convertRus.fu = steelRus.fu > 0 ? steelRus.fu : convertRus.fu;
						convertRus.GammaM = steelRus.GammaM > 0 ? steelRus.GammaM : convertRus.GammaM;
					}
				}
				else if (material is ModelMat.MatSteelCHN steelChn)
				{
					if (matSteel is IMatSteelCHN convertChn)
					{
						convertChn.PhiOMFu = steelChn.PhiOMFu > 0 ? steelChn.PhiOMFu : convertChn.PhiOMFu;
						convertChn.PhiOMFy = steelChn.PhiOMFy > 0 ? steelChn.PhiOMFy : convertChn.PhiOMFy;
						convertChn.fu = steelChn.fu > 0 ? steelChn.fu : convertChn.fu;
						convertChn.fy = steelChn.fy > 0 ? steelChn.fy : convertChn.fy;
					}
				}
				else if (material is ModelMat.MatSteelIND steelInd)
				{
					if (matSteel is IMatSteelIND convertInd)
					{
						convertInd.GammaOVfu = steelInd.GammaOVfu > 0 ? steelInd.GammaOVfu : convertInd.GammaOVfu;
						convertInd.GammaOVfy = steelInd.GammaOVfy > 0 ? steelInd.GammaOVfy : convertInd.GammaOVfy;
						convertInd.fu = steelInd.fu > 0 ? steelInd.fu : convertInd.fu;
						convertInd.fy = steelInd.fy > 0 ? steelInd.fy : convertInd.fy;
					}
				}
				else if (material is ModelMat.MatSteelHKG steelHkg)
				{
					if (matSteel is GALVENO.StructModel.Libraries.Material.HKG.IMatSteelHKG convertHkg)
					{
						convertHkg.GammaOVfu = steelHkg.GammaOVfu > 0 ? steelHkg.GammaOVfu : convertHkg.GammaOVfu;
						convertHkg.GammaOVfy = steelHkg.GammaOVfy > 0 ? steelHkg.GammaOVfy : convertHkg.GammaOVfy;
						convertHkg.fu = steelHkg.fu > 0 ? steelHkg.fu : convertHkg.fu;
						convertHkg.fy = steelHkg.fy > 0 ? steelHkg.fy : convertHkg.fy;
					}
				}

				var initData = materialItem.Define().InitData;

				// sets the parameters from library for selected class
				CountryCode ciCountryCode = (CountryCode)Enum.Parse(typeof(CountryCode), codeType.ToString());
				// This runs after the open-model values are copied, so a library material with the
				// same name replaces them, including with zeros, before the snapshot is taken.
				TryRewriteMaterialFromDB(mprl, matSteel, ciCountryCode);

				materialItem.UpdateFromSM(initData, matSteel);
				materialDataContract.WriteData(initData);

				materialDataContract.Id = id;

				project.Material.Add(id, materialDataContract);
				if (usedMaterials.ContainsKey(material.Name))
				{
					materialDescriptor.Name = material.Name + materialDescriptor.MaterialType.ToString();
					usedMaterials.Add(material.Name + materialDescriptor.MaterialType.ToString(), materialDescriptor);
				}
				else
					usedMaterials.Add(material.Name, materialDescriptor);
			}

			return materialDescriptor;
		}

		/// <summary>
		/// Bolt grades are built from the full library element rather than from copied values. The
		/// contract gets its MPRL header but no WriteData snapshot.
		/// </summary>
		internal MaterialDescriptor GetBoltGradeMaterial(ModelData.IMprlElementHeader boltGradeHeader, IMprlManager mprl)
		{
			// The blank-name fallback writes into the header itself, so the GetMprlElement call
			// below receives the renamed header.
			if (string.IsNullOrWhiteSpace(boltGradeHeader.Name))
			{
				boltGradeHeader.Name = "Unknown bolt grade material " + (project.Material.Count + 1);
			}

			MaterialDescriptor materialDescriptor;

			if ((!usedMaterials.TryGetValue(boltGradeHeader.Name, out materialDescriptor)
				|| materialDescriptor.MaterialType != MaterialType.BoltGrade)
				&& (!usedMaterials.TryGetValue(boltGradeHeader.Name + MaterialType.BoltGrade.ToString(), out materialDescriptor)
				|| materialDescriptor.MaterialType != MaterialType.BoltGrade))
			{

				IMaterial matBolt = null;
				var boltGradeMprl = mprl.GetMprlElement(boltGradeHeader);
				// Each branch creates a fresh factory with the manager, and any code not listed is
				// handled as ECEN, mirroring the constructor.
				if (codeType == CodeType.AISC)
				{
					matBolt = GALVENO.StructModel.Libraries.Material.MprlToolsForMaterial2.CreateAmericanMaterial(boltGradeMprl, new MaterialFactoryAmerican(null, mprl));
				}
				else if (codeType == CodeType.CSA)
				{
					matBolt = GALVENO.StructModel.Libraries.Material.MprlToolsForMaterial2.CreateCanadianMaterial(boltGradeMprl, new MaterialFactoryCAN(null, mprl));
				}
				else if (codeType == CodeType.AS)
				{
					matBolt = GALVENO.StructModel.Libraries.Material.MprlToolsForMaterial2.CreateAUSMaterial(boltGradeMprl, new GALVENO.StructModel.Libraries.Material.AUS.MaterialFactoryAUS(null, mprl));
				}
				else if (codeType == CodeType.SP)
				{
					matBolt = GALVENO.StructModel.Libraries.Material.MprlToolsForMaterial2.CreateMaterialRUS(boltGradeMprl, new GALVENO.StructModel.Libraries.Material.RUS.MaterialFactoryRUS(null, mprl));
				}
				else if (codeType == CodeType.GB)
				{
					matBolt = GALVENO.StructModel.Libraries.Material.MprlToolsForMaterial2.CreateMaterialCHN(boltGradeMprl, new GALVENO.StructModel.Libraries.Material.CHN.MaterialFactoryCHN(null, mprl));
				}
				else if (codeType == CodeType.IS)
				{
					matBolt = GALVENO.StructModel.Libraries.Material.MprlToolsForMaterial2.CreateMaterialIND(boltGradeMprl, new GALVENO.StructModel.Libraries.Material.IND.MaterialFactoryIND(null, mprl));
				}
				else if (codeType == CodeType.HK)
				{
					matBolt = GALVENO.StructModel.Libraries.Material.MprlToolsForMaterial2.CreateMaterialHKG(boltGradeMprl, new GALVENO.StructModel.Libraries.Material.HKG.MaterialFactoryHKG(null, mprl));
				}
				else
				{
					matBolt = GALVENO.StructModel.Libraries.Material.MprlToolsForMaterial2.CreateMaterialECEN(boltGradeMprl, new GALVENO.StructModel.Libraries.Material.ECEN.MaterialFactoryECEN(null, mprl));
				}

				int id = project.Material.Count + 1;
				// The descriptor name starts as "Not Set" and is only replaced when the plain name
				// is already taken, in the branch below.
				materialDescriptor = new MaterialDescriptor() { IdeaId = id, Material = matBolt, Name = "Not Set", MaterialType = MaterialType.BoltGrade };

				MaterialType smMaterialType = MaterialType.BoltGrade;

				var materialMprlData = MaterialMprlData.DefaultMaterial(codeType, smMaterialType);
				materialMprlData.Name = boltGradeHeader.Name;
				// Unlike the steel entries, this record keeps the library table id from the header
				// and is not marked as user-edited.
				materialMprlData.TableId = boltGradeHeader.DatabaseTableUniqueId; // will be existing or not
				materialMprlData.Id = id;

				var materialDataContract = new MaterialData()
				{
					IdMprl = materialMprlData
				};
				materialDataContract.Id = id;

				project.Material.Add(id, materialDataContract);
				// The inner test repeats the outer condition, so this branch assigns through the
				// indexer and replaces any entry already stored under the suffixed key instead of
				// throwing.
				if (usedMaterials.ContainsKey(boltGradeHeader.Name))
				{
					materialDescriptor.Name = boltGradeHeader.Name + materialDescriptor.MaterialType.ToString();
					if (usedMaterials.ContainsKey(boltGradeHeader.Name))
						usedMaterials[boltGradeHeader.Name + materialDescriptor.MaterialType.ToString()] = materialDescriptor;
					else
						usedMaterials.Add(boltGradeHeader.Name + materialDescriptor.MaterialType.ToString(), materialDescriptor);
				}
				else
					usedMaterials.Add(boltGradeHeader.Name, materialDescriptor);
			}
			return materialDescriptor;
		}

		/// <summary>
		/// Searches the general storage directly, without the cache or the project. It returns the
		/// first element whose header name equals the given name exactly (case-sensitive), or null
		/// when no table in the filtered tree holds one.
		/// </summary>
		internal ModelData.IMprlElement TryFindMaterialInDb(string name, ModelData.MaterialType materialType)
		{
			CountryCode ciCountryCode = (CountryCode)Enum.Parse(typeof(CountryCode), codeType.ToString());

			var storage = StorageManager.Instance.GetStorageByType(StorageType.General);

			ModelData.MprlFilter filter = new ModelData.MprlFilter();
			// The filter limits the tree to UI containers of the requested material type for the
			// current code's country.
			filter.ContainerType = ModelData.TableContainerType.UI;
			filter.MaterialFilter = materialType;
			filter.CountryCodeFilter = ciCountryCode;

			var materialTable = storage.GetDatabaseTree(filter);
			foreach (ModelData.DatabaseTableDescription item in materialTable)
			{
				foreach (ModelData.IMprlElementHeader itemHeader in storage.GetTable(item.TableUniqueID))
				{
					if (itemHeader.Name == name)
					{
						// existing
						return storage.GetElement(itemHeader);
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Tries to find existing material steel class in libray and copies the parameters to current material.
		/// </summary>
		/// <param name="mprl">IMprlManager</param>
		/// <param name="mat"></param>
		/// <param name="ciCountryCode">Current country code</param>
		public static void TryRewriteMaterialFromDB(IMprlManager mprl, IMaterial mat, CountryCode ciCountryCode)
		{

			ModelData.MaterialType materialType = ModelData.MaterialType.Steel;
			// Looks the element up by the material's current name among steel in UI tables of the
			// given country, so a renamed material finds nothing and is left untouched.
			var mprlElement = mprl.GetMprlElement(mat.Name, Guid.Empty, new ModelData.MprlFilter()
			{
				ContainerType = ModelData.TableContainerType.UI,
				MaterialFilter = materialType,
				CountryCodeFilter = ciCountryCode,
			});
			if (mprlElement != null)
			{
				// An element that is not library steel leaves the material unchanged.
				if (mprlElement is MprlMaterialSteel mprlMatSteel)
				{
					// The common properties are overwritten unconditionally, zeros included,
					// unlike the positive-only rule used when importing.
					mat.E = mprlMatSteel.E;
					mat.G = mprlMatSteel.G;
					mat.Poisson = mprlMatSteel.Poisson;
					mat.SpecificHeat = mprlMatSteel.SpecificHeat;
					mat.ThermalConductivity = mprlMatSteel.ThermalConductivity;
					mat.ThermalExpansion = mprlMatSteel.ThermalExpansion;
					mat.UnitMass = mprlMatSteel.UnitMass;
					// Code-specific values transfer only when the library element and the target
					// share the same code family, and a mismatch keeps just the common properties.
					if (mprlElement is MprlMaterialSteelECEN mprlECEN)
					{
						if (mat is IMatSteelECEN ec3Convert)
						{
							ec3Convert.GammaOVfu = mprlECEN.GammaOVfu;
							ec3Convert.GammaOVfy = mprlECEN.GammaOVfy;
							ec3Convert.fu = mprlECEN.fu;
							ec3Convert.fu40 = mprlECEN.fu40;
							ec3Convert.fy = mprlECEN.fy;
							ec3Convert.fy40 = mprlECEN.fy40;
						}
					}
					else if (mprlElement is MprlMaterialSteelAUS mprlAUS)
					{
						if (mat is IMatSteelAUS convertAus)
						{
							convertAus.fu = mprlAUS.fu;
							convertAus.fy = mprlAUS.fy;
						}
					}
					else if (mprlElement is MprlMaterialSteelCAN mprlCAN)
					{
						if (mat is IMatSteelCAN convertCsa)
						{
							convertCsa.fu = mprlCAN.fu;
							convertCsa.fy = mprlCAN.fy;
						}
					}
					else if (mprlElement is MprlMaterialSteelRUS mprlRUS)
					{
						if (mat is GALVENO.StructModel.Libraries.Material.RUS.IMatSteelRUS convertRus)
						{
							convertRus.GammaM = mprlRUS.GammaM;
							convertRus.GammaOVfu = mprlRUS.GammaOVfu;
							convertRus.GammaOVfy = mprlRUS.GammaOVfy;
						}
					}
					else if (mprlElement is MprlMaterialSteelCHN mprlCHN)
					{
						if (mat is GALVENO.StructModel.Libraries.Material.CHN.IMatSteelCHN convertChn)
						{
							convertChn.PhiOMFu = mprlCHN.PhiOMFu;
							convertChn.PhiOMFy = mprlCHN.PhiOMFy;
							convertChn.f = mprlCHN.f;
							convertChn.fu = mprlCHN.fu;
							convertChn.fy = mprlCHN.fy;
						}
					}
					else if (mprlElement is MprlMaterialSteelIND mprlIND)
					{
						if (mat is GALVENO.StructModel.Libraries.Material.IND.IMatSteelIND convertInd)
						{
							convertInd.GammaOVfu = mprlIND.GammaOVfu;
							convertInd.GammaOVfy = mprlIND.GammaOVfy;
						}
					}
					else if (mprlElement is MprlMaterialSteelHKG mprlHKG)
					{
						if (mat is GALVENO.StructModel.Libraries.Material.HKG.IMatSteelHKG convertHkg)
						{
							convertHkg.GammaOVfu = mprlHKG.GammaOVfu;
							convertHkg.GammaOVfy = mprlHKG.GammaOVfy;
						}
					}
					else if (mprlElement is MprlMaterialSteelASTM mprlASTM)
					{
						if (mat is GALVENO.StructModel.Libraries.Material.American.IMatSteelASTM convertAstm)
						{
							convertAstm.fu = mprlASTM.fu;
							convertAstm.fy = mprlASTM.fy;
							convertAstm.Rt = mprlASTM.Rt;
							convertAstm.Ry = mprlASTM.Ry;
						}
					}
				}
			}
		}

		/// <summary>
		/// Writes material values to open model.
		/// </summary>
		/// <param name="matSteel"></param>
		/// <param name="material"></param>
		public static void TryRewriteMaterial(IMatSteel matSteel, ModelMat.Material material)
		{
			// Copies in the opposite direction to TryRewriteMaterialFromDB: all values go from the
			// steel object into the open model without the positive-only check.
			material.E = matSteel.E;
			material.G = matSteel.G;
			material.Poisson = matSteel.Poisson;
			material.SpecificHeat = matSteel.SpecificHeat;
			material.ThermalConductivity = matSteel.ThermalConductivity;
			material.ThermalExpansion = matSteel.ThermalExpansion;
			material.UnitMass = matSteel.UnitMass;

			// The branch follows the open-model class, and nothing beyond the common properties
			// changes unless the steel object implements the matching code interface.
			if (material is ModelMat.MatSteelEc2 steelEC3)
			{
				if (matSteel is IMatSteelECEN ec3Convert)
				{
					steelEC3.fu = ec3Convert.fu;
					steelEC3.fu40 = ec3Convert.fu40;
					steelEC3.fy = ec3Convert.fy;
					steelEC3.fy40 = ec3Convert.fy40;
				}
			}
			else if (material is ModelMat.MatSteelAUS steelAus)
			{
				if (matSteel is IMatSteelAUS convertAus)
				{
					steelAus.fu = convertAus.fu;
					steelAus.fy = convertAus.fy;

				}
			}
			else if (material is ModelMat.MatSteelCISC steelCsa)
			{
				if (matSteel is IMatSteelCAN convertCsa)
				{
					steelCsa.fu = convertCsa.fu;
					steelCsa.fy = convertCsa.fy;
				}
			}
			else if (material is ModelMat.MatSteelRUS steelRus)
			{
				if (matSteel is GALVENO.StructModel.Libraries.Material.RUS.IMatSteelRUS convertRus)
				{
					steelRus.GammaM = convertRus.GammaM;
				}
			}
			else if (material is ModelMat.MatSteelCHN steelChn)
			{
				if (matSteel is GALVENO.StructModel.Libraries.Material.CHN.IMatSteelCHN convertChn)
				{
					steelChn.PhiOMFu = convertChn.PhiOMFu;
					steelChn.PhiOMFy = convertChn.PhiOMFy;
					steelChn.fu = convertChn.fu;
					steelChn.fy = convertChn.fy;
				}
			}
			else if (material is ModelMat.MatSteelIND steelInd)
			{
				if (matSteel is GALVENO.StructModel.Libraries.Material.IND.IMatSteelIND convertInd)
				{
					steelInd.GammaOVfu = convertInd.GammaOVfu;
					steelInd.GammaOVfy = convertInd.GammaOVfy;
				}
			}
			else if (material is ModelMat.MatSteelHKG steelHkg)
			{
				if (matSteel is GALVENO.StructModel.Libraries.Material.HKG.IMatSteelHKG convertHkg)
				{
					steelHkg.GammaOVfu = convertHkg.GammaOVfu;
					steelHkg.GammaOVfy = convertHkg.GammaOVfy;
				}
			}
			else if (material is ModelMat.MatSteelAISC steelAstm)
			{
				if (matSteel is GALVENO.StructModel.Libraries.Material.American.IMatSteelASTM convertAstm)
				{
					steelAstm.fu = convertAstm.fu;
					steelAstm.fy = convertAstm.fy;
				}
			}
		}

		#region Implementatin of IDisposable

		/// <summary>
		/// Only calls GC.SuppressFinalize, and no field of this class is released here.
		/// </summary>
		public void Dispose()
		{
			GC.SuppressFinalize(this);
		}
		#endregion

	}


}
