/*
 * Lists the cleat cross-section tables for one design code. GetCleatSections filters standard
 * tables of all cross-section types by the country code matching the stored code type, then maps
 * each table ID to its name.
 */
using SyneLin.MprlModel;
using SyneLin.WsLibCssService;
using PrideZa.SettingsUI.ViewModels;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PrideZa.SettingsUI.Services
{
    public class PDDataProviderService
    {
        CodeType codeType;
        public PDDataProviderService(CodeType codeType)
        {
            this.codeType = codeType;
        }

        public IDictionary<Guid, string> GetCleatSections()
        {
            IStorage stor = null;
            try
            {
                stor = SyneLin.MprlModel.StorageManager.StorageManager.Instance.GetStorage();
                // Enum.Parse needs a CountryCode member named like the CodeType value; if there is
                // none it throws and the catch returns null.
                var crossSectionFilter = new MprlFilter()
                {
                    ContainerType = TableContainerType.StandardTables,
                    CountryCodeFilter = (GALVENO.CountryCode)Enum.Parse(typeof(GALVENO.CountryCode), this.codeType.ToString()),
                    CrossSectionTypeFilter = CssType.All,
                };
                var crossSections = stor.GetDatabaseTree(crossSectionFilter);

                // A null tree gives null, and a duplicate table ID makes ToDictionary throw into
                // the catch.
                return crossSections?.ToDictionary(t => t.TableUniqueID, t => t.TableName);
            }
            catch (Exception)
            {
                //log
                SettingsViewModel.IdeaLogger.LogError($"PDDataProviderService: Error retrieving cross-sections for {this.codeType} code type");
                stor?.Close();
            }

            return null;
        }
    }
}
