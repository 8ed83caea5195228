/*
 * A conversion service that is set up either for an open model, with an application name and
 * country code, or for editing by country code. It yields the converted model and a report of
 * IConversionItem entries.
 */
using SyneLin.OpenModel;
using PrideZa.Store.States;
using System.Collections.Generic;

namespace PrideZa.Store.Services
{
	public interface IConversionService
	{
		void InitInstanceForModel(OpenModel openModel, string appName, GALVENO.CountryCode countryCode);

		void InitInstanceForEdit(GALVENO.CountryCode countryCode);

		List<IConversionItem> GetConversionReport();

		OpenModel Converse();

		void EditTable();
	}
}
