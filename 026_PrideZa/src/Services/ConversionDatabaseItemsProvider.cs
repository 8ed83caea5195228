/*
 * Supplies conversion data for a country: cross-section and material library items are logged and
 * forwarded to the app object, and regex conversions are built from the global conversion table
 * database.
 */
using System;
using System.Collections.Generic;
using ValroTra.ConversionTable;
using SyneLin.MprlService;
using SyneLin.MprlService.ConversionTable;
using SyneLin.OpenModel;
using SyneLin.MprlClient;
using PrideZa.Diagnostics;
using PrideZa.Plugin;
using PrideZa.Store.Services;
using SyneLin.OpenModel.Connection;

namespace PrideZa.Services
{
	public class ConversionDatabaseItemsProvider : IConversionDatabaseItemsProvider
	{
		private readonly IPrideZaApp prideZaApp;
		private static readonly IIdeaLogger logger = LoggerFactory.CreateLogger<ConversionDatabaseItemsProvider>();

		public ConversionDatabaseItemsProvider(IPrideZaApp prideZaApp)
		{
			this.prideZaApp = prideZaApp;
		}

		public List<LibraryItem> GetCssInMPRL(CountryCode countryCode)
		{
			logger.LogDebug($"GetCssInMPRL. Country code = {countryCode}");
			return this.prideZaApp.GetCssInMPRL(countryCode);
		}

		public List<LibraryItem> GetMaterialsInMPRL(CountryCode countryCode)
		{
			logger.LogDebug($"GetMaterialsInMPRL. Country code = {countryCode}");
			return this.prideZaApp.GetMaterialsInMPRL(countryCode);
		}

		/// <summary>
		/// Walks every row of every table in the global database and keeps only CSS-name and
		/// material-name rows. The country code is stamped on each result but never filters tables,
		/// and every entry is tagged MPRLv2. For example, one table holding a CSS row, a material
		/// row and another row gives two entries; an empty database gives an empty list.
		/// </summary>
		public List<PersistentConversion> GetRegexConversions(CountryCode countryCode)
		{
			var conversions = new List<PersistentConversion>();

			foreach (KeyValuePair<string, IMprlNameConversionTable> currentMprl in ConversionTableManager.Instance.Database.ConversionTables)
			{
				foreach (MprlCTRow currentRow in currentMprl.Value.Rows)
				{
					if (currentRow.ExpressionType == ExpressionType.CSSName)
					{
						conversions.Add(new PersistentConversion
						{
							CountryCode = countryCode.ToString(),
							MprlVersion = MprlVersions.MPRLv2.ToString(),
							RegexPattern = currentRow.Expression,
							Type = currentRow.Type,
							IsValueRegex = true
						});
					}
					else if (currentRow.ExpressionType == ExpressionType.MaterialName)
					{
						// Material rows store their expression in StandardsName and leave
						// RegexPattern unset, yet IsValueRegex is still true.
						conversions.Add(new PersistentConversion
						{
							CountryCode = countryCode.ToString(),
							MprlVersion = MprlVersions.MPRLv2.ToString(),
							StandardsName = currentRow.Expression,
							Type = currentRow.Type,
							IsValueRegex = true
						});
					}
				}
			}

			return conversions;
		}
	}
}
