namespace PrideZa.Plugin
{
	/// <summary>
	/// A cross-section of the application's project with the material of its first component.
	/// </summary>
	public class CrossSectionProjectItem : ProjectItem
	{
		public int MaterialIdentifier { get; set; }

		/// <summary>The material's id (<see cref="MaterialIdentifier"/>) under the name the application's side sets it by; not written twice.</summary>
		[Newtonsoft.Json.JsonIgnore, System.Xml.Serialization.XmlIgnore, System.Runtime.Serialization.IgnoreDataMember]
		public int MaterialId { get => MaterialIdentifier; set => MaterialIdentifier = value; }

		public string MaterialName { get; set; }
	}
}
