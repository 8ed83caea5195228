using System.Xml.Serialization;

namespace SyneLin.OpenModel
{
	/// <summary>
	/// An object of the open model that is kept in the model's lists and found by its id.
	/// </summary>
	public class OpenElementId : OpenObject
	{
		public int Id { get; set; }

		/// <summary>
		/// The type's name: with <see cref="Id"/> it identifies the object in the model.
		/// </summary>
		[XmlIgnore]
		public string KeyId => GetType().Name;
	}
}
