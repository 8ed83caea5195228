namespace SyneLin.WsBasicTypes.Report
{
	/// <summary>
	/// The ids of the member app's report paragraphs (<see cref="ReportParagraph.ID"/>).
	/// </summary>
	public static class ReportParagraphID
	{
		public const string SMemberInput = nameof(SMemberInput);

		public const string SMemberMaterials = nameof(SMemberMaterials);

		public const string SMemberRebarsMain = nameof(SMemberRebarsMain);

		public const string SMemberResults = nameof(SMemberResults);

		public const string SMemberResultsInput = nameof(SMemberResultsInput);

		public const string SMemberResultsData = nameof(SMemberResultsData);

		public const string SMemberMaterialResults = nameof(SMemberMaterialResults);
	}
}
