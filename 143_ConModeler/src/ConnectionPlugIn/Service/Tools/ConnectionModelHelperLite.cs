/*
 * Turns bolt assembly entries from the MPRL service into library bolt assembly data, paired with
 * fastener material data, and supplies the design-code lookups this needs. GetBoltAssemblyData
 * falls back to a per-code default name, which GetFastenerDataByName resolves to a table entry,
 * and then hands off to CreateBoltAssemblyFromFastenerData. That method fetches the assembly and
 * its grade element, builds the material, and fills the library data through ConvertBoltAssembly.
 * ConvertBoltAssembly in turn relies on GetMaterialFactory and CreateMaterial being called with
 * the same design code. All members are static and keep no state between calls.
 */
using System;
using System.Linq;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Sync;
using SyneLin.Cipl.Mprl;
using SyneLin.Common;
using SyneLin.Connections;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using SyneLin.MprlModel;
using SyneLin.MprlModel.Fasteners;
using IBoltAssembly = SyneLin.MprlModel.Fasteners.IBoltAssembly;
using SyneLin.WsLib;
using SyneLin.WsLibCssService;
using SyneLin.WsLibCssService.Mat;
using MaterialMprlData = SyneLin.WsLibCssService.MaterialMprlData;
using Unity;
using SyneLin.WsLibCssService.SectionGeometry;
using CI.Geometry3D;
using CI.Geometry2D;
using GALVENO.StructModel.Libraries.Material.RUS;
using CI.Geometry2D.Area;
using GALVENO.StructModel.Libraries.Material.ECEN;
using GALVENO.StructModel.Libraries.Material.HKG;
using GALVENO.StructModel.Libraries.Material.IND;
using GALVENO.StructModel.Libraries.Material.CHN;
using GALVENO.StructModel.Libraries.Material.AUS;
using GALVENO.StructModel.Libraries.Material.Canadian;
using GALVENO.StructModel.Libraries.Material.American;
using SyneLin.WsLibCssService.Codes;
using CI.Common;
using SyneLin.MPRL;
using CI.DataModel;

namespace ConModeler.ConnectionPlugIn.Service.Tools
{
	/// <summary>
    /// From web service data sctructure create entities for library
    /// </summary>
    public static class ConnectionModelHelperLite
    {
        /// <summary>
        /// Returns only the bolt assembly part of the CreateBoltAssemblyFromFastenerData result and
        /// drops the material data. A null result means no matching entry was found, either for the
        /// given mprlId or for the code's default name.
        /// </summary>
        public static SyneLin.WsLibCssService.BoltAssemblyData GetBoltAssemblyData(IUnityContainer container, SyneLin.WsLibCssService.FastenerMprlData mprlId, CodeType designCode, IMaterialContainerConversionTable convTable)
        {
            // Without a fastener, the design code's default name is used. For AUS, RUSSIA,
            // HongKong and INDIA, GetDefaultBAName throws NotSupportedException before any table
            // is searched. If no table holds the default name, mprlId stays null.
            if (mprlId == null)
            {
                string baFastenerData = GetDefaultBAName(designCode);
                mprlId = GetFastenerDataByName(designCode, baFastenerData);
            }

            var res = CreateBoltAssemblyFromFastenerData(container, mprlId, designCode, convTable);
            // The null-conditional access turns a null tuple, meaning no entry was found, into a
            // null return rather than an exception.
            return res?.Item1;

        }

