namespace GALVENO.Results
{
	/// <summary>
	/// What a results service reads and shows: the kind of results and the component drawn.
	/// </summary>
	public interface IResultsSettings
	{
		TypeResults TypeResults { get; set; }

		IResultsProperty ActResultsProp { get; set; }

		ResultsSettingsGlobal ResultsSettingsGlobal { get; set; }

		/// <summary>
		/// The items the results are shown of.
		/// </summary>
		SelectionItemList SelectionItemList { get; }

		/// <summary>
		/// The result properties the service offers; ActResultsProp is one of them.
		/// </summary>
		ListResultsProp ListResultsProp { get; }

		IResultsSettingsFinal ResultsSettingsFinal { get; set; }
	}
}
