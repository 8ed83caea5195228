namespace PrideZa
{
	/// <summary>
	/// What a new project is made from (IProjectFactory.CreateNew): its folder, library, design
	/// code, origin and the folder of its structural model under the working folder.
	/// </summary>
	public class ProjectSettings
	{
		public ProjectLocationInfo ProjectLocationInfo { get; set; }

		public ILibEntityRepository LibEntityRepository { get; set; }

		public SyneLin.OpenModel.CountryCode Code { get; set; }

		public OriginType Origin { get; set; }

		public SourceAppType SourceApp { get; set; }

		public string SourceAppName { get; set; }

		public SyneLin.WsLibCssService.AmericanSubcode DesignSubcode { get; set; }

		public SyneLin.OpenModel.Concrete.NationalAnnexCode NationalAnnex { get; set; }

		public string StructModelRelLocation { get; set; }
	}
}