        /// <summary>
        /// Returns null when mprlId is null or when no element in its table has exactly
        /// mprlId.Name. Otherwise Item1 holds library data with both material and geometry written,
        /// and Item2 holds the fastener material built from the assembly's bolt grade.
        /// </summary>
        public static Tuple<BoltAssemblyData, MaterialData> CreateBoltAssemblyFromFastenerData(IUnityContainer container, SyneLin.WsLibCssService.FastenerMprlData mprlId, CodeType designCode, IMaterialContainerConversionTable convTable)
        {
            if (mprlId == null)
                return null;

            var lfactory = container.Resolve<SyneLin.WsLibCssService.FastenerLibFactory>();
            Guid baGuid = new Guid("82FA151D-FAF3-4EAC-BEB9-BF06FCE04910");
            var iLibItem = lfactory.CreateType(baGuid);

            var headers = SyneLin.WsLibCssService.MprlSimpleService.GetMprlElements(mprlId.TableId);
            // Only the first header whose name matches exactly is used.
            var ba = headers.FirstOrDefault(ob => ob.Name == mprlId.Name);
            if (ba == null)
                return null;

            var newMprlElementBa = SyneLin.WsLibCssService.MprlSimpleService.GetMprlElement(mprlId.TableId, ba.UniqueElementId);

            // The element is read as IBoltAssembly so that its grade table id and grade id can be
            // reached.
            var bolt = (IBoltAssembly)newMprlElementBa;
            var grade = SyneLin.WsLibCssService.MprlSimpleService.GetMprlElement(bolt.BoltGradeTableID, bolt.BoltGradeID);

            // The grade element's name and table id, tagged with the design code and the Fastener
            // type, identify the material.
            var gradeMaterialMprlData = new MaterialMprlData()
            {
                Name = grade.Name,
                TableId = grade.DatabaseTableUniqueId,
                CountryCode = designCode,
                Type = MaterialType.Fastener,
            };

            var materialItem = MaterialItemFactory.Create(gradeMaterialMprlData, Guid.Empty);

            // create new material
            var mat = materialItem.Define();
            // The same MaterialMprlData object is written into the material's init data and,
            // below, into the bolt assembly's FASTENER_MATERIAL property, so both refer to one
            // grade.
            var md = new SyneLin.WsLibCssService.MaterialData() { IdMprl = gradeMaterialMprlData };
            md.WriteData(mat.InitData);

            LibItemData newInitData = iLibItem.GetDefine().InitData.Clone();

            var boltAssemblyData_In = new BoltAssemblyData()
            {
                MprlId = mprlId,
                LibData = newInitData,
                TypeId = baGuid

            };
            // Set material to BoltAssemblyData
            boltAssemblyData_In.LibData.WriteObject<MaterialMprlData>((int)CssPropertiesId.FASTENER_MATERIAL, md.IdMprl);

            // set geometry
            var boltAssembly = ConvertBoltAssembly(newMprlElementBa, designCode);
            // FromCM writes the converted assembly's geometry into LibData after the material has
            // been written. The conversion uses the same design code, so its model material comes
            // from the same grade element as md.
            iLibItem.FromCM(boltAssemblyData_In.LibData, boltAssembly, convTable);
            return new Tuple<BoltAssemblyData, MaterialData>(boltAssemblyData_In, md);
        }



        /// <summary>
        /// Extension method on an MPRL element. An explicit designCode takes precedence; when it is
        /// null, the code comes from the fastener's own CountryCode. Example: passing CodeType.AISC
        /// builds the grade material with the American factory, whatever code the element is stored
        /// with.
        /// </summary>
        public static GALVENO.StructModel.Libraries.Material.BoltAssembly ConvertBoltAssembly(this IMprlElement mprlBoltAssembly, CodeType? designCode = null)
        {


            var boltAssembly = mprlBoltAssembly as IBoltAssembly;
            var countryCode = designCode ?? ((IMprlFastener)boltAssembly).CountryCode.GetCodeType();



            // The grade is fetched again by the assembly's grade table id and grade id, then
            // turned into a model material by the factory that matches countryCode.
            var baMat = MprlSimpleService.GetMprlElement(boltAssembly.BoltGradeTableID, boltAssembly.BoltGradeID);

            var mFactory = GetMaterialFactory(countryCode);

            var S180 = CreateMaterial(countryCode, baMat, mFactory);

            return GALVENO.StructModel.Libraries.Material.MprlToolsForMaterial2.CreateBoltAssembly(mprlBoltAssembly, S180);
        }

        /// <summary>
        /// Maps a design code to its material factory. EC3 and NORSOK share the ECEN factory, and
        /// any code not listed here gives null.
        /// </summary>
        public static IMaterialFactory GetMaterialFactory(CodeType designCode)
        {
            IMaterialFactory mFactory = null;

            switch (designCode)
            {

                case CodeType.EC3:
                case CodeType.NORSOK:
                    {
                        mFactory = new MaterialFactoryECEN(null, null);
                        break;
                    }
                case CodeType.AISC:
                    {
                        mFactory = new MaterialFactoryAmerican(null, null);
                        break;
                    }
                case CodeType.CAN:
                    {
                        mFactory = new MaterialFactoryCAN(null, null);
                        break;
                    }
                case CodeType.AUS:
                    {
                        mFactory = new MaterialFactoryAUS(null, null);
                        break;
                    }
                case CodeType.RUSSIA:
                    {
                        mFactory = new MaterialFactoryRUS(null, null);
                        break;
                    }
                case CodeType.China:
                    {
                        mFactory = new MaterialFactoryCHN(null, null);
                        break;
                    }
                case CodeType.INDIA:
                    {
                        mFactory = new MaterialFactoryIND(null, null);
                        break;
                    }
                case CodeType.HongKong:
                    {
                        mFactory = new MaterialFactoryHKG(null, null);
                        break;
                    }

            }

            return mFactory;
        }

