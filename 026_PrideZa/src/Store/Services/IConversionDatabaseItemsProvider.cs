/*
 * WCF service contract with three OperationContract operations, each taking a CountryCode and
 * returning a list of library items or persisted regex conversions for that country.
 */
using System.Collections.Generic;
using System.ServiceModel;
using SyneLin.OpenModel;
using PrideZa.Plugin;
using PrideZa.Services;

namespace PrideZa.Store.Services
{
    public interface IConversionDatabaseItemsProvider
	{
        [OperationContract]
        List<LibraryItem> GetCssInMPRL(CountryCode countryCode);

        [OperationContract]
        List<LibraryItem> GetMaterialsInMPRL(CountryCode countryCode);

        [OperationContract]
        List<PersistentConversion> GetRegexConversions(CountryCode countryCode);
    }
}
