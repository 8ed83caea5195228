namespace GALVENO.Results
{
	/// <summary>
	/// The settings a results service is started with.
	/// </summary>
	public class ResultsSettings : IResultsSettings
	{
		public TypeResults TypeResults { get; set; }

		public IResultsProperty ActResultsProp { get; set; }

		public ResultsSettingsGlobal ResultsSettingsGlobal { get; set; }

		public SelectionItemList SelectionItemList { get; } = new SelectionItemList();

		public ListResultsProp ListResultsProp { get; } = new ListResultsProp();

		public IResultsSettingsFinal ResultsSettingsFinal { get; set; }
	}
}