        /// <summary>
        /// Must receive the factory that GetMaterialFactory returns for the same designCode. Each
        /// branch casts matFactory with as, so a factory of another type reaches the material tool
        /// as null. Codes without a branch return null.
        /// </summary>
        public static GALVENO.StructModel.Libraries.Material.IMaterial CreateMaterial(CodeType designCode, IMprlElement mprlElement, IMaterialFactory matFactory)
        {
            switch (designCode)
            {

                case CodeType.EC3:
                case CodeType.NORSOK:
                    return MprlToolsForMaterial2.CreateMaterialECEN(mprlElement, matFactory as MaterialFactoryECEN);
                case CodeType.AISC:
                    return MprlToolsForMaterial2.CreateAmericanMaterial(mprlElement, matFactory as MaterialFactoryAmerican);
                case CodeType.CAN:
                    return MprlToolsForMaterial2.CreateCanadianMaterial(mprlElement, matFactory as MaterialFactoryCAN);
                case CodeType.AUS:
                    return MprlToolsForMaterial2.CreateAUSMaterial(mprlElement, matFactory as MaterialFactoryAUS);
                case CodeType.RUSSIA:
                    return MprlToolsForMaterial2.CreateMaterialRUS(mprlElement, matFactory as MaterialFactoryRUS);
                case CodeType.China:
                    return MprlToolsForMaterial2.CreateMaterialCHN(mprlElement, matFactory as MaterialFactoryCHN);
                case CodeType.INDIA:
                    return MprlToolsForMaterial2.CreateMaterialIND(mprlElement, matFactory as MaterialFactoryIND);
                case CodeType.HongKong:
                    return MprlToolsForMaterial2.CreateMaterialHKG(mprlElement, matFactory as MaterialFactoryHKG);

            }

            return null;
        }


        /// <summary>
        /// Searches the BoltAssembly fastener tables for one whose country code equals countryCode
        /// and that holds an element named exactly baName. Tables are tried in the order the
        /// service returns them, the first match wins, and tables with a null element list are
        /// skipped. Returns null when nothing matches; otherwise returns a reference with the table
        /// id, the found name, type BoltAssembly and the country code.
        /// </summary>
        public static SyneLin.WsLibCssService.FastenerMprlData GetFastenerDataByName(CodeType countryCode, string baName)
        {
            var bas = SyneLin.WsLibCssService.MprlSimpleService.GetFastenerTables("BoltAssembly");
            SyneLin.MprlModel.IMprlElementHeader header = null;
            Guid tableId = Guid.Empty;

            foreach (var table in bas.Tables)
            {
                if (table.CountryCode == countryCode)
                {
                    var headers = SyneLin.WsLibCssService.MprlSimpleService.GetMprlElements(table.Id);
                    if (headers != null)
                    {
                        var found = headers.FirstOrDefault(ob => ob.Name == baName);
                        if (found != null)
                        {
                            header = found;
                            tableId = table.Id;
                            break;
                        }
                    }
                }
            }
            if (header == null)
                return null;

            return new SyneLin.WsLibCssService.FastenerMprlData()
            {
                TableId = tableId,
                Name = header.Name,
                Type = FastenerType.BoltAssembly,
                CountryCode = countryCode
            };
        }


        /// <summary>
        /// Gets the default name of the bolt assembly for the design code
        /// </summary>
        /// <param name="designCode">Design code</param>
        /// <returns>Get default name for BoltAssembly</returns>
        public static string GetDefaultBAName(CodeType designCode)
        {
            // AISC and CAN share one default name, and four codes have none and throw. Every other
            // code, including EC3, NORSOK and China, falls to the default branch.
            string nameBA = null;
            switch (designCode)
            {
                case CodeType.AISC:
                    nameBA = "12 A325M"; break;
                case CodeType.CAN:
                    nameBA = "12 A325M"; break;
                case CodeType.AUS:
                    throw new NotSupportedException("Default bolt assembly is not defined for this design code.");
                case CodeType.RUSSIA:
                    throw new NotSupportedException("Default bolt assembly is not defined for this design code.");
                case CodeType.HongKong:
                    throw new NotSupportedException("Default bolt assembly is not defined for this design code.");
                case CodeType.INDIA:
                    throw new NotSupportedException("Default bolt assembly is not defined for this design code.");
                default:
                    nameBA = "M12 10.9"; break;
            }
            return nameBA;
        }

        /// <summary>
        /// Both arguments are dereferenced, so neither may be null. Equality requires equal
        /// UserEdit, UserName, CountryCode, Name and Type; TableId is not compared. UserName is
        /// checked only when UserEdit matches, because a UserEdit mismatch already fails the final
        /// test.
        /// </summary>
        public static bool IsEqualMaterialMprlData(MaterialMprlData a, MaterialMprlData b)
        {
            if (a.UserEdit == b.UserEdit && a.UserName != b.UserName)
                return false;

            return (a.CountryCode == b.CountryCode &&
            a.Name == b.Name &&
            a.Type == b.Type &&
            a.UserEdit == b.UserEdit);

        }
    }
}
