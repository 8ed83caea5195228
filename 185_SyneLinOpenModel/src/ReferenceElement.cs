using System.Xml.Serialization;

namespace SyneLin.OpenModel
{
	/// <summary>
	/// A reference from one object of the open model to another: the type's name and the id are
	/// saved, the object itself is found again through <see cref="OpenModel.GetItem"/>.
	/// </summary>
	public class ReferenceElement
	{
		private OpenElementId element;

		private int id;

		public ReferenceElement()
		{
		}

		public ReferenceElement(OpenElementId element)
		{
			Element = element;
		}

		public string TypeName { get; set; }

		/// <summary>The id of the object referred to, as it stands now (an id given after the reference was made counts); the saved id where the reference holds no object.</summary>
		public int Id { get => element != null ? element.Id : id; set => id = value; }

		[XmlIgnore]
		public string ElementType => TypeName;

		[XmlIgnore]
		public OpenElementId Element
		{
			get => element;
			set
			{
				element = value;
				if (value != null)
				{
					TypeName = value.GetType().Name;
					Id = value.Id;
				}
			}
		}
	}
}
