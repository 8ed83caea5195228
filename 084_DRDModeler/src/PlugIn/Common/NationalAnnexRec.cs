namespace DRDModeler.PlugIn.Common
{
	/// <summary>
	/// One national annex (or, for ACI, subcode) that the project data's annex combo offers: its
	/// caption and its id, the exact name of an AnnexType (or AmericanSubcode) value.
	/// </summary>
	public class NationalAnnexRec
	{
		public NationalAnnexRec(string name, string id)
		{
			Name = name;
			Id = id;
		}

		public string Name { get; }

		public string Id { get; }

		public override string ToString()
		{
			return Name;
		}
	}
}
