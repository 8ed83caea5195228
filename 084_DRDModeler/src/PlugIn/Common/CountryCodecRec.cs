namespace DRDModeler.PlugIn.Common
{
	/// <summary>
	/// One design code that the project data's country combo offers: its caption and its id, the
	/// exact name of a CodeType value.
	/// </summary>
	public class CountryCodecRec
	{
		public CountryCodecRec(string name, string id)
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
