using System.Collections.Generic;
using GALVENO;

namespace SyneLin.ConversionSupportUI
{
	/// <summary>
	/// What a CAD link's conversion could not map for a design code: the materials (bolt standards
	/// included) that the link names and the libraries lack.
	/// </summary>
	public class MissingItemsReport
	{
		/// <summary>The application id of the Tekla links.</summary>
		public const string TeklaID = "Tekla";

		/// <summary>The application id of the Advance Steel links.</summary>
		public const string AdvanceSteelID = "AdvanceSteel";

		public MissingItemsReport(string applicationId, CountryCode countryCode)
		{
			ApplicationId = applicationId;
			CountryCode = countryCode;
		}

		/// <summary>Gets the id of the application whose items are reported.</summary>
		public string ApplicationId { get; }

		/// <summary>Gets the design code the items are mapped for.</summary>
		public CountryCode CountryCode { get; }

		/// <summary>Gets the names of the materials that could not be mapped.</summary>
		public IList<string> MissingMaterials { get; } = new List<string>();

		/// <summary>Gets whether any item is reported.</summary>
		public bool HasMissingItems => IsAnyReportedItem();

		/// <summary>Tells whether any item is reported.</summary>
		public bool IsAnyReportedItem()
		{
			return MissingMaterials.Count > 0;
		}
	}
}
