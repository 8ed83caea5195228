/*
 * Supplies option lists, default cost figures and a column header for cost settings. The steel
 * material, bolt grade and bolt diameter lists come from a storage obtained from
 * StorageManager.Instance, queried by material with the constructor's code type mapped by name to
 * a CountryCode. On any exception these methods log through SettingsViewModel.IdeaLogger, close
 * the storage and return what they have, which is usually empty. Weld thicknesses are a fixed list
 * formatted by ThicknessUnitConverter, the default costs are constants, and the weld size header
 * depends only on the code type.
 */
using GALVENO;
using CI.Common.UnitConverters;
using SyneLin.MprlModel;
using SyneLin.MprlModel.Fasteners.Perst;
using SyneLin.MprlModel.StorageManager;
using SyneLin.WsLibCssService;
using PrideZa.Diagnostics;
using PrideZa.SettingsUI.Properties;
using PrideZa.SettingsUI.ViewModels;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PrideZa.SettingsUI.Services
{
    /// <summary>
    /// Service for data providers
    /// </summary>
    public class CostDataProviderService
    {
        /// <summary>
        /// Fixed at construction; its name is parsed as a CountryCode for every storage query, and
        /// it alone picks the weld size header.
        /// </summary>
        private CodeType codeType;

        public CostDataProviderService(CodeType codeType)
        {
            this.codeType = codeType;
        }

        public IList<string> GetSteelMaterials()
        {
            IStorage storage = null;
            try
            {
                storage = StorageManager.Instance.GetStorage();

                // Enum.Parse needs a CountryCode member with the same name as the code type;
                // otherwise it throws, and the catch below logs and returns an empty list.
                var dataTree = storage.GetDatabaseTree(new MprlFilter() { ContainerType = TableContainerType.Database, CountryCodeFilter = (CountryCode)Enum.Parse(typeof(CountryCode), codeType.ToString()), MaterialFilter = MaterialType.Steel });

                // Only the first matching database table is read, and the names of its elements
                // become the material list.
                var databaseTableDescription = dataTree.FirstOrDefault();
                if (databaseTableDescription != null)
                    return storage.GetTable(databaseTableDescription.TableUniqueID).Select(t => t.Name).ToList();
            }
            catch (Exception)
            {
                SettingsViewModel.IdeaLogger.LogError(string.Format("CostDataProviderService: Error retrieving steel material list for {0} code type", codeType));
                storage?.Close();
            }

            return new List<string>();
        }

        public double GetDefaultSteelMaterialCost()
        {
            return 2;
        }

        public IList<string> GetWeldThicknesses()
        {
            var thicknessUnitConverter = new ThicknessUnitConverter();
            // Each fixed value is converted to a display string in the current culture by
            // ThicknessUnitConverter, keeping the list order.
            return new List<double>() { 0.006, 0.008, 0.01, 0.012 }
            .Select(item => thicknessUnitConverter.Convert(item, typeof(string), "parseString", System.Globalization.CultureInfo.CurrentCulture).ToString()).ToList();
        }

        public static double GetDefaultFilletWeldCost()
        {
            return 40;
        }

        public IList<string> GetBoltGrades()
        {
            IStorage storage = null;
            try
            {
                storage = StorageManager.Instance.GetStorage();

                var dataTree = storage.GetDatabaseTree(new MprlFilter() { ContainerType = TableContainerType.Database, CountryCodeFilter = (CountryCode)Enum.Parse(typeof(CountryCode), codeType.ToString()), MaterialFilter = MaterialType.Screw });
                var boltGrades = new List<string>();
                // Unlike the steel list, every matching table is read and its element names
                // merged.
                foreach (var databaseTableDescription in dataTree)
                {
                    boltGrades.AddRange(storage.GetTable(databaseTableDescription.TableUniqueID).Select(h => h.Name));
                }
                // Distinct drops names repeated across tables.
                return boltGrades.Distinct().ToList();
            }
            catch (Exception)
            {
                SettingsViewModel.IdeaLogger.LogError(string.Format("CostDataProviderService: Error retrieving bolt grades list for {0} code type", codeType));
                storage?.Close();
            }

            return new List<string>();
        }

        public double GetDefaultBoltGradeCost()
        {
            return 2;
        }

        public IDictionary<string, double> GetBoltDiameters()
        {
            // Declared outside the try so that entries added before an exception are still
            // returned.
            IDictionary<string, double> boltDiameters = new Dictionary<string, double>();
            IStorage storage = null;
            try
            {
                storage = StorageManager.Instance.GetStorage();

                // This query also restricts to bolt fasteners in the Eurocodes unit system, and
                // reads screw containers rather than database ones.
                var dataTree = storage.GetDatabaseTree(new MprlFilter() { ContainerType = TableContainerType.Screws, CountryCodeFilter = (CountryCode)Enum.Parse(typeof(CountryCode), codeType.ToString()), MaterialFilter = MaterialType.Screw, FastenerTypeFilter = FastenerType.Bolt, UnitSystemFilter = CI.Units.EUnitSystem.Eurocodes });

                var databaseTableDescription = dataTree.FirstOrDefault();
                if (databaseTableDescription != null)
                {
                    IList<IMprlElementHeader> screws = storage.GetTable(databaseTableDescription.TableUniqueID);

                    foreach (IMprlElementHeader screw in screws)
                    {
                        // The key is the element name without its last whitespace-separated token:
                        // "A B C" splits into three parts, "C" is removed, and the rejoined "A B "
                        // is trimmed to "A B"; a single-token name gives an empty key.
                        List<string> boltGrade = screw.Name.Split().ToList();
                        boltGrade.Remove(boltGrade.Last());
                        string boltGradeString = String.Empty;
                        foreach (var str in boltGrade)
                        {
                            boltGradeString += str + " ";
                        }

                        boltGradeString = boltGradeString.TrimEnd();

                        double weldSize = 0.0;
                        // The diameter comes from the stored element only when it is a
                        // BoltAssembly; other elements keep 0.0.
                        if (storage.GetElement(screw) is BoltAssembly boltAssembly)
                        {
                            weldSize = boltAssembly.Diameter;
                        }


                        // The first element per key sets the value; later elements with the same
                        // key are skipped.
                        if (!boltDiameters.TryGetValue(boltGradeString, out var value))
                        {
                            boltDiameters.Add(boltGradeString, weldSize);
                        }
                    }
                }

            }
            catch (Exception)
            {
                SettingsViewModel.IdeaLogger.LogError(string.Format("CostDataProviderService: Error retrieving bolt diameters for {0} code type", codeType));
                storage?.Close();
            }

            return boltDiameters;
        }

        public double GetDefaultBoltDiameterCost()
        {
            return 2;
        }

        public string GetWeldSizeHeader()
        {
            // EN, AISC, AS and GB show leg size; CSA, ISO, CISC and any other code type fall to
            // throat thickness.
            switch (codeType)
            {
                case CodeType.EN:
                case CodeType.AISC:
                case CodeType.AS:
                case CodeType.GB:
                    return Resources.LegSize;
                case CodeType.CSA:
                case CodeType.ISO:
                case CodeType.CISC:
                default:
                    return Resources.ThroatThickness;
            }
        }
    }
}
