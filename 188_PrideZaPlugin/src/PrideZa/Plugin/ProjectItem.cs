namespace PrideZa.Plugin
{
	/// <summary>
	/// An item of the application's project (a material or cross-section) by its id and name.
	/// </summary>
	public class ProjectItem
	{
		public int Identifier { get; set; }

		/// <summary>The id (<see cref="Identifier"/>) under the name the application's side sets it by; not written twice.</summary>
		[Newtonsoft.Json.JsonIgnore, System.Xml.Serialization.XmlIgnore, System.Runtime.Serialization.IgnoreDataMember]
		public int Id { get => Identifier; set => Identifier = value; }

		public string Name { get; set; }
	}
}
