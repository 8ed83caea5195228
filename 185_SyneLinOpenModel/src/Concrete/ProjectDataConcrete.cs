namespace SyneLin.OpenModel.Concrete
{
	public class ProjectDataConcrete : OpenElementId
	{
		public NationalAnnexCode AnnexCode { get; set; }
	}
}
